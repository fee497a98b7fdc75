// Stand-in for the Unity 4 engine, not the engine: input that the host sets, the screen, and an
// immediate-mode GUI that draws nothing and keeps the last OnGUI pass's calls for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, R = 114 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	// Axes, touches and the mouse position hold until the host changes them; a key or button press
	// holds for the coming frame only.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<int> buttons = new HashSet<int>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void PressKey(KeyCode key) => keys.Add(key);

		public static void PressMouse(int button, Vector3 position)
		{
			buttons.Add(button);
			mousePosition = position;
		}

		internal static void EndFrame()
		{
			keys.Clear();
			buttons.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class GUI
	{
		public record Drawn(Rect rect, Texture texture, string text, Color color);
		public static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		public static int depth;
		public static Color color = Color.white;

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() => offset = groups.Pop();
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) => Add(position, image, null);
		public static void Label(Rect position, string text) => Add(position, null, text);

		// True in the frame in which the mouse goes down inside the button; GUI y counts from the top.
		public static bool Button(Rect position, string text) =>
			Add(position, null, text).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && Input.GetMouseButtonDown(0);

		static Rect Add(Rect position, Texture image, string text)
		{
			var onScreen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			drawn.Add(new Drawn(onScreen, image, text, color));
			return onScreen;
		}
	}
}
