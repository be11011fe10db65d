// Plain stand-in for the engine's input: the host feeds touches, the mouse and keys, and the
// scripts read them for the frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input {
		static Touch[] current = new Touch[0];
		static bool held, wasHeld;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }

		public static Touch GetTouch(int index) {
			return current[index];
		}

		// Held while the button is down; up on the frame it is released.
		public static bool GetMouseButton(int button) {
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && wasHeld && !held;
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		// Host side: the touches of the coming frames (none to lift every finger).
		public static void SetTouches(params Touch[] t) {
			current = t;
		}

		public static void SetMouse(Vector3 position, bool buttonHeld) {
			mousePosition = position;
			held = buttonHeld;
		}

		// Down for the next frame, up the frame after.
		public static void PressKey(KeyCode key) {
			pressed.Add(key);
		}

		internal static void beginFrame() {
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void endFrame() {
			wasHeld = held;
		}

		internal static void reset() {
			current = new Touch[0];
			held = wasHeld = false;
			mousePosition = Vector3.zero;
			pressed.Clear();
			down.Clear();
			up.Clear();
		}
	}
}
