/*
 * Lets the player choose a steering scheme. Each choice sets the car controller's tilt and
 * steering-wheel flags, enables the controller, and stores the scheme under WhichCarControlSelect
 * (0 for buttons, 1 for tilt).
 */
using UnityEngine;

public class CarControlSettings : MonoBehaviour {


    public RCCCarControllerV2 carControllerObj;
    UIManager uiManger;

   private void Start()
    {
       uiManger = FindObjectOfType<UIManager>();
    }
   
    public void ButtonsControl()
    {
        SetValues(false,false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 0);
    }

    public  void SteeringControl()
    {
        
    }
    public void TiltControl()
    {
        SetValues(true, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 1);
    }

    void SetValues(bool tilt, bool steering)
    {
        carControllerObj.useAccelerometerForSteer = tilt;
        carControllerObj.steeringWheelControl = steering;
        carControllerObj.enabled = true;
        // Destroy is deferred to the end of the frame, so the caller's PlayerPrefs write after
        // SetValues still runs.
        Destroy(gameObject);
    }
}
