/*
 * Keeps its object across scene loads. When Start runs, it enables the LoadFirstScene component on
 * the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakePoolsAndDataset : MonoBehaviour {


	public List<GameObject> mobjCars;

	void Awake()
	{
		MakeGoNotDestroyable(gameObject);
	}

	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<mobjCars.Count; i++)
		{
		}

		GetComponent<LoadFirstScene>().enabled=true;

	}

	void MakeGoNotDestroyable(GameObject _objGo)
	{
		GameObject.DontDestroyOnLoad(_objGo);
	}
}
