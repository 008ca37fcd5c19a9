using System;
using UnityEngine;

public class CheckPointDetector : MonoBehaviour
{
    internal static Action onCheckPointExit;

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player") && onCheckPointExit != null)
            onCheckPointExit();
    }
}
