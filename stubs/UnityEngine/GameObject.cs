// Stand-in for the game engine's GameObject: a named, tagged object in a hierarchy (through its
// Transform) holding components. Activation sends OnEnable/OnDisable to its behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) SendActivation(value);
		}

		void SendActivation(bool on) {
			foreach (Behaviour b in components.OfType<Behaviour>().ToArray()) b.Activated(on);
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.active) child.gameObject.SendActivation(on);
			}
		}

		/// <summary>
		/// An inactive-born copy of this object, its children and components (fields not yet
		/// copied), each original mapped to its copy in copies.
		/// </summary>
		internal GameObject Copy(Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				copies[c] = cc;
			}
			foreach (Transform child in transform.children) {
				GameObject childCopy = child.gameObject.Copy(copies);
				childCopy.transform.SetParent(copy.transform);
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		/// <summary>Wakes a new copy's behaviours when it is active.</summary>
		internal void Wake() {
			if (activeInHierarchy) SendActivation(true);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy && c is Behaviour) ((Behaviour)c).Activated(true);
			return c;
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A name with a slash in it is compared here as a whole name, unlike Unity, which reads it
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			return all.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		internal override void DestroyNow() {
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			transform.SetParent(null);
			all.Remove(this);
			base.DestroyNow();
		}
	}
}
