// Stands in for Unity's Standard Assets: the cross-platform input and the first-person controller
// that the scripts use.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	/// <summary>
	/// Input axes by name; SetAxis feeds them.
	/// </summary>
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }

		public static void SetAxis(string name, float value) { axes[name] = value; }
	}
}

namespace UnityStandardAssets.Characters.FirstPerson {
	/// <summary>
	/// The player's walking controller; walking itself is not rebuilt.
	/// </summary>
	public class FirstPersonController : MonoBehaviour {
		public bool m_UseHeadBob = true;
	}
}
