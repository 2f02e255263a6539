/**
 * Stand-in for EasyTouch: the gestures the scripts subscribe to. There is no touch screen here: the
 * host raises a gesture with the Gesture that EasyTouch would have recognised.
 */
using UnityEngine;

public class Gesture {
	public GameObject pickObject;
	public Vector2 position;
	public float twistAngle;
	public float deltaPinch;
}

public class EasyTouch {
	public delegate void GestureHandler(Gesture gesture);

	public static GestureHandler On_SimpleTap, On_TouchStart, On_TouchDown, On_TouchUp, On_Twist, On_PinchIn, On_PinchOut, On_PinchEnd;
	public static float stationnaryTolerance = 15f;

	public static void SetStationnaryTolerance(float tolerance) { stationnaryTolerance = tolerance; }
}
