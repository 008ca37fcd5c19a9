/*
 * Watches the vehicle leave triggers tagged Road. Two seconds after an exit it raises save-me,
 * unless it has re-entered a road or save-me is off. Save-me turns on at a checkpoint exit and off
 * on mission done or on entering parking.
 */
using UnityEngine;

public class OffRoadDetector : MonoBehaviour
{
    public GameObject Vehicle;

    bool saveMeActive;


    void OnEnable()
    {
        CheckPointDetector.onCheckPointExit += ActivateSaveMe;
        ActionContainer.mobjMissionDone += DeActivateSaveMe;
        CancelGameOver.onParkingEnter += DeActivateSaveMe;
    }

    void OnDisable()
    {
        CheckPointDetector.onCheckPointExit -= ActivateSaveMe;
        ActionContainer.mobjMissionDone -= DeActivateSaveMe;
        CancelGameOver.onParkingEnter -= DeActivateSaveMe;
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.tag.Equals("Road"))
        {
            // Each exit queues another call. A single re-entry cancels all of them, because
            // CancelInvoke by name stops every pending call of that method.
            Invoke("GameOver", 2f);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag.Equals("Road"))
        {
            CancelInvoke("GameOver");
        }
    }


    void ActivateSaveMe()
    {
        saveMeActive = true;
    }

    void DeActivateSaveMe()
    {
        saveMeActive = false;
    }

    void GameOver()
    {
        if (saveMeActive)
            ActionContainer.mobjActionSaveme();
    }

}
