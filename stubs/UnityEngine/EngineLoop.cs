// The stand-in's own class, not an engine API: it plays the engine's main loop for a host
// program or a test. Step(deltaTime) advances Time, runs Start once then Update on each active
// behaviour, resumes coroutines, fires Invoke timers, carries out pending Destroys and sends OnGUI;
// an exception a behaviour throws is logged and the frame goes on. The host also feeds keys, mouse
// presses on objects, GUI button presses and typing, prefabs and application pause/quit through
// it, and a test can Reset it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class EngineLoop {
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, System.Action>> timers = new List<KeyValuePair<float, System.Action>>();
		static GameObject pressed;

		public static void Step(float deltaTime) {
			Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			if (pressed && pressed.activeInHierarchy) Safely(() => Send(pressed, "OnMouseDrag"));
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours) {
				if (b && b.isActiveAndEnabled && !b.started) {
					b.started = true;
					Safely(() => b.Call("Start"));
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b && b.isActiveAndEnabled) Safely(() => b.Call("Update"));
			}
			Resume(false);
			foreach (KeyValuePair<float, System.Action> timer in timers.ToArray()) {
				if (timer.Key <= Time.time && timers.Remove(timer)) Safely(timer.Value);
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b && b.isActiveAndEnabled) Safely(() => b.Call("OnGUI"));
			}
			Resume(true);
			Input.EndFrame();
		}

		/// <summary>
		/// Logs an exception the action (a behaviour's code) throws, as the engine does, and goes on.
		/// </summary>
		static void Safely(System.Action action) {
			try {
				action();
			} catch (System.Exception e) {
				Debug.LogError(e);
			}
		}

		/// <summary>Destroys every object and clears time, timers, coroutines, prefabs and input.</summary>
		public static void Reset() {
			foreach (GameObject g in GameObject.all.ToArray()) g.DestroyNow();
			Resources.prefabs.Clear();
			routines.Clear();
			timers.Clear();
			pressed = null;
			Input.EndFrame();
			Time.time = 0f;
			Time.frameCount = 0;
		}

		public static void PressKey(KeyCode key) {
			Input.Press(key, true);
		}

		public static void ReleaseKey(KeyCode key) {
			Input.Press(key, false);
		}

		/// <summary>
		/// Stand-in only: the host presses the immediate-mode GUI button with that text: GUI.Button
		/// for it returns true during the next Step.
		/// </summary>
		public static void PressButton(string text) {
			Input.guiButton = text;
		}

		/// <summary>
		/// Stand-in only: the host types a text into the immediate-mode GUI text field: GUI.TextField
		/// returns it during the next Step.
		/// </summary>
		public static void TypeText(string text) {
			Input.guiText = text;
		}

		/// <summary>
		/// Stand-in only: the host puts a GameObject under a resource path, where the engine would
		/// find a prefab: Resources.Load gives it back.
		/// </summary>
		public static void PutPrefab(string path, GameObject prefab) {
			Resources.prefabs[path] = prefab;
		}

		/// <summary>
		/// Stand-in only: the host presses the mouse button with the pointer over target (or over
		/// nothing): the button is down this frame and the target's behaviours get OnMouseDown, then
		/// OnMouseDrag each frame until the button is released.
		/// </summary>
		public static void PressMouse(GameObject target) {
			Input.PressMouse();
			pressed = target;
			if (target && target.activeInHierarchy) Send(target, "OnMouseDown");
		}

		/// <summary>
		/// Stand-in only: the host moves the pointer to a screen position (in pixels).
		/// </summary>
		public static void MoveMouse(Vector3 position) {
			Input.mousePosition = position;
		}

		/// <summary>
		/// Stand-in only: the host releases the mouse button with the pointer over target: the object
		/// pressed gets OnMouseUp, and OnMouseUpAsButton too when the pointer is still over it.
		/// </summary>
		public static void ReleaseMouse(GameObject target) {
			GameObject was = pressed;
			pressed = null;
			Input.ReleaseMouse();
			if (!was || !was.activeInHierarchy) return;
			Send(was, "OnMouseUp");
			if (was == target) Send(was, "OnMouseUpAsButton");
		}

		static void Send(GameObject target, string message) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) b.Call(message);
		}

		/// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in Behaviours()) b.Call("OnApplicationPause", paused);
		}

		/// <summary>Sends OnApplicationQuit to every active behaviour.</summary>
		public static void Quit() {
			foreach (MonoBehaviour b in Behaviours()) b.Call("OnApplicationQuit");
		}

		static MonoBehaviour[] Behaviours() {
			return GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			timers.Add(new KeyValuePair<float, System.Action>(Time.time + delay, obj.DestroyNow));
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) {
			timers.Add(new KeyValuePair<float, System.Action>(Time.time + delay, () => { if (owner) owner.Call(method); }));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			routines.RemoveAll(c => c.owner == owner && c.name == name);
		}

		static void Resume(bool endOfFrame) {
			foreach (Coroutine c in routines.ToArray()) {
				if (!routines.Contains(c)) {
					continue;
				} else if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
					routines.Remove(c);
				} else if (c.endOfFrame == endOfFrame && c.frame < Time.frameCount && c.wakeTime <= Time.time) {
					Safely(() => Advance(c));
				}
			}
		}

		static void Advance(Coroutine c) {
			if (!c.routine.MoveNext()) {
				routines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = Time.frameCount;
			c.wakeTime = wait != null ? Time.time + wait.seconds : 0f;
			c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
			if (c.endOfFrame) c.frame--;
		}
	}
}
