using System;
using UnityEngine;

/// <summary>
/// Static GUI event hub beside ActionContainer; the empty handler keeps every action non-null while
/// this component is enabled, so raisers can call them without null checks.
/// </summary>
public class GUIActions : MonoBehaviour
{
    #region Actions

    internal static Action mobjActionLoadingShow;
    internal static Action mobjActionLoadingHide;
    internal static Action mobjActionSteerSideChanged;
    internal static Action mobjActionsShowMobileIp;
    internal static Action mobjActionsHideMobileIp;
    internal static Action mobjPlayMenuAudio;
    internal static Action mobjStopMenuAudio;
    internal static Action mobjSteeringToggleOn;
    internal static Action mobjSteeringToggleOff;
    internal static Action mobjActionAllHide;

    #endregion


    void OnEnable()
    {
        mobjActionLoadingShow += DummyMethod;
        mobjActionLoadingHide += DummyMethod;
        mobjActionSteerSideChanged += DummyMethod;
        mobjActionsShowMobileIp += DummyMethod;
        mobjActionsHideMobileIp += DummyMethod;
        mobjPlayMenuAudio += DummyMethod;
        mobjStopMenuAudio += DummyMethod;
        mobjSteeringToggleOn += DummyMethod;
        mobjSteeringToggleOff += DummyMethod;
        mobjActionAllHide += DummyMethod;
    }

    void OnDisable()
    {
        mobjActionLoadingShow -= DummyMethod;
        mobjActionLoadingHide -= DummyMethod;
        mobjActionSteerSideChanged -= DummyMethod;
        mobjActionsShowMobileIp -= DummyMethod;
        mobjActionsHideMobileIp -= DummyMethod;
        mobjPlayMenuAudio -= DummyMethod;
        mobjStopMenuAudio -= DummyMethod;
        mobjSteeringToggleOn -= DummyMethod;
        mobjSteeringToggleOff -= DummyMethod;
        mobjActionAllHide -= DummyMethod;
    }

    void DummyMethod()
    {
    }
}
