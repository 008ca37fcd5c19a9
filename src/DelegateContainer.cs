using UnityEngine;

/// <summary>
/// Static settings getters; while this object exists they read the saved settings, sound on and
/// steering on the right when nothing is saved.
/// </summary>
public class DelegateContainer : MonoBehaviour {

	internal delegate bool SoundStatus();
	internal static SoundStatus getSoundStatus;

	internal delegate bool SteerControlSideIsLhs();
	internal static SteerControlSideIsLhs getSteerControlSideIsLhs;

	void Awake()
	{
		getSoundStatus+=IsSoundOn;
		getSteerControlSideIsLhs+=IsSteerControlSideLhs;
	}

	void OnDestroy()
	{
		getSoundStatus-=IsSoundOn;
		getSteerControlSideIsLhs-=IsSteerControlSideLhs;
	}

	bool IsSoundOn()
	{
		return PlayerPrefs.GetInt("SoundStatus",1)==1;
	}

	bool IsSteerControlSideLhs()
	{
		return PlayerPrefs.GetInt("SteerControlSideIsLhs",0)==1;
	}
}
