// Stand-in for the Unity engine (UnityEngine): Input, fed by the host (keys, mouse, touches); "Down" and "Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();
		internal static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		internal static Vector3 s_MousePosition;
		internal static Touch[] s_Touches = new Touch[0];

		public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_KeysUp.Contains(key);
		public static bool GetMouseButton(int button) => s_Mouse[button];
		public static bool GetMouseButtonDown(int button) => s_MouseDown[button];
		public static bool GetMouseButtonUp(int button) => s_MouseUp[button];
		public static Vector3 mousePosition => s_MousePosition;
		public static int touchCount => s_Touches.Length;
		public static Touch GetTouch(int index) => s_Touches[index];

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			for (int i = 0; i < 3; i++) s_MouseDown[i] = s_MouseUp[i] = false;
			// Touches are dropped at the end of every frame here, so the host has to feed an
			// ongoing touch again each frame; in Unity a touch stays listed until it ends.
			s_Touches = new Touch[0];
		}

		internal static void Reset()
		{
			EndFrame();
			s_Keys.Clear();
			for (int i = 0; i < 3; i++) s_Mouse[i] = false;
			s_MousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
