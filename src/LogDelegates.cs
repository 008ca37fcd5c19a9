/*
 * Declares three static logging delegates, for a level failed, completed or left. Empty methods
 * are subscribed while this component exists, so calls made in that time find a subscriber.
 */
using UnityEngine;

public class LogDelegates : MonoBehaviour {

	internal delegate void LevelFailedLog(int Level, int time, bool replay);
	internal static LevelFailedLog mdelLevelFailedLog;

	internal delegate void LevelCompletedLog(int Level, int time, bool next);
	internal static LevelCompletedLog mdelLevelCompletedLog;

	internal delegate void LevelLeft(int Level, int time);
	internal static LevelLeft mdelLevelLeftLog;

	void Awake()
	{
		mdelLevelFailedLog+=DummyMethod;
		mdelLevelCompletedLog+=DummyMethod;
		mdelLevelLeftLog+=DummyMethod;
	}

	void OnDestroy()
	{
		mdelLevelFailedLog-=DummyMethod;
		mdelLevelCompletedLog-=DummyMethod;
		mdelLevelLeftLog-=DummyMethod;
	}

	/// <summary>
	/// This one overload fits both the failed and the completed signature, whose third bool differs
	/// only in name.
	/// </summary>
	void DummyMethod(int Level, int time, bool replay)
	{

	}

	void DummyMethod(int Level, int time)
	{
	}
}
