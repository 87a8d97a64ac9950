// Stand-in for Unity: values, clock, input, physics settings, colliders, sound and sprites.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {

		public static Quaternion identity = new Quaternion ();
	}

	// Frames run at 60 a second.
	public static class Time {

		/// <summary>
		/// Fixed at a sixtieth of a second, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime = 1f / 60f;
	}

	public static class Random {

		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {

		public static bool hasQuit;

		public static void Quit () {
			hasQuit = true;
		}
	}

	// The gamepads are a device: the host sets their state.
	public static class Input {

		public static string[] joysticks = new string[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> buttonsDown = new HashSet<string> ();

		/// <summary>
		/// An axis that was never set gives 0 here, unlike Unity, which throws for an axis missing
		/// from its input settings.
		/// </summary>
		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static bool GetButtonDown (string buttonName) {
			return buttonsDown.Contains (buttonName);
		}

		public static string[] GetJoystickNames () {
			return joysticks;
		}
	}

	public static class Physics {

		internal static HashSet<(int, int)> ignored = new HashSet<(int, int)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2) {
			ignored.Add ((layer1, layer2));
			ignored.Add ((layer2, layer1));
		}
	}

	public class Collider : Component {

		public bool isTrigger;
	}

	// A box centred on its transform's position.
	public class BoxCollider : Collider {

		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class AudioClip : Object {
	}

	// The speaker's stand-in: writes the clip's name.
	public class AudioSource : Component {

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine (clip.name);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {

		public bool enabled = true;
		public Sprite sprite;
	}

	public class HideInInspector : Attribute {
	}

	public class SerializeField : Attribute {
	}
}
