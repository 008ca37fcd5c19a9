/*
 * Loops the menu music. Menu, loading-hide and home events start it, and stop-menu and
 * mission-start events stop it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MenuSound : MonoBehaviour {

	[SerializeField] AudioSource mobjAudioSourceMenu;

	void OnEnable()
	{
		GUIActions.mobjPlayMenuAudio+=PlayAudio;
		GUIActions.mobjActionLoadingHide+=PlayAudio;
		ActionContainer.mobjHomeClicked+=PlayAudio;

		GUIActions.mobjStopMenuAudio+=StopAudio;
		ActionContainer.mobjMissionStart+=StopAudio;

	}

	void OnDisable()
	{
		ActionContainer.mobjHomeClicked-=PlayAudio;
		
		GUIActions.mobjPlayMenuAudio-=PlayAudio;
		GUIActions.mobjActionLoadingHide-=PlayAudio;
		GUIActions.mobjStopMenuAudio-=StopAudio;
		ActionContainer.mobjMissionStart-=StopAudio;

	}

	void Start()
	{
		mobjAudioSourceMenu.loop=true;
		// The sound setting is read through a delegate that may be unset. When it is unset or
		// returns false, the music is stopped.
		if(DelegateContainer.getSoundStatus!=null && DelegateContainer.getSoundStatus())
		{
			PlayAudio();
		}
		else
		{
			StopAudio();
		}
	}
	
	void PlayAudio()
	{
		// The isPlaying check stops repeated play events from restarting the track. This also
		// restores the global listener volume, which the pause menu sets to zero.
		if( DelegateContainer.getSoundStatus!=null && DelegateContainer.getSoundStatus() && !mobjAudioSourceMenu.isPlaying)
		{
			AudioListener.volume = 1;
			mobjAudioSourceMenu.loop=true;
			mobjAudioSourceMenu.Play();
		}
	}

	void StopAudio()
	{
		mobjAudioSourceMenu.Stop();
	}
}
