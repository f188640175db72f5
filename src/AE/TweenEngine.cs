using System;
using System.Collections.Generic;
using UnityEngine;

namespace AE {
	/// <summary>
	/// Runs the started tweens and the delayed calls each frame, on game time. It lives on its own
	/// GameObject, made when first asked for.
	/// </summary>
	public class TweenEngine : MonoBehaviour {
		static TweenEngine instance;

		readonly List<Tween> tweens = new List<Tween>();
		readonly List<DelayedCall> calls = new List<DelayedCall>();

		class DelayedCall {
			public Func<bool> callback;
			public float wait;
			public float repeat;
		}

		public static TweenEngine Instance {
			get {
				if (!instance) instance = new GameObject("TweenEngine").AddComponent<TweenEngine>();
				return instance;
			}
		}

		internal void Add(Tween tween) {
			tweens.Add(tween);
		}

		/// <summary>
		/// Calls callback after delay seconds, and again every delay seconds while it returns true.
		/// </summary>
		public void InvokeDelayed(Func<bool> callback, float delay) {
			InvokeDelayed(callback, delay, delay);
		}

		/// <summary>
		/// Calls callback after delay seconds, and again every repeat seconds (each frame for 0)
		/// while it returns true.
		/// </summary>
		public void InvokeDelayed(Func<bool> callback, float delay, float repeat) {
			calls.Add(new DelayedCall { callback = callback, wait = delay, repeat = repeat });
		}

		void Update() {
			float dt = Time.deltaTime;
			foreach (Tween tween in tweens.ToArray()) {
				if (!tween.Advance(dt)) tweens.Remove(tween);
			}
			foreach (DelayedCall call in calls.ToArray()) {
				call.wait -= dt;
				if (call.wait > 1e-4f) continue;
				if (call.callback()) call.wait = Math.Max(call.wait + call.repeat, 0f);
				else calls.Remove(call);
			}
		}
	}
}
