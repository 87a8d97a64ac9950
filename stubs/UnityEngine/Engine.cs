// Stand-in for Unity's player loop: the host calls Frame () once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {

		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Component> added = new List<Component> ();
		internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static float time;
		private static List<Component> started = new List<Component> ();
		private static List<(BoxCollider, BoxCollider)> touching = new List<(BoxCollider, BoxCollider)> ();

		public static void Frame () {
			time += Time.deltaTime;
			List<GameObject> live = Live ();
			List<Component> awaking = added.FindAll (c => live.Contains (c.gameObject));
			added.Clear ();
			// Awake runs here, in the first frame after the component was added, whereas Unity
			// calls it during AddComponent or Instantiate.
			foreach (Component c in awaking)
				Send (c, "Awake");
			foreach (Component c in awaking)
				Send (c, "Start");
			started.AddRange (awaking);

			Triggers ();

			started.RemoveAll (c => !c);
			foreach (Component c in started.ToArray ())
				Send (c, "Update");

			foreach ((MonoBehaviour, string, float) call in invokes.FindAll (i => i.Item3 <= time)) {
				invokes.Remove (call);
				Send (call.Item1, call.Item2);
			}
			Input.buttonsDown.Clear ();

			if (SceneManager.pending != null) {
				Live ().ForEach (o => o.destroyed = true);
				roots.Clear ();
				added.Clear ();
				started.Clear ();
				invokes.Clear ();
				touching.Clear ();
				SceneManager.active = SceneManager.pending;
				SceneManager.pending = null;
				SceneManager.builders [SceneManager.active] ();
			}
		}

		// Exits of the pairs that stopped overlapping, then stays of the overlapping ones.
		static void Triggers () {
			List<BoxCollider> boxes = Live ().ConvertAll (o => o.GetComponent<BoxCollider> ()).FindAll (b => b != null);
			List<Vector3> at = boxes.ConvertAll (b => b.transform.position);
			List<(BoxCollider, BoxCollider)> now = new List<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = 0; boxes [i].isTrigger && j < boxes.Count; j++) {
					if (j != i && (!boxes [j].isTrigger || j > i) && Overlap (at [i] - at [j], boxes [i].size + boxes [j].size) && !Physics.ignored.Contains ((boxes [i].gameObject.layer, boxes [j].gameObject.layer)))
						now.Add ((boxes [i], boxes [j]));
				}
			}
			HashSet<(BoxCollider, BoxCollider)> stay = new HashSet<(BoxCollider, BoxCollider)> (now);
			foreach ((BoxCollider, BoxCollider) pair in touching.FindAll (p => !stay.Contains (p)))
				Touch (pair.Item1, pair.Item2, "OnTriggerExit");
			foreach ((BoxCollider, BoxCollider) pair in now)
				Touch (pair.Item1, pair.Item2, "OnTriggerStay");
			touching = now;
		}

		static bool Overlap (Vector3 distance, Vector3 sizes) {
			return Math.Abs (distance.x) * 2 < sizes.x && Math.Abs (distance.y) * 2 < sizes.y && Math.Abs (distance.z) * 2 < sizes.z;
		}

		static void Touch (BoxCollider a, BoxCollider b, string message) {
			foreach (Component c in a.gameObject.components.ToArray ()) {
				if (b)
					Send (c, message, b);
			}
			foreach (Component c in b.gameObject.components.ToArray ()) {
				if (a)
					Send (c, message, a);
			}
		}

		// Calls a script's method by name, private or public, unless its object is gone.
		static void Send (Component c, string method, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (c && m != null)
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static List<GameObject> Live () {
			List<GameObject> live = new List<GameObject> ();
			roots.RemoveAll (o => o.destroyed);
			roots.ForEach (o => AddTree (o, live));
			return live;
		}

		static void AddTree (GameObject o, List<GameObject> live) {
			if (!o.destroyed) {
				live.Add (o);
				o.transform.children.ForEach (child => AddTree (child.gameObject, live));
			}
		}
	}
}
