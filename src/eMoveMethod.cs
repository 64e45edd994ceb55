/// <summary>
/// Values are set explicitly from 0 to 7; each circular plane has its clockwise value directly
/// followed by its counter-clockwise one.
/// </summary>
public enum eMoveMethod {
	LeftRight = 0,						// move left and right side
	UpDown = 1,							// move up and down
	CircularXY_Clockwise = 2,			// move in an circle on the XY plane clockwise
	CircularXY_CounterClockwise = 3,	// move in an circle on the XY plane counter clockwise
	CircularXZ_Clockwise = 4,			// move in an circle on the XZ plane clockwise
	CircularXZ_CounterClockwise = 5,	// move in an circle on the XZ plane counter clockwise
	CircularYZ_Clockwise = 6,			// move in an circle on the YZ plane clockwise
	CircularYZ_CounterClockwise = 7		// move in an circle on the YZ plane counter clockwise
}
