using System;
using UnityEngine;

namespace AE {
	/// <summary>
	/// An animation of one value of a transform or of its sprite or label colour, built fluently
	/// (Create, then Range or RangeEnd, LerpMode, WrapMode, Delayed, SetOnFinish in any order) and
	/// run by the TweenEngine from Start on. RangeEnd starts from the value the target has when the
	/// tween begins, after its delay. Several tweens may run on one target at once.
	/// </summary>
	public class Tween {
		readonly Transform target;
		readonly TweenParam param;
		readonly float duration;
		Vector3 fromVector, toVector;
		Color fromColor, toColor;
		bool fromCurrent;
		TweenMode? lerpMode;
		TweenWrapMode? wrapMode;
		float delay;
		float elapsed;
		bool begun;
		Action<Tween> onFinish;

		Tween(Transform target, TweenParam param, float duration) {
			this.target = target;
			this.param = param;
			this.duration = duration;
		}

		public static Tween Create(Transform target, TweenParam param, float duration) {
			return new Tween(target, param, duration);
		}

		public Tween Range(Vector3 from, Vector3 to) {
			fromVector = from;
			toVector = to;
			fromCurrent = false;
			return this;
		}

		public Tween Range(Color from, Color to) {
			fromColor = from;
			toColor = to;
			fromCurrent = false;
			return this;
		}

		public Tween RangeEnd(Vector3 to) {
			toVector = to;
			fromCurrent = true;
			return this;
		}

		public Tween RangeEnd(Color to) {
			toColor = to;
			fromCurrent = true;
			return this;
		}

		public Tween LerpMode(TweenMode mode) {
			lerpMode = mode;
			return this;
		}

		public Tween WrapMode(TweenWrapMode mode) {
			wrapMode = mode;
			return this;
		}

		public Tween Delayed(float seconds) {
			delay = seconds;
			return this;
		}

		public Tween SetOnFinish(Action<Tween> callback) {
			onFinish = callback;
			return this;
		}

		public void Start() {
			TweenEngine.Instance.Add(this);
		}

		/// <summary>
		/// Moves the tween on by dt seconds; false once it has finished (or its target is gone).
		/// </summary>
		internal bool Advance(float dt) {
			if (!target) return false;
			if (delay > 0f) {
				delay -= dt;
				if (delay > 1e-4f) return true;
				dt = Math.Max(-delay, 0f);
				delay = 0f;
			}
			if (!begun) {
				begun = true;
				if (fromCurrent && IsColor) fromColor = GetColor(target, param);
				else if (fromCurrent) fromVector = GetVector();
			}
			elapsed += dt;
			float span = duration > 0f ? elapsed / duration : 2f;
			if (Math.Abs(span - Math.Round(span)) < 1e-4f) span = (float)Math.Round(span);
			bool done = false;
			float t;
			switch (wrapMode) {
				case TweenWrapMode.Loop:
					t = span - (float)Math.Floor(span);
					break;
				case TweenWrapMode.PingPong:
					t = span % 2f;
					if (t > 1f) t = 2f - t;
					break;
				case TweenWrapMode.PingPongOnce:
					done = span >= 2f;
					t = done ? 0f : span > 1f ? 2f - span : span;
					break;
				default:
					done = span >= 1f;
					t = done ? 1f : span;
					break;
			}
			Apply(Ease(t));
			if (done && onFinish != null) onFinish(this);
			return !done;
		}

		float Ease(float t) {
			switch (lerpMode) {
				case TweenMode.Smooth:
					return t * t * (3f - 2f * t);
				case TweenMode.SlowEnd:
					return 1f - (1f - t) * (1f - t);
				case TweenMode.SlowStart:
					return t * t;
				case TweenMode.Bounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				default:
					return t;
			}
		}

		bool IsColor {
			get { return param != TweenParam.Position && param != TweenParam.Rotation && param != TweenParam.Scale; }
		}

		Vector3 GetVector() {
			switch (param) {
				case TweenParam.Position: return target.localPosition;
				case TweenParam.Rotation: return target.localEulerAngles;
				default: return target.localScale;
			}
		}

		void Apply(float t) {
			if (IsColor) {
				SetColor(target, param, Color.Lerp(fromColor, toColor, t));
				return;
			}
			Vector3 v = Vector3.Lerp(fromVector, toVector, t);
			switch (param) {
				case TweenParam.Position: target.localPosition = v; break;
				case TweenParam.Rotation: target.localEulerAngles = v; break;
				default: target.localScale = v; break;
			}
		}

		/// <summary>
		/// The colour parameter that fits what the transform shows, if it shows a sprite or a label.
		/// </summary>
		internal static TweenParam? ColorParamOf(Transform t) {
			if (t.GetComponent<tk2dBaseSprite>() != null) return TweenParam.tk2dSpriteColor;
			if (t.GetComponent<TMPro.TextMeshPro>() != null) return TweenParam.TextMeshProColor;
			if (t.GetComponent<SpriteRenderer>() != null) return TweenParam.SpriteRendererColor;
			return null;
		}

		internal static Color GetColor(Transform t, TweenParam param) {
			switch (param) {
				case TweenParam.SpriteRendererColor: return t.GetComponent<SpriteRenderer>().color;
				case TweenParam.TextMeshProColor: return t.GetComponent<TMPro.TextMeshPro>().color;
				default: return t.GetComponent<tk2dBaseSprite>().color;
			}
		}

		internal static void SetColor(Transform t, TweenParam param, Color color) {
			switch (param) {
				case TweenParam.SpriteRendererColor: t.GetComponent<SpriteRenderer>().color = color; break;
				case TweenParam.TextMeshProColor: t.GetComponent<TMPro.TextMeshPro>().color = color; break;
				default: t.GetComponent<tk2dBaseSprite>().color = color; break;
			}
		}
	}
}
