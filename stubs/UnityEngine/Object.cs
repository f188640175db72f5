// Stand-in for the game engine's base object (UnityEngine.Object). The engine is not rebuilt:
// this keeps the name, the engine's rule that a destroyed object compares equal to null, Destroy
// with a delay (carried out by EngineLoop) and Instantiate (a copy of the GameObject with its
// children and components; references into the copied hierarchy point into the copy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0f) {
			if (obj) EngineLoop.ScheduleDestroy(obj, t);
		}

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			}
			copy.Wake();
			return copies[original];
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					Object mapped;
					if (value is Object && copies.TryGetValue((Object)value, out mapped)) value = mapped;
					f.SetValue(to, value);
				}
			}
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		/// <summary>Scenes are not unloaded here, so every object stays.</summary>
		public static void DontDestroyOnLoad(Object target) {
		}
	}
}
