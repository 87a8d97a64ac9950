// Stand-in for Unity: Object, GameObject, Component, MonoBehaviour and Transform.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsGone (Object o) {
			return (object)o == null || o.destroyed || (o is Component c && c.gameObject.destroyed);
		}

		public static bool operator == (Object a, Object b) {
			if ((object)a == null || (object)b == null)
				return IsGone (a) && IsGone (b);
			return (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !IsGone (o);
		}

		// Copies the hierarchy; references inside it point at the copies.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies) {
				for (Type type = pair.Key.GetType (); pair.Key is Component && type != typeof (Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.IsPublic || field.IsDefined (typeof (SerializeField))) {
							object value = field.GetValue (pair.Key);
							if (value is Object o && copies.ContainsKey (o))
								value = copies [o];
							field.SetValue (pair.Value, value);
						}
					}
				}
			}
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copies [original] = copy;
			foreach (Component component in original.components)
				copies [component] = copy.AddComponent (component.GetType ());
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform, copies);
			return copy;
		}

		/// <summary>
		/// Marks the object and its children destroyed at once, so they compare equal to null
		/// straight away; Unity delays the actual destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (GameObject obj) {
			obj.destroyed = true;
			foreach (Transform child in obj.transform.children)
				Destroy (child.gameObject);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component> ();

		// The host makes prefabs with inScene false: they are not found, not run, and only their copies come in.
		public GameObject (string name, bool inScene = true) {
			this.name = name;
			this.transform = new Transform ();
			this.transform.gameObject = this;
			if (inScene)
				Engine.roots.Add (this);
		}

		/// <summary>
		/// The Transform is not kept in components, so GetComponent&lt;Transform&gt; gives null
		/// here, unlike Unity, which returns it.
		/// </summary>
		public Transform transform { get; private set; }

		public T GetComponent<T> () where T : Component {
			foreach (Component component in this.components) {
				if (component is T)
					return (T)component;
			}
			return null;
		}

		public T AddComponent<T> () where T : Component {
			return (T)this.AddComponent (typeof (T));
		}

		internal Component AddComponent (Type type) {
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			this.components.Add (component);
			Engine.added.Add (component);
			return component;
		}

		public static GameObject Find (string name) {
			return Engine.Live ().Find (o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Live ().FindAll (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return this.gameObject.transform; }
		}

		public string tag {
			get { return this.gameObject.tag; }
		}

		public override string name {
			get { return this.gameObject.name; }
			set { this.gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return this.gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Engine.time + time));
		}
	}

	// A child keeps its offset from its parent.
	public class Transform : Component {

		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Vector3 position {
			get { return (object)this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
			set { this.localPosition = (object)this.parentTransform == null ? value : value - this.parentTransform.position; }
		}

		public Transform parent {
			get { return this.parentTransform; }
			// A null parent throws here, unlike Unity, where it moves the object back to the root.
			set {
				Vector3 keep = this.position;
				Engine.roots.Remove (this.gameObject);
				this.parentTransform = value;
				value.children.Add (this);
				this.position = keep;
			}
		}
	}
}
