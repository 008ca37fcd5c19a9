using System;
using UnityEngine;

public class CancelGameOver : MonoBehaviour
{
    internal static Action onParkingEnter;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && onParkingEnter != null)
            onParkingEnter();
    }
}
