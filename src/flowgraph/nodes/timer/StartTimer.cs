/*
 * Keeps a static registry of named wall-clock timers that the timer nodes share by tag. Sync
 * creates or restarts the timer for timerTag. PauseTimer, UnpauseTimer and StopTimer act on that
 * timer through the static helpers. pauseAllTimers and unpauseAllTimers pause and resume the
 * running timers as a group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace flowgraph.nodes.timer
{
	[System.Serializable]
	[FlowgraphInput("Sync", AnchorType.Default)]
    [FlowgraphOutput("Sync", AnchorType.Default)]
	public class StartTimer : Node
	{
		public string timerTag;

		public StartTimer() : base() {}

		/// <summary>
		/// These are static, so every node shares them, and each tag names at most one timer.
		/// </summary>
		public static Dictionary<string, Timer> _Timers = new Dictionary<string, Timer>();
		public static List<string> _RunningTimers = new List<string>();

		public static Timer CreateTimer(string aname) {
			Timer newTimer = new Timer();
			newTimer.startTime = DateTime.Now;
			newTimer.durationPaused = TimeSpan.Zero;
			// An existing timer under the same name is replaced, which restarts it from now.
			_Timers[aname] = newTimer;
			return newTimer;
		}

		public static Timer getTimer(string aname) {
			if (_Timers.ContainsKey(aname)) {
				return _Timers[aname];
			}
			return null;
		}

		public static void pauseTimer(string aname, bool pause) {
			Timer timer = getTimer(aname);
			if(timer != null) {
				if(pause) {
					if(!timer.isPaused) {
						timer.startTimePause = DateTime.Now;
						timer.isPaused = true;
					}
				} else {
					if(timer.isPaused) {
						timer.durationPaused += DateTime.Now - timer.startTimePause;
						timer.isPaused = false;
					}
				}
			}
		}

		public static bool getTimerDuration(string aname, out TimeSpan duration) {
			Timer timer = getTimer(aname);
			if(timer != null) {
				TimeSpan pausedDuration = TimeSpan.Zero;
				if(timer.isPaused) {
					pausedDuration = DateTime.Now - timer.startTimePause;
				}
				pausedDuration += timer.durationPaused;
				// E.g. a timer started at 0 s, paused from 20 s to 30 s and queried at 50 s gives
				// 50 - 10 = 40 s; an open pause is counted too, so a paused timer's duration stays
				// frozen.
				duration = DateTime.Now - timer.startTime - pausedDuration;
				return true;
			}
			duration = TimeSpan.Zero;
			return false;
		}

		public static void removeTimer(string aname) {
			if (_Timers.ContainsKey(aname)) {
				_Timers.Remove(aname);
			}
		}

		public static void pauseAllTimers() {
			// Each call replaces the list with only the timers this call paused, so
			// unpauseAllTimers leaves timers that were already paused still paused.
			_RunningTimers = new List<string>();
			foreach(KeyValuePair<string, Timer> kvp in _Timers) {
				if(!kvp.Value.isPaused) {
					pauseTimer(kvp.Key, true);
					_RunningTimers.Add(kvp.Key);
				}
			}
		}

		public static void unpauseAllTimers() {
			foreach(string key in _RunningTimers) {
				pauseTimer(key, false);
			}
			_RunningTimers.Clear();
		}

		public void Sync() {
			CreateTimer(timerTag);
			SyncVia("Sync");
		}

		public override string Title {
			get {
				return  string.Format("Start Timer [{0}]", timerTag);
			}
		}

		public class Timer {
			public DateTime startTime;
			public TimeSpan durationPaused;
			public DateTime startTimePause;
			public bool isPaused;
		}
	}
}
