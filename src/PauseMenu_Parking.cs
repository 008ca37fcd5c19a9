/*
 * Pressing Escape toggles pause by setting time scale and listener volume to zero. Resuming
 * restores both, but only while mbAllowResume is true.
 */
using UnityEngine;


public class PauseMenu_Parking : MonoBehaviour {


	[SerializeField] private Font mFontPauseMenuFont;

	internal bool mbAllowResume=true;

	void Start () 
	{
		mbAllowResume=true;
		Time.timeScale=1f;
		AudioListener.volume = 1;

	}
	
	void Update ()
	{
		if(Input.GetKeyDown("escape"))
		{
			PauseOrResumeGame();
		}
	}

	void OnEnable()
	{
		mbAllowResume=true;
	}

	void OnDisable()
	{
	}





	internal void PauseOrResumeGame()
	{
		if(Time.timeScale>0f)
		{
			Time.timeScale=0f;
			AudioListener.volume = 0;
		}
		else if(mbAllowResume)
		{
			Time.timeScale=1f;
			AudioListener.volume = 1;
		}
	}

	/// <summary>
	/// On every GUI event, sets the pause font on the box and button styles of the global GUI skin.
	/// </summary>
	void OnGUI()
	{
		GUI.skin.box.font=mFontPauseMenuFont;
		GUI.skin.button.font=mFontPauseMenuFont;
	}
}
