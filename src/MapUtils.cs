/*
 * Drives a minimap. In CamFollowUtil mode it only points the bl_MiniMap target at the scene's car.
 * In CamSideUtil mode it also shows one of two map panels, on the side opposite the steering
 * control, and moves the item buttons into whichever panel is visible. Hide events from other
 * scripts set a flag that blocks side selection until ShowSelf clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapUtils : MonoBehaviour {

	public enum MinimapUtilMode{CamSideUtil, CamFollowUtil}

	private bool mHiding;

	public GameObject mobjMapLeft;
	public GameObject mobjMapRight;

	private Vector3 mobjMapLeftPos;
	private Vector3 mobjMapRightPos;
	
	public MinimapUtilMode mobjMinimapUtilMode;

	void Awake()
	{
		if(mobjMinimapUtilMode==MinimapUtilMode.CamSideUtil)
		{
			mobjMapLeftPos=mobjMapLeft.transform.position;
			mobjMapRightPos=mobjMapRight.transform.position;
		}
	}

	void Start()
	{
		switch(mobjMinimapUtilMode)
		{
			case MinimapUtilMode.CamSideUtil:
				// Invoke finds SelectSide by its name string one second after Start, so renaming
				// that method silently breaks this call.
				Invoke("SelectSide",1f);
				FollowPlayer();
				break;

			case MinimapUtilMode.CamFollowUtil:
				FollowPlayer();
				break;
		}
	}

	void OnEnable()
	{
		// Handlers are added only in side mode; OnDisable uses the same switch, so every handler
		// added here is also removed.
		switch(mobjMinimapUtilMode)
		{
			case MinimapUtilMode.CamSideUtil:
				ActionContainer.mobjActionObstacleHit+=HideSelf;
				GUIActions.mobjActionLoadingShow+=HideSelf;
				GUIActions.mobjActionSteerSideChanged+=SelectSide;
				GUIActions.mobjActionsShowMobileIp+=ShowSelf;
				GUIActions.mobjActionsHideMobileIp+=HideSelf;
			break;
		}
	}

	void OnDisable()
	{
		switch(mobjMinimapUtilMode)
		{
			case MinimapUtilMode.CamSideUtil:
				GUIActions.mobjActionLoadingShow-=HideSelf;
				ActionContainer.mobjActionObstacleHit-=HideSelf;
				GUIActions.mobjActionSteerSideChanged-=SelectSide;
				GUIActions.mobjActionsShowMobileIp-=ShowSelf;
				GUIActions.mobjActionsHideMobileIp-=HideSelf;
			break;
		}
	}

	void HideSelf()
	{
		mHiding=true;
		mobjMapLeft.SetActive(false);
		mobjMapRight.SetActive(false);
	}

	void ShowSelf()
	{
		mHiding=false;
		SelectSide();
	}
	
	/// <summary>
	/// Steering on the left shows the right map, and steering on the right shows the left one.
	/// While hidden nothing changes, so a show event has to clear the flag first.
	/// </summary>
	void SelectSide()
	{
		if(!mHiding)
		{
			if(DelegateContainer.getSteerControlSideIsLhs())
			{
				mobjMapLeft.SetActive(false);
				mobjMapRight.SetActive(true);
				SetMapUIRoot(mobjMapRight);
			}
			else
			{
				mobjMapLeft.SetActive(true);
				mobjMapRight.SetActive(false);
				SetMapUIRoot(mobjMapLeft);
			}
		}
	}

	/// <summary>
	/// Collects children named as item buttons from both panels, scanning the left panel first; a
	/// third match overwrites the second slot. If the left panel is being shown and the right one
	/// still holds a button, both buttons are reparented to the left, set fully opaque and moved
	/// last among their siblings, so they draw on top. The right-hand case mirrors this.
	/// </summary>
	void SetMapUIRoot(GameObject objActive)
	{
		Transform[] objItemButtons=new Transform[2];

		for(int i=0; i<mobjMapLeft.transform.childCount; i++)
		{
			Transform objT=mobjMapLeft.transform.GetChild(i);

			if(objT.name.Contains("Item[Button](Clone)"))
			{
				if(objItemButtons[0]==null)
				{
					objItemButtons[0]=objT;
				}
				else
				{
					objItemButtons[1]=objT;
				}
			}
		}

		for(int i=0; i<mobjMapRight.transform.childCount; i++)
		{
			Transform objT=mobjMapRight.transform.GetChild(i);
			
			if(objT.name.Contains("Item[Button](Clone)"))
			{
				if(objItemButtons[0]==null)
				{
					objItemButtons[0]=objT;
				}
				else
				{
					objItemButtons[1]=objT;
				}
			}
		}


		if(objActive.name==mobjMapLeft.name && mobjMapRight.transform.FindChild("Item[Button](Clone)")!=null)
		{
			for(int i=0; i<objItemButtons.Length; i++)
			{
				objItemButtons[i].SetParent(mobjMapLeft.transform);
				objItemButtons[i].GetComponent<CanvasGroup>().alpha=1;
				objItemButtons[i].SetAsLastSibling();
			}
		}
		else if(objActive.name==mobjMapRight.name && mobjMapLeft.transform.FindChild("Item[Button](Clone)")!=null)
		{
			for(int i=0; i<objItemButtons.Length; i++)
			{
				objItemButtons[i].SetParent(mobjMapRight.transform);
				objItemButtons[i].GetComponent<CanvasGroup>().alpha=1;
				objItemButtons[i].SetAsLastSibling();
			}
		}
	}

	void FollowPlayer()
	{
		// Takes the first RCCCarControllerV2 found in the scene. The target is assigned only when
		// this object also has a bl_MiniMap.
		var Car = FindObjectOfType<RCCCarControllerV2>();
		GameObject target = Car.gameObject;
		
		var map = GetComponent<bl_MiniMap>();
		if (target && map)
		{
			map.m_Target = target;
		}
	}
}
