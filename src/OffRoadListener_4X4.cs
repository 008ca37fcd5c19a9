/*
 * Treats any contact with this object as an obstacle hit and raises the obstacle-hit event. This
 * covers trigger enter and exit and collision enter, exit and stay, unless the other object is
 * tagged Player, Road, Box or Mission.
 */
using UnityEngine;

public class OffRoadListener_4X4 : MonoBehaviour {

	void OnTriggerEnter(Collider _objCollider)
	{
		if(!IsPlayerCollider(_objCollider))
			MissionFailed();
	}

	void OnTriggerExit(Collider _objColl)
	{
		if(!IsPlayerCollider(_objColl))
			MissionFailed();
	}

	void OnCollisionEnter(Collision _objCollider)
	{

		if(!IsPlayerCollider(_objCollider.collider))
		{
			MissionFailed();
		}
	}

	void OnCollisionExit(Collision _objCollider)
	{
		if(!IsPlayerCollider(_objCollider.collider))
		{
			MissionFailed();
		}
	}

	/// <summary>
	/// This runs on every physics step while contact lasts, so a lasting touch raises the obstacle
	/// event again and again.
	/// </summary>
	void OnCollisionStay(Collision _objCollider)
	{
		if(!IsPlayerCollider(_objCollider.collider))
		{
			MissionFailed();
		}
	}

	void MissionFailed()
	{
		ActionContainer.mobjActionObstacleHit();
        Debug.Log("obstacle hit offroad listener");
	}

	bool IsPlayerCollider(Collider _objCollider)
	{
		return _objCollider.gameObject.CompareTag("Player")||
			_objCollider.gameObject.CompareTag("Road")||
				_objCollider.gameObject.CompareTag("Box")||
                    _objCollider.gameObject.CompareTag("Mission");
	}
}
