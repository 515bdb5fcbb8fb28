// Stand-in for Unity's Input: the keys and mouse the player feeds through Engine.SetKey / SetMouse.

namespace UnityEngine
{
	public static class Input
	{
		// Screen pixels, origin at the bottom-left.
		public static Vector3 mousePosition
		{
			get { return Engine.mousePosition; }
		}

		// The first frame the key is held.
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysNow.Contains(key) && !Engine.keysBefore.Contains(key);
		}

		// The frame after the last held frame.
		public static bool GetKeyUp(KeyCode key)
		{
			return !Engine.keysNow.Contains(key) && Engine.keysBefore.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && Engine.mouseNow;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.mouseNow && !Engine.mouseBefore;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !Engine.mouseNow && Engine.mouseBefore;
		}

		// "Mouse ScrollWheel": the wheel turned this frame; other axes rest at 0.
		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse ScrollWheel" ? Engine.wheel : 0f;
		}
	}
}
