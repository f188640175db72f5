using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AE {
	/// <summary>
	/// The game's helpers: logging, the scene loader (which remembers the scenes left, for going
	/// back), number labels and fades.
	/// </summary>
	public static class Utils {
		static readonly List<string> levelsLeft = new List<string>();

		public static void print(string message) {
			Debug.Log(message);
		}

		public static void printFormat(string format, params object[] args) {
			Debug.Log(string.Format(format, args));
		}

		/// <summary>The time now in milliseconds.</summary>
		public static long Miliseconds {
			get { return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond; }
		}

		/// <summary>
		/// Leaves the current chamber and loads the scene, remembering the one left.
		/// </summary>
		public static void LoadLevelAsync(string sceneName) {
			if (!string.IsNullOrEmpty(Application.loadedLevelName)) levelsLeft.Add(Application.loadedLevelName);
			Load(sceneName);
		}

		/// <summary>
		/// Goes back to the scene left last, if any.
		/// </summary>
		public static void LoadLastLevel() {
			if (levelsLeft.Count == 0) return;
			string last = levelsLeft[levelsLeft.Count - 1];
			levelsLeft.RemoveAt(levelsLeft.Count - 1);
			Load(last);
		}

		static void Load(string sceneName) {
			Chamber.GoingToChamberID = sceneName;
			Chamber chamber = IScene.CurrentScene as Chamber;
			if (chamber) chamber.Leave();
			SceneManager.sharedManager.changeSceneAsync(sceneName);
		}

		/// <summary>
		/// Counts the label's number from one value to the other over half a second.
		/// </summary>
		public static void AnimateLabelNumberText(TMPro.TextMeshPro label, int from, int to) {
			float elapsed = 0f;
			label.text = from.ToString();
			TweenEngine.Instance.InvokeDelayed(() => {
				elapsed += Time.deltaTime;
				float k = Mathf.Clamp01(elapsed / 0.5f);
				label.text = Mathf.RoundToInt(from + (to - from) * k).ToString();
				return k < 1f;
			}, 0f, 0f);
		}

		/// <summary>The number shortened past a thousand: 950, 1.2K, 3.4M.</summary>
		public static string ShortNumber(int number) {
			if (Math.Abs(number) < 1000) return number.ToString();
			if (Math.Abs(number) < 1000000) return (number / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
			return (number / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}

		/// <summary>
		/// Fades the sprite or label of the transform in or out over time seconds after delay
		/// (at once when both are 0).
		/// </summary>
		public static void Fade(Transform t, bool visible, float time, float delay) {
			TweenParam? param = Tween.ColorParamOf(t);
			if (param == null) return;
			Color to = Tween.GetColor(t, param.Value);
			to.a = visible ? 1f : 0f;
			if (time <= 0f && delay <= 0f) Tween.SetColor(t, param.Value, to);
			else Tween.Create(t, param.Value, time).Delayed(delay).RangeEnd(to).Start();
		}

		/// <summary>
		/// Fades the transform and everything below it.
		/// </summary>
		public static void FadeRecursive(Transform root, bool visible, float time, float delay) {
			Fade(root, visible, time, delay);
			for (int i = 0; i < root.childCount; i++) FadeRecursive(root.GetChild(i), visible, time, delay);
		}

		/// <summary>
		/// Shakes the transform count times over duration seconds, by amplitude on alternate sides,
		/// dying down, then puts it back.
		/// </summary>
		public static void ShakeTransform(Transform t, Vector3 amplitude, float duration, int count) {
			Vector3 origin = t.localPosition;
			int shake = 0;
			TweenEngine.Instance.InvokeDelayed(() => {
				if (!t) return false;
				shake++;
				if (shake >= count) {
					t.localPosition = origin;
					return false;
				}
				t.localPosition = origin + amplitude * ((shake % 2 == 1 ? 1f : -1f) * (1f - shake / (float)count));
				return true;
			}, duration / count);
		}

		/// <summary>The text with {0}, {1}... replaced by the values.</summary>
		public static string ReplaceStrings(string text, params object[] values) {
			for (int i = 0; i < values.Length; i++) text = text.Replace("{" + i + "}", Convert.ToString(values[i], CultureInfo.InvariantCulture));
			return text;
		}

		/// <summary>The colour as "#RRGGBBAA", as rich text takes it.</summary>
		public static string ColorToHex(Color c) {
			return "#" + Byte(c.r) + Byte(c.g) + Byte(c.b) + Byte(c.a);
		}

		static string Byte(float channel) {
			return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("X2");
		}

		/// <summary>The text of an item's (or skill's) text id in the player's language.</summary>
		public static string GetItemTitle(string id) {
			return LocalLang.findTextWithStringId(id);
		}

		/// <summary>
		/// Visits the children of root, and theirs, down to depth levels below it.
		/// </summary>
		public static void IterateChildren(Transform root, Action<Transform> visit, int depth) {
			for (int i = 0; depth > 0 && i < root.childCount; i++) {
				visit(root.GetChild(i));
				IterateChildren(root.GetChild(i), visit, depth - 1);
			}
		}

		/// <summary>
		/// The box around every renderer of the transform and below it (an empty box at its
		/// position when there is none).
		/// </summary>
		public static Bounds GetGameObjectBounds(Transform root) {
			Bounds bounds = new Bounds(root.position, Vector3.zero);
			bool any = false;
			Action<Transform> add = t => {
				Renderer r = t.GetComponent<Renderer>();
				if (r == null) return;
				if (any) bounds.Encapsulate(r.bounds);
				else bounds = r.bounds;
				any = true;
			};
			add(root);
			IterateChildren(root, add, int.MaxValue);
			return bounds;
		}
	}
}
