/*
 * Builds a node graph on a GameObject and drives it by hand through EngineLoop. Pressing A sends
 * the keyboard node's key-down through a formatted log line to a fade of the sprite's renderer.
 * When the fade finishes, a stop node aimed at the keyboard node runs and a second line is logged.
 * Main steps in tenths of a second, printing the sprite colour, until the graph stops running.
 */
using System;
using flowgraph;
using flowgraph.nodes.common;
using flowgraph.nodes.console;
using flowgraph.nodes.data;
using flowgraph.nodes.input;
using flowgraph.nodes.text;
using flowgraph.nodes.unity.sprites;
using UnityEngine;

/// <summary>
/// Plays the engine's part: one GameObject with a graph of the game's nodes; a key press logs a
/// line and fades a sprite, then the graph stops its keyboard node and ends.
/// </summary>
public static class Program {
	public static void Main() {
		GameObject sprite = new GameObject("Sprite");
		sprite.AddComponent<SpriteRenderer>();
		Flowgraph graph = new GameObject("Example").AddComponent<Flowgraph>();
		Keyboard keyboard = graph.AddNode(new Keyboard { Key = KeyCode.A });
		StringMy keyName = graph.AddNode(new StringMy { value = "A" });
		Format format = graph.AddNode(new Format { format = "Key {0} pressed, fading the sprite" });
		ConsoleLog log = graph.AddNode(new ConsoleLog());
		Prefab target = graph.AddNode(new Prefab { value = sprite });
		Fade fade = graph.AddNode(new Fade { startColor = new Color(1, 1, 1, 1), endColor = new Color(1, 1, 1, 0), Time = 0.5f });
		Stop stop = graph.AddNode(new Stop { nodeToGo = keyboard });
		StringMy doneText = graph.AddNode(new StringMy { value = "Sprite faded, keyboard stopped" });
		ConsoleLog doneLog = graph.AddNode(new ConsoleLog());
		graph.Link(keyboard, "OnKeyDown", format, "Sync");
		// The name feeds the format's "0" input, so the logged line reads "Key A pressed, fading
		// the sprite".
		graph.Link(keyName, "Value", format, "0");
		graph.Link(format, "Sync", log, "Sync");
		graph.Link(format, "Value", log, "text");
		graph.Link(log, "Sync", fade, "Sync");
		graph.Link(target, "Value", fade, "SpriteRenderer");
		graph.Link(fade, "OnFinished", stop, "Sync");
		graph.Link(stop, "Sync", doneLog, "Sync");
		graph.Link(doneText, "Value", doneLog, "text");

		EngineLoop.Step(0.1f);
		EngineLoop.PressKey(KeyCode.A);
		while (true) {
			EngineLoop.Step(0.1f);
			// The check comes after the step, so the step that ends the graph prints no colour
			// line.
			if (!graph.isRunning) break;
			Console.WriteLine("t={0:F1}s sprite colour {1}", Time.time, sprite.GetComponent<SpriteRenderer>().color);
		}
		Console.WriteLine("Graph ended at t={0:F1}s", Time.time);
	}
}
