using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

	[SerializeField] GameObject mobjProgressImg;
	[SerializeField] GameObject mobjBgTexture;

	[SerializeField] float mfFadeSpeed=1.5f;

	[SerializeField] bool mbIsSceneStarting=true;

	bool mbIsLevelLoading=false;

	Image texture;

	AsyncOperation mobjAsyncSceneLoader;

	void Awake()
	{
		texture= mobjBgTexture.GetComponent<Image>();
	}

	void Update()
	{
		if(mobjAsyncSceneLoader!=null)
		{
			mobjProgressImg.GetComponent<Text>().text= "Loading: " + (int)(mobjAsyncSceneLoader.progress*100) + "%";
		}

		// While starting, the screen fades in each frame; afterwards a single load is started,
		// guarded by mbIsLevelLoading.
		if(mbIsSceneStarting)
		{	
			StartScene();
		}
		else
		{
			if(!mbIsLevelLoading)
			{
				StartCoroutine(LoadLevel());
			}
		}

	}

	IEnumerator LoadLevel()
	{
		mbIsLevelLoading=true;

		// Waits one frame before requesting the scene load.
		yield return null;

		mobjAsyncSceneLoader=SceneManager.LoadSceneAsync("EntryPointScene");
	}

	void FadeToClear()
	{
		// Lerp by speed times deltaTime eases towards clear, so alpha approaches zero without
		// reaching it; StartScene snaps it at a threshold.
		texture.color = Color.Lerp(texture.color, Color.clear, mfFadeSpeed * Time.deltaTime);
	}
	
	void FadeToBlack()
	{
		texture.color = Color.Lerp(texture.color, Color.black, mfFadeSpeed * Time.deltaTime);
	}

	void StartScene()
	{
		FadeToClear();
		// Below 0.05 alpha the fade is finished: the image is hidden and Update switches to
		// loading.
		if(texture.color.a <= 0.05f)
		{
			texture.color = Color.clear;
			texture.enabled = false;
			mbIsSceneStarting = false;
		}
	}

	/// <summary>
	/// Must be called every frame until black; each call moves only one step and loads once at
	/// 0.95 alpha.
	/// </summary>
	public void EndScene()
	{
		// Make sure the texture is enabled.
		texture.enabled = true;
		
		// Start fading towards black.
		FadeToBlack();
		
		// If the screen is almost black...
		if(texture.color.a >= 0.95f && !mbIsLevelLoading)
		{	
			LoadLevels();
		}
	}

	void LoadLevels()
	{
		mbIsLevelLoading=true;
		mobjAsyncSceneLoader=SceneManager.LoadSceneAsync("EntryPointScene");
	}
}
