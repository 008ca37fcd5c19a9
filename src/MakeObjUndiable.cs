/*
 * Keeps its object across scene loads and hides its Canvas at start, except on objects tagged GUI,
 * whose Canvas is turned back on.
 */
using UnityEngine;

public class MakeObjUndiable : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if(GetComponent<Canvas>()!=null)
		{
			GetComponent<Canvas>().enabled=false;
		}

		if(gameObject.CompareTag("GUI"))
		{
			GetComponent<Canvas>().enabled=true;
		}
	}
}
