/*
 * Tracks which of five walls have been hit and raises the mission-done event once, the first time
 * all five flags are true.
 */
using UnityEngine;


public class ParkController : MonoBehaviour
{
    GameObject mobjGameController;

    [HideInInspector]
    internal bool[] mbMissionCompleteStatus = new bool[5];
    bool mbIsMissionDone;

    void Awake()
    {
        InitializeVar();
    }


    void InitializeVar()
    {
        for (int i = 0; i < mbMissionCompleteStatus.Length - 1; i++)
        {
            mbMissionCompleteStatus[i] = false;
        }
    }


    /// <summary>
    /// _iIndex must be 0 to 4. Hitting the same wall again changes nothing, and mbIsMissionDone
    /// stops a second event after completion.
    /// </summary>
    internal void WallHit(int _iIndex)
    {
        mbMissionCompleteStatus[_iIndex] = true;
        if (IsMissionComplete() && !mbIsMissionDone)
        {          
            mbIsMissionDone = true;
            ActionContainer.mobjMissionDone();
        }
    }

    bool IsMissionComplete()
    {
        // Every wall must have been hit.
        return System.Array.TrueForAll(mbMissionCompleteStatus, _bStatus => _bStatus);
    }
}
