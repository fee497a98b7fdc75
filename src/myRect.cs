/*
 * Scales rectangles laid out for 1920x1080 by the ratio of the screen diagonal to that one;
 * negative x or y count from the right or bottom edge.
 */
using UnityEngine;

public class myRect : MonoBehaviour {

	public static float guiScale = getDiagonal(Screen.width, Screen.height) / getDiagonal(1920, 1080);

	public static float getDiagonal(float width, float height) {
		return Mathf.Sqrt(width * width + height * height);
	}

	public static Rect Rect(float x, float y, float width, float height) {
		x = x < 0 ? Screen.width + x * guiScale : x * guiScale;
		y = y < 0 ? Screen.height + y * guiScale : y * guiScale;
		width *= guiScale;
		height *= guiScale;
		return new Rect(x, y, width, height);
	}

}
