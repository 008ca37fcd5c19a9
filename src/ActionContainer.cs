/*
 * Holds the game's shared static events: any script can invoke one of these Action fields, and
 * every handler subscribed to it then runs. While this component is enabled, it adds an empty
 * handler to each field, so an invoke does not meet a null delegate. OnDisable removes those
 * handlers again.
 */
using System;
using UnityEngine;

public class ActionContainer : MonoBehaviour
{
    #region Actions

    /// <summary>
    /// These are static, so one set is shared by every scene and script. A field stays null until a
    /// handler is added, and invoking a null Action throws.
    /// </summary>
    internal static Action mobjActionObstacleHit;
    internal static Action mobjActionSaveme;
    internal static Action mobjMissionDone;
    internal static Action mobjMissionRestart;
    internal static Action mobjHomeClicked;
    internal static Action mobjMissionStart;
    internal static Action mobjMissionNextLevel;
    internal static Action mobjCarriageFallen;
    internal static Action mobjSaveData;
    internal static Action mobjControlChange;
    internal static Action mStartSound;

    #endregion


    /// <summary>
    /// Each handler added here is removed with the same method in OnDisable. Without that, every
    /// enable cycle would stack another copy in the invocation list.
    /// </summary>
    void OnEnable()
    {
        mobjActionObstacleHit += OnObstacleHit;
        mobjActionSaveme += OnSaveme;
        mobjMissionDone += OnMissionDone;
        mobjMissionRestart += OnRestartMission;
        mobjHomeClicked += OnMissionSceneChange;
        mobjMissionStart += OnMissionStart;
        mobjMissionNextLevel += OnMissionNext;
        mobjSaveData += OnSaveAppData;
        mobjCarriageFallen += OnCarriageFallen;
        mobjControlChange += OnControlChanged;
        mStartSound += OnSoundStart;
    }

    void OnDisable()
    {
        mobjActionObstacleHit -= OnObstacleHit;
        mobjActionSaveme -= OnSaveme;
        mobjMissionDone -= OnMissionDone;
        mobjMissionRestart -= OnRestartMission;
        mobjHomeClicked -= OnMissionSceneChange;
        mobjMissionStart -= OnMissionStart;
        mobjMissionNextLevel -= OnMissionNext;
        mobjSaveData -= OnSaveAppData;
        mobjCarriageFallen -= OnCarriageFallen;
        mobjControlChange -= OnControlChanged;
        mStartSound -= OnSoundStart;
    }



    void OnSaveme()
    {
    }

    void OnSoundStart()
    {
    }

    void OnSaveAppData()
    {
    }


    void OnMissionNext()
    {
    }

    void OnMissionSceneChange()
    {
    }

    void OnMissionStart()
    {
    }



    void OnObstacleHit()
    {
    }

    void OnMissionDone()
    {
    }

    void OnRestartMission()
    {

    }

    void OnCarriageFallen()
    {
    }

    void OnControlChanged()
    {
    }
}
