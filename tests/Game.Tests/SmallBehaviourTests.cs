/*
 * Checks dialog scripts and small scene behaviours by building each component with TestGraph.Part
 * and stepping EngineLoop with fixed frame times. Part creates the object inactive, runs the setup
 * and then activates it, so fields such as dialogXml or maxDPI are in place before the component
 * starts. The tests cover dialog timing and triggers, message options, resolution halving, curve
 * following, click-to-hide, segment crossing, mouse dragging, a TextMeshPro input label and
 * several test scenes. Screen settings are static, so the resolution test restores them.
 */
using System;
using System.Linq;
using Saga;
using Saga.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>
	/// Dialog actions, small behaviours and test scenes, as GameObjects stepped by the engine loop.
	/// </summary>
	public class SmallBehaviourTests : EngineTest {
		static DialogController Dialogs(string xml) {
			// The XML is set before the controller starts, so the dialogs can be found by id at
			// once.
			return TestGraph.Part<DialogController>(null, c => c.dialogXml = xml);
		}

		[Fact]
		public void DialogWaitsThenTriggersDialogsAndGroups() {
			DialogController c = Dialogs(@"<group id='main'>
				<dialog id='intro'><delay time='1'/><trigger groupId='side'/><trigger dialogId='outro' evaluate='true'/><trigger dialogId='intro' enable='false'/></dialog>
				<group id='side' enabled='false'><dialog id='hint'/></group>
				<dialog id='outro' enabled='false'><message text='Go' wait='true' time='0.5'/><trigger groupId='side' enable='false'/></dialog>
			</group>");
			Dialog intro = c.findDialogById("intro"), outro = c.findDialogById("outro");
			Group side = (Group)c.mainGroup.findItem("side");
			// "hint" cannot run yet because its group "side" starts disabled.
			Assert.False(c.evaluate(c.findDialogById("hint")));
			Assert.True(c.evaluate(intro));
			EngineLoop.Step(0.5f);
			// At 0.5 s the one-second delay is still running.
			Assert.IsType<DialogActionDelay>(intro.current);
			EngineLoop.Step(0.5f);
			// At 1 s the delay ends and the triggers run in order: "side" is enabled, "outro"
			// starts and "intro" disables itself.
			Assert.Null(intro.current);
			Assert.False(intro.enabled);
			Assert.True(side.enabled);
			Assert.Equal("Go", ((IDialogActionMessage)outro.current).message);
			EngineLoop.Step(0.5f);
			// The waiting "Go" message takes its 0.5 s, then the last trigger disables "side"
			// again.
			Assert.Null(outro.current);
			Assert.False(side.isEnabled);
			// The now-disabled "intro" can no longer be evaluated.
			Assert.False(c.evaluate(intro));
		}

		[Fact]
		public void MessagesReadTheirSpeakerAndWaitOnlyWhenAsked() {
			DialogController c = Dialogs(@"<group><dialog id='d'>
				<message text='never' probability='0'/>
				<message textId='tut_hello' relation='hostile' characterId='orc' time='3'/>
				<message text='Hi' slot='mon_1_up' wait='true' time='1'/>
			</dialog></group>");
			Dialog d = c.findDialogById("d");
			// Index 1 is the textId message; index 0 has probability 0 and never shows.
			IDialogActionMessage first = (IDialogActionMessage)d.actions[1];
			// With textId set, message holds the id and not a text. wait is false because the
			// attribute was not given, even though time is 3.
			Assert.Equal(new object[] { "tut_hello", Relation.HOSTILE, "orc", 3f, false }, new object[] { first.message, first.relation, first.characterId, first.totalTime, first.wait });
			c.evaluate(d);
			// Evaluation passes both earlier messages without stopping and lands on "Hi", the only
			// message that waits.
			IDialogActionMessage second = (IDialogActionMessage)d.current;
			Assert.Equal(Slots.MON_1_UP, second.slot);
			EngineLoop.Step(0.5f);
			Assert.Same(second, d.current);
			// "Hi" waits its full 1 s before the dialog finishes.
			EngineLoop.Step(0.5f);
			Assert.Null(d.current);
		}

		[Fact]
		public void CheckResolutionHalvesOnHighDpiAndReportsOnce() {
			TestGraph.InNewDataFolder(folder => {
				Screen.dpi = 400;
				try {
					string[] log = TestGraph.Output(() => {
						TestGraph.Part<CheckResolution>(null, r => r.maxDPI = 300);
						EngineLoop.Step(0.1f);
						TestGraph.Part<CheckResolution>(null, r => r.maxDPI = 300);
						EngineLoop.Step(0.1f);
					});
					// A DPI of 400 is above maxDPI 300, so 1280x720 is halved to 640x360.
					Assert.Equal(new[] { 640, 360 }, new[] { Screen.width, Screen.height });
					// Two CheckResolution components run, but only one analytics line is logged.
					Assert.Equal(new[] { "Analytics event stats_rt_preset/half//0" }, log);
				} finally {
					// Screen is static, so DPI and resolution are put back even if an assertion
					// fails.
					Screen.dpi = 0;
					Screen.SetResolution(1280, 720, false);
				}
			});
		}

		[Fact]
		public void CurveConstrainFollowsTheCurveOnce() {
			Curve curve = TestGraph.Part<Curve>(null, k => {
				k.transform.localPosition = new Vector3(10, 0, 0);
				// Points from 0 to 3 along x, offset by the curve object at x = 10.
				k.points = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) };
			});
			CurveConstrain follower = TestGraph.Part<CurveConstrain>(null, f => f.curve = curve);
			EngineLoop.Step(0.5f);
			// Halfway through the path after 0.5 s: 10 + 1.5 = 11.5, facing along +x (yaw 90).
			Assert.Equal("(11.5, 0.0, 0.0)", follower.transform.position.ToString());
			Assert.Equal(90f, follower.transform.localEulerAngles.y, 3);
			EngineLoop.Step(0.5f);
			Assert.Equal("(13.0, 0.0, 0.0)", follower.transform.position.ToString());
			// At the end (13.0) the follower turns itself off, so it follows the curve only once.
			Assert.False(follower.enabled);

			CurveConstrain scrubbed = TestGraph.Part<CurveConstrain>(null, f => { f.curve = curve; f.time = 2f; });
			EngineLoop.Step(0.5f);
			scrubbed.animate = false;
			// With animation off, position is the fraction of the path: 0.5 of 0..3 gives 11.5
			// again.
			scrubbed.position = 0.5f;
			EngineLoop.Step(0.1f);
			EngineLoop.Step(0.1f);
			Assert.Equal("(11.5, 0.0, 0.0)", scrubbed.transform.position.ToString());
			Assert.Equal(90f, scrubbed.transform.localEulerAngles.y, 3);
		}

		[Fact]
		public void DeactivateOnTouchHidesOnClick() {
			DeactivateOnTouch overlay = TestGraph.Part<DeactivateOnTouch>(null);
			// A frame without a press leaves the overlay shown.
			EngineLoop.Step(0.1f);
			Assert.True(overlay.gameObject.activeSelf);
			// The press is on no object, so a click anywhere hides the overlay.
			EngineLoop.PressMouse(null);
			EngineLoop.Step(0.1f);
			Assert.False(overlay.gameObject.activeSelf);
		}

		[Fact]
		public void SegmentsIntersectionMarksTheCrossingOrParksX() {
			Func<float, float, Transform> at = (x, y) => { Transform t = new GameObject().transform; t.position = new Vector3(x, y, 0); return t; };
			TestSegmentsIntersection test = TestGraph.Part<TestSegmentsIntersection>(null, s => {
				s.A = at(0, 0); s.B = at(4, 4); s.C = at(0, 4); s.D = at(4, 0); s.X = at(0, 0);
			});
			EngineLoop.Step(0.1f);
			// AB, from (0,0) to (4,4), and CD, from (0,4) to (4,0), cross at (2,2).
			Assert.Equal("(2.0, 2.0, 0.0)", test.X.position.ToString());
			// CD now runs from (0,4) to (1,3), which misses AB, so X is moved to (50,50).
			test.D.position = new Vector3(1, 3, 0);
			EngineLoop.Step(0.1f);
			Assert.Equal("(50.0, 50.0, 0.0)", test.X.position.ToString());
		}

		[Fact]
		public void MonoInputDragsTheObjectWithTheMouse() {
			MonoInput input = TestGraph.Part<MonoInput>(null);
			string[] log = TestGraph.Output(() => {
				EngineLoop.MoveMouse(new Vector3(500, 300, 0));
				EngineLoop.PressMouse(input.gameObject);
				EngineLoop.Step(0.1f);
				// The mouse at (500,300) places the object at (10,6), 50 screen pixels per world
				// unit in these checks.
				Assert.Equal("(10.0, 6.0, 0.0)", input.transform.position.ToString());
				EngineLoop.MoveMouse(new Vector3(100, 50, 0));
				EngineLoop.Step(0.1f);
				EngineLoop.ReleaseMouse(input.gameObject);
				// The move after the release does not drag the object, so it stays at (2,1) from
				// the (100,50) frame.
				EngineLoop.MoveMouse(Vector3.zero);
				EngineLoop.Step(0.1f);
			});
			Assert.Equal("(2.0, 1.0, 0.0)", input.transform.position.ToString());
			Assert.Equal(new[] { "OnMouseDown: MonoInput", "OnMouseUp: MonoInput", "OnMouseUp AS BUTTON: MonoInput" }, log);
		}

		[Fact]
		public void J42_TextMeshProGUIInputLabelShowsTheTextTypedIntoItsField() {
			TMPro.TextMeshPro label = TestGraph.Part<TMPro.TextMeshPro>(null, l => l.text = "font");
			TestGraph.Part<TextMeshProGUIInput>(null, i => i.lb = label);
			EngineLoop.Step(0.1f);
			// With nothing typed, the label keeps its text.
			Assert.Equal("font", label.text);

			EngineLoop.TypeText("glyphs");
			TestGraph.Steps(2);
			// Typed text reaches the label within two frames.
			Assert.Equal("glyphs", label.text);
		}

		[Fact]
		public void TestScenesBuildTheSkyGridTintChildrenAndCycleTexts() {
			Texture2D map = new Texture2D(2, 1);
			map.SetPixel(0, 0, new Color(0.25f, 0, 0));
			map.SetPixel(1, 0, new Color(1, 0, 0));
			// The sample sprite's renderer bounds (2 by 2) are what MatrixSkyTest sizes each cell
			// from.
			tk2dSprite sample = TestGraph.Part<tk2dSprite>(null, s => s.gameObject.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(2, 2, 0)));
			MatrixSkyTest sky = TestGraph.Part<MatrixSkyTest>(null, m => { m.texMaps = new[] { map }; m.sample = sample; m.ank = new GameObject().transform; });

			TestCommonColor common = TestGraph.Part<TestCommonColor>(null);
			SpriteRenderer child = TestGraph.Part<SpriteRenderer>(common.transform);
			TMPro.TextMeshPro grandchild = TestGraph.Part<TMPro.TextMeshPro>(child.transform);
			tk2dSprite tooDeep = TestGraph.Part<tk2dSprite>(grandchild.transform);
			common.alpha = 0.5f;

			TMPro.TextMeshPro[] labels = { TestGraph.Part<TMPro.TextMeshPro>(null), TestGraph.Part<TMPro.TextMeshPro>(null) };
			TestGraph.Part<TestCycleText>(null, t => t.text = TestGraph.Part<AECycleTextMesh>(null, c => c.labels = labels));
			// 60 frames of 0.02 s, 1.2 s in all, give the sky, tint and text cycle time to run.
			for (int i = 0; i < 60; i++) EngineLoop.Step(0.02f);

			tk2dSprite[] cells = { sky.transform.GetChild(0).GetComponent<tk2dSprite>(), sky.transform.GetChild(1).GetComponent<tk2dSprite>() };
			// The sample sprite itself becomes the first cell.
			Assert.Same(sample, cells[0]);
			Assert.Equal(new[] { -0.25f, 0.25f }, cells.Select(t => t.transform.localPosition.x));
			Assert.Equal(new Vector3(0.25f, 0.5f, 0f), sample.scale);
			Assert.Equal(0.75f, cells[0].color.a);
			// The 0.25-red pixel gives a cell with alpha 0.75; the full-red pixel's cell is
			// switched off.
			Assert.False(cells[1].gameObject.activeSelf);
			// The alpha of 0.5 reaches the child and the grandchild but not the sprite a level
			// further down.
			Assert.Equal(new[] { 0.5f, 0.5f, 1f }, new[] { child.color.a, grandchild.color.a, tooDeep.color.a });
			Assert.Equal(new[] { "+30XP", "+60XP" }, labels.Select(l => l.text));
		}
	}
}
