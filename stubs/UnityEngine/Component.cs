// Stand-in for the game engine's Component: something attached to a GameObject. Engine messages
// (Awake, Start, Update, OnEnable...) are found by name, public or not, and are optional.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal void Call(string message, params object[] args) {
			string key = GetType().FullName + "." + message + "/" + args.Length;
			MethodInfo method;
			lock (messages) {
				if (!messages.TryGetValue(key, out method)) {
					for (Type t = GetType(); t != null && method == null; t = t.BaseType) {
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (m.Name == message && m.GetParameters().Length == args.Length) method = m;
						}
					}
					messages[key] = method;
				}
			}
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override void DestroyNow() {
			if (destroyed) return;
			gameObject.components.Remove(this);
			base.DestroyNow();
		}

		/// <summary>A component is named after its GameObject.</summary>
		public new string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
	}
}
