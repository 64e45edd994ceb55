// Replacement for the touch-joystick asset: the stick's vertical axis, set by the touch device
// through Touch(y).
using UnityEngine;

public class ETCJoystick : MonoBehaviour {

	public bool enableCamera;
	public ETCAxis axisY = new ETCAxis();

	// The touch device sets the stick's vertical position; it is kept until the next Touch.
	public void Touch(float y){
		axisY.touchValue = Mathf.Clamp (y, -1f, 1f);
	}
}

[System.Serializable]
public class ETCAxis {

	public bool enable = true;
	internal float touchValue;

	// Reads 0 while the axis is disabled.
	public float axisValue {
		get { return enable ? touchValue : 0f; }
	}
}
