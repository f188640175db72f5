using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using flowgraph;
using Saga.Common;
using UnityEngine;
using Xunit;
using SkillAction = Saga.Database.Entities.Action;

// The engine stand-in keeps its objects and time in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>
	/// A node for tests: records each firing of its Sync input with the value of its Value input.
	/// </summary>
	[FlowgraphInput("Sync", AnchorType.Default), FlowgraphInput("Value", AnchorType.Other)]
	public class Probe : Node {
		public readonly List<object> seen = new List<object>();

		public void Sync() {
			seen.Add(getInputValue("Value"));
		}
	}

	/// <summary>
	/// Base of tests that use the engine: each starts from an empty scene at time zero.
	/// </summary>
	public abstract class EngineTest {
		protected EngineTest() {
			EngineLoop.Reset();
		}
	}

	/// <summary>
	/// Base of tests of the game's scenes: a fresh game server, a new empty persistent data folder
	/// and the seeded player p-1001 as the local player.
	/// </summary>
	public abstract class PlayerTest : EngineTest, IDisposable {
		readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected PlayerTest() {
			GameServer.Server.Reset();
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
			PlayerInfo.sharedInstance.playerId = "p-1001";
		}

		public virtual void Dispose() {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
	}

	public static class TestGraph {
		/// <summary>
		/// A new GameObject with a Flowgraph behaviour.
		/// </summary>
		public static Flowgraph New(string name = "Graph") {
			return new GameObject(name).AddComponent<Flowgraph>();
		}

		/// <summary>
		/// Links an output to a new probe's Sync, and optionally a value output to its Value.
		/// </summary>
		public static Probe Watch(this Flowgraph graph, Node node, string output, Node valueNode = null, string valueOutput = null) {
			Probe probe = graph.AddNode(new Probe());
			graph.Link(node, output, probe, "Sync");
			if (valueNode != null) graph.Link(valueNode, valueOutput, probe, "Value");
			return probe;
		}

		/// <summary>
		/// A component on a new object under parent (none: a root object), set up before it wakes.
		/// </summary>
		public static T Part<T>(Transform parent, Action<T> setUp = null) where T : Component {
			GameObject g = new GameObject(typeof(T).Name);
			g.SetActive(false);
			g.transform.parent = parent;
			T part = g.AddComponent<T>();
			if (setUp != null) setUp(part);
			g.SetActive(true);
			return part;
		}

		/// <summary>
		/// Steps the engine the given number of frames of a tenth of a second.
		/// </summary>
		public static void Steps(int frames) {
			for (int i = 0; i < frames; i++) EngineLoop.Step(0.1f);
		}

		/// <summary>
		/// Steps the engine through the given seconds, a tenth of a second a frame.
		/// </summary>
		public static void Run(float seconds) {
			Steps((int)Math.Round(seconds * 10f));
		}

		/// <summary>
		/// Whether a popup is open (shown at its full size).
		/// </summary>
		public static bool Shown(Component popup) {
			return popup.transform.localScale.x == 1f;
		}

		/// <summary>
		/// The battle's slot of the unit with that name.
		/// </summary>
		public static BattleSlotBase Slot(string name) {
			return BattleController.Instance.AllSlots.Find(s => s.Title == name);
		}

		/// <summary>
		/// A unit at full health (100) in a slot with the skills, its id and hit sound after its name.
		/// </summary>
		public static T Unit<T>(string name, Slots slot, params SkillInfo[] skills) where T : UnitInfo, new() {
			return new T { Name = name, UnitID = name.ToLower(), Slot = slot, HP = 100, Skills = skills.ToList(), SoundHit = name + "-hit" };
		}

		/// <summary>
		/// An action of that type on health, of the Strike school, on one unit or an area.
		/// </summary>
		public static SkillAction Act(SkillTypes type, float value, bool area = false) {
			return new SkillAction { Type = type, Stats = SkillStats.Hp, Value = value, School = SkillStats.Strike, Area = area };
		}

		/// <summary>
		/// A mouse press and release on the component's object.
		/// </summary>
		public static void Click(Component button) {
			EngineLoop.PressMouse(button.gameObject);
			EngineLoop.ReleaseMouse(button.gameObject);
		}

		/// <summary>
		/// Runs the action with a new, empty persistent data folder, given to it.
		/// </summary>
		public static void InNewDataFolder(Action<string> action) {
			string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
			try {
				action(folder);
			} finally {
				Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// What the action wrote to standard output (the engine's log), line by line.
		/// </summary>
		public static string[] Output(Action action) {
			TextWriter original = Console.Out;
			StringWriter writer = new StringWriter();
			Console.SetOut(writer);
			try {
				action();
			} finally {
				Console.SetOut(original);
			}
			return writer.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
