/*
 * Shows or hides its object's on-screen mobile controls when the show and hide events fire. It
 * fades the CanvasGroup and toggles steering on or off to match.
 */
using UnityEngine;

public class MobileIpActionsListener : MonoBehaviour {

	void Start () 
	{
		GUIActions.mobjActionsShowMobileIp+=OnShowMobileIp;
		GUIActions.mobjActionsHideMobileIp+=OnHideMobileIp;
	}

	void OnDestroy()
	{
		GUIActions.mobjActionsShowMobileIp-=OnShowMobileIp;
		GUIActions.mobjActionsHideMobileIp-=OnHideMobileIp;
	}

	void OnShowMobileIp()
	{
		gameObject.SetActive(true);
		GetComponent<CanvasGroup>().alpha=1f;
		GUIActions.mobjSteeringToggleOn();
	}

	/// <summary>
	/// Hiding only zeroes the alpha and leaves the object active, while showing also reactivates
	/// it.
	/// </summary>
	void OnHideMobileIp()
	{
		GetComponent<CanvasGroup>().alpha=0f;
		GUIActions.mobjSteeringToggleOff();
	}
}
