// Replacement for the car-controller asset's player car controller: only the steering settings
// that UIManager and CarControlSettings set; no driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public float gyroTiltMultiplier = 2f;
}
