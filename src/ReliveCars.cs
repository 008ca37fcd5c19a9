/*
 * In Awake, collects every RCCCarControllerV2 in the scene, stores their objects and sets them
 * active. In Start, it hides all GUI through the shared action.
 */
using UnityEngine;

public class ReliveCars : MonoBehaviour
{

    GameObject[] mobjCars;

    // Use this for initialization
    void Awake()
    {
        InitializeVar();
    }

    // Use this for initialization
    void Start()
    {
        // Invoked with no null check, so some handler must already be subscribed to the hide-all
        // action before Start runs.
        GUIActions.mobjActionAllHide();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }


    void InitializeVar()
    {
        RCCCarControllerV2[] carList = FindObjectsOfType<RCCCarControllerV2>();
        mobjCars = new GameObject[carList.Length];
        for (int i = 0; i < carList.Length; i++)
        {
            mobjCars[i] = carList[i].gameObject;
            mobjCars[i].SetActive(true);
        }
    }
}
