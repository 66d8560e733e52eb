// Stands in for Unity's UnityEngine: the built-in components and services that the scripts call.
// Physics, rendering and sound are not rebuilt: these components keep their state and nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Names a component that AddComponent adds first.
	/// </summary>
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>
	/// Draws its object; it is visible while the object is active.
	/// </summary>
	public class Renderer : Component {
		public Material material;

		public bool isVisible { get { return gameObject.activeInHierarchy; } }
	}

	/// <summary>
	/// The look of a renderer.
	/// </summary>
	public class Material : Object { }

	/// <summary>
	/// A camera. The main one is the enabled camera tagged MainCamera.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera main { get { return Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
	}

	/// <summary>
	/// A clip of motion.
	/// </summary>
	public class AnimationClip : Object { }

	/// <summary>
	/// A clip of an Animation, by the name it was added under.
	/// </summary>
	public class AnimationState {
		public string name;
	}

	/// <summary>
	/// Plays its clips by name and enumerates their states. A cross-fade plays the new clip at once.
	/// </summary>
	public class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		string playing;

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName }); }

		public void CrossFade(string animation) {
			if (states.Any(s => s.name == animation)) {
				playing = animation;
			}
		}

		public bool IsPlaying(string name) { return playing == name; }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	/// <summary>
	/// A sound.
	/// </summary>
	public class AudioClip : Object { }

	/// <summary>
	/// Plays its clip; no sound is made here.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// A body's velocities. Forces change them; nothing moves bodies here.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;

		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }

		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
	}

	/// <summary>
	/// A shape for physics. Triggers are sent as SendMessage("OnTriggerEnter", collider).
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
	}

	/// <summary>
	/// Emits particles; none are drawn here.
	/// </summary>
	public class ParticleSystem : Component {
		public bool enableEmission = true;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	/// <summary>
	/// Logs to the console.
	/// </summary>
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>
	/// The running program. There is no browser here, so OpenURL prints the address.
	/// </summary>
	public static class Application {
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	/// <summary>
	/// Layers by name: Unity's built-in ones, and this game's botfish.
	/// </summary>
	public struct LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "botfish" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}
}
