using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Left disabled in the boot scene until MakePoolsAndDataset enables it; then loads the loading
/// scene, the one after the boot scene in the build list.
/// </summary>
public class LoadFirstScene : MonoBehaviour {

	void Start()
	{
		SceneManager.LoadScene(1);
	}
}
