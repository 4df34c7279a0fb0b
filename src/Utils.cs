using UnityEngine;

/// <summary>
/// Turns inspector values given as fractions of the screen into screen pixels.
/// </summary>
public class Utils {

	public static float getX (float x) {
		return x * Screen.width;
	}

	public static float getY (float y) {
		return y * Screen.height;
	}
}
