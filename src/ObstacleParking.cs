/*
 * Raises the save-me event when a collider tagged Player or PlayerBody enters this trigger.
 */
using UnityEngine;

public class ObstacleParking : MonoBehaviour {

    void OnTriggerEnter(Collider ObjColl)
    {
        if (IsPlayer(ObjColl))
            ActionContainer.mobjActionSaveme();
    }

    bool IsPlayer(Collider objCollider)
    {
        return objCollider.CompareTag("Player") || objCollider.CompareTag("PlayerBody");
    }
}
