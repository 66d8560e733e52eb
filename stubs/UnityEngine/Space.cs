// Stands in for Unity's UnityEngine: space, rotation and the transform, in Unity's own terms
// (y up, z forward, angles in degrees); System.Numerics does the arithmetic.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	/// <summary>
	/// A point or a direction in space.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return ((N.Vector3)this).Length(); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }

		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	/// <summary>
	/// A rotation. Euler angles turn about z, then x, then y, as in Unity.
	/// </summary>
	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180));
		}

		public static Quaternion Euler(Vector3 euler) {
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		/// <summary>
		/// Looks along forward with no roll, up being the world's up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			return Euler(new Vector3(Degrees(Math.Asin(-forward.y / forward.magnitude)), Degrees(Math.Atan2(forward.x, forward.z)), 0));
		}

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(N.Quaternion.Inverse(rotation.q)); }

		/// <summary>
		/// The angles about x, y and z, each in 0 to 360, that Euler turns back into this rotation.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward;
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)),
					Degrees(Math.Atan2((this * Vector3.right).y, (this * Vector3.up).y)));
			}
		}

		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI % 360 + 360) % 360); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion rotation, Vector3 v) { return N.Vector3.Transform(v, rotation.q); }
	}

	/// <summary>
	/// Where an object stands, how it is turned and scaled, and under which parent. Position and
	/// rotation are kept local to the parent, so children move with it.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform p;

		public Transform parent { get { return p; } set { SetParent(value); } }

		public Vector3 position {
			get { return p ? p.position + p.rotation * localPosition : localPosition; }
			set { localPosition = p ? Quaternion.Inverse(p.rotation) * (value - p.position) : value; }
		}

		public Quaternion rotation {
			get { return p ? p.rotation * localRotation : localRotation; }
			set { localRotation = p ? Quaternion.Inverse(p.rotation) * value : value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Moves under the new parent, keeping the world position and rotation.
		/// </summary>
		public void SetParent(Transform parent) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (p) {
				p.children.Remove(this);
			}
			p = parent;
			if (p) {
				p.children.Add(this);
			}
			position = pos;
			rotation = rot;
		}

		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	/// <summary>
	/// Math helpers.
	/// </summary>
	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }

		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
	}

	/// <summary>
	/// Random numbers. InitState(seed) makes them repeat.
	/// </summary>
	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>
		/// An int from min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) { return random.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>
	/// The frame's time, set by Engine.Step.
	/// </summary>
	public static class Time {
		public static float deltaTime;
	}
}
