/*
 * Unit tests for the EduUtils pieces: Randomizer, ObjectSequence, MainGameScript, grids, array
 * shuffles, mouse, keyboard and particle events, sounds, the life HUD and the fade screen. Each
 * test builds a minimal scene with Host.Load and the Parts helpers, advances time with Host.Step
 * or input calls, and then checks the recorded events or the state. Results that depend on elapsed
 * time are checked on both sides of the expected moment.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using UnityEngine;
using Xunit;

/// <summary>Small scene pieces for the EduUtils tests.</summary>
static class Parts
{
	/// <summary>
	/// The camera is tagged MainCamera, the tag by which Unity's Camera.main finds a camera.
	/// </summary>
	public static void Camera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

	public static GameObject WithChildren(string name, int count)
	{
		var parent = new GameObject(name);
		// Children are named name_0, name_1, and so on. SetParent with worldPositionStays false
		// keeps their default local placement under the parent.
		for (int i = 0; i < count; i++) new GameObject(name + "_" + i).transform.SetParent(parent.transform, false);
		return parent;
	}

	/// <summary>
	/// One channel at 1000 samples per second, so the length in seconds times 1000 gives the sample
	/// count: 0.5 s gives 500 samples.
	/// </summary>
	public static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
}

public class RandomizerTests
{
	[Fact]
	public void DefaultRuleDrawsEveryNumberOnceBeforeAutoReset()
	{
		var r = new Randomizer(3, 7);
		var drawn = Enumerable.Range(0, 5).Select(_ => r.getRandom()).ToList();
		// The range 3 to 7 is inclusive: five draws give each of 3, 4, 5, 6 and 7 once.
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, drawn.OrderBy(n => n));
		Assert.False(r.randomRule.hasNumbersLeft());
		// The sixth draw still gives a number in range, so the rule has reset itself.
		Assert.InRange(r.getRandom(), 3, 7);
	}

	[Fact]
	public void ExhaustedWithoutAutoResetGivesMinusOne()
	{
		var r = new Randomizer(new[] { "a", "b", "c" }, false);
		Assert.Equal(3, new[] { r.getRandom(false), r.getRandom(false), r.getRandom(false) }.Distinct().Count());
		// Three strings give three indices. Once all three are drawn, the fourth draw gives -1
		// instead of a repeat.
		Assert.Equal(-1, r.getRandom(false));
	}

	[Fact]
	public void IgnoringTheRuleRepeatsBlockedNumbers()
	{
		var r = new Randomizer(0, 0, false);
		// With the single number 0, the second draw finds nothing left and gives -1. Passing true
		// to getRandom gives 0 again despite the rule.
		Assert.Equal(new[] { 0, -1, 0 }, new[] { r.getRandom(), r.getRandom(), r.getRandom(true) });
	}

	[Fact]
	public void BlocksAreKeptOutAndTheLastIsReported()
	{
		var r = new Randomizer(0, 1, false);
		r.randomRule.addBlock(1);
		Assert.Equal(1, r.randomRule.getLastBlock());
		// With 1 blocked only 0 can come, and drawing it makes 0 the last block reported.
		Assert.Equal(0, r.getRandom());
		Assert.Equal(0, r.randomRule.getLastBlock());
		Assert.Equal(-1, r.getRandom());
		r.randomRule.Reset();
		// Reset makes numbers available again after both were used up.
		Assert.True(r.randomRule.hasNumbersLeft());
	}

	[Fact]
	public void SemiRandomNeverRepeatsTheLastNumber()
	{
		// The three-element array gives indices 0 to 2. With 200 draws all three must appear, and
		// no draw may equal the one before it.
		var r = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(new int[3], false);
		int last = r.getRandom();
		var seen = new HashSet<int> { last };
		for (int i = 0; i < 200; i++)
		{
			int next = r.getRandom();
			Assert.InRange(next, 0, 2);
			Assert.NotEqual(last, next);
			seen.Add(last = next);
		}
		Assert.Equal(3, seen.Count);
	}
}

public class ObjectSequenceTests
{
	[Fact]
	public void ShowsExactlyOneChildAndNoneForAnIndexOutside()
	{
		ObjectSequence seq = null;
		Host.Load(() => seq = Parts.WithChildren("seq", 3).AddComponent<ObjectSequence>());
		GameObject[] shown() => seq.children.Where(c => c.activeSelf).ToArray();
		// Only the first child is active after loading.
		Assert.Equal(new[] { seq.children[0] }, shown());

		seq.setCurrentChildIndex(2);
		Assert.Equal(new[] { seq.children[2] }, shown());
		Assert.Same(seq.children[2], seq.CurrentChild);

		seq.setCurrentChildIndex(3);
		Assert.Empty(shown());
		// Index 3 is past the three children, so every child is hidden and CurrentChild is null.
		Assert.Null(seq.CurrentChild);
	}

	[Fact]
	public void AChildNotListedStaysShown()
	{
		ObjectSequence seq = null;
		Host.Load(() =>
		{
			var parent = Parts.WithChildren("seq", 3);
			seq = parent.AddComponent<ObjectSequence>();
			// The sequence is given only the first two children, so the third is outside its
			// control.
			Scenes.Set(seq, "objects", new[] { parent.transform.GetChild(0).gameObject, parent.transform.GetChild(1).gameObject });
		});
		GameObject frame = seq.transform.GetChild(2).gameObject;
		seq.setCurrentChildIndex(1);
		Assert.Equal(2, seq.children.Length);
		Assert.Same(seq.transform.GetChild(1).gameObject, seq.CurrentChild);
		Assert.False(seq.transform.GetChild(0).gameObject.activeSelf);
		// Selecting index 1 hides child 0 but leaves the unlisted third child active.
		Assert.True(frame.activeSelf);
	}
}

public class MainGameScriptTests
{
	[Fact]
	public void ALostGameStaysLostWhenItLaterCallsDieWithAWin()
	{
		EduUtils.Interface.MainGameScript game = null;
		Host.Load(() => game = new GameObject("game").AddComponent<EduUtils.Interface.MainGameScript>());
		game.die(0);
		game.die(true);
		Assert.True(game.isOver);
		// die(0) ends the game as lost, and the later die(true) must not turn it into a win.
		Assert.False(game.won);
	}
}

public class StringRow : MultiDimensionalArray<string> { public StringRow(int size) : base(size) { } }

public class StringGrid : GridRepGenereic<string, StringRow> { }

public class GridTests
{
	static StringGrid Grid3x3()
	{
		StringGrid grid = null;
		Host.Load(() => grid = new GameObject("grid").AddComponent<StringGrid>());
		// Cell x, y holds "c" followed by x and y, so grid[1][2] is "c12".
		grid.grid = Enumerable.Range(0, 3).Select(x => new StringRow(3) { array = new[] { "c" + x + 0, "c" + x + 1, "c" + x + 2 } }).ToArray();
		return grid;
	}

	/// <summary>
	/// Points become "xy" strings and are sorted, so the neighbour order returned does not matter.
	/// </summary>
	static string[] Names(GridPoint[] points) => points.Select(p => p.x + "" + p.y).OrderBy(s => s).ToArray();

	[Fact]
	public void NeighboursStayInsideTheGrid()
	{
		var grid = Grid3x3();
		// A corner has 2 orthogonal neighbours, or 3 with diagonals. The centre has 4, or 8 with
		// diagonals.
		Assert.Equal(new[] { "01", "10" }, Names(grid.getNeighbors(new GridPoint(0, 0), false)));
		Assert.Equal(new[] { "01", "10", "11" }, Names(grid.getNeighbors(new GridPoint(0, 0), true)));
		Assert.Equal(new[] { "01", "10", "12", "21" }, Names(grid.getNeighbors(new GridPoint(1, 1), false)));
		Assert.Equal(8, grid.getNeighbors(new GridPoint(1, 1), true).Length);
	}

	[Fact]
	public void FindsACellsPositionAndEnumeratesEveryCell()
	{
		var grid = Grid3x3();
		Assert.Equal(new GridPoint(2, 1), grid.getPositionOfDirectChild("c21"));
		// A value not in the grid gives null rather than a point.
		Assert.Null(grid.getPositionOfDirectChild("none"));
		Assert.Equal(9, grid.Count());
		Assert.Equal("c12", grid[1][2]);
	}
}

public class ArrayUtilsTests
{
	[Fact]
	public void ShufflesKeepEveryElement()
	{
		int[] array = Enumerable.Range(0, 20).ToArray();
		List<int> list = Enumerable.Range(0, 20).ToList();
		ArrayUtils.randomize(ref array);
		ArrayUtils.randomizeList(ref list);
		// Sorting back must give 0 to 19, so neither shuffle lost or duplicated an element.
		Assert.Equal(Enumerable.Range(0, 20), array.OrderBy(n => n));
		Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(n => n));
	}
}

public class MouseEventTests
{
	readonly List<MouseEventType> events = new List<MouseEventType>();
	GameObject button;

	void Scene()
	{
		Host.Load(() =>
		{
			Parts.Camera();
			button = new GameObject("button");
			// The button sits at (2, 1) with a default BoxCollider2D of size 1, so the pointer at
			// its position is inside it.
			button.transform.position = new Vector3(2, 1);
			button.AddComponent<BoxCollider2D>();
			// An event for any other target is recorded as -1, so it fails the comparison.
			button.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => events.Add(target == button ? type : (MouseEventType)(-1));
		});
	}

	[Fact]
	public void AClickGivesDownUpAndClickInOrder()
	{
		Scene();
		Host.Click(button);
		Assert.Equal(new[] { MouseEventType.DOWN, MouseEventType.UP, MouseEventType.CLICK }, events);
	}

	[Fact]
	public void AReleaseElsewhereIsNoClick()
	{
		Scene();
		Host.MouseAt(button.transform.position);
		Host.Mouse(0, true);
		Host.Step(0.06f);
		Host.MouseAt(new Vector3(-5, -3));
		Host.Mouse(0, false);
		Host.Step(0.04f);
		// Moving off the button before release gives no UP and no CLICK, only the DOWN and the
		// PRESSED events of the frames held.
		Assert.Equal(new[] { MouseEventType.DOWN, MouseEventType.PRESSED, MouseEventType.PRESSED }, events);
	}

	[Fact]
	public void ADisabledColliderOrInactiveObjectGetsNothing()
	{
		Scene();
		button.GetComponent<Collider2D>().enabled = false;
		Host.Click(button);
		button.GetComponent<Collider2D>().enabled = true;
		button.SetActive(false);
		Host.Click(button);
		// A disabled collider and an inactive object each keep the button from receiving any
		// event.
		Assert.Empty(events);
	}

	[Fact]
	public void OverIsSentOnlyWhileCapturing()
	{
		Scene();
		Host.MouseAt(button.transform.position);
		Host.Step(0.1f);
		// Hovering with capture off gives no events.
		Assert.Empty(events);

		MouseEventProccessor.Instance.captureMouseMouveEvents = true;
		Host.Step(0.1f);
		Host.MouseAt(new Vector3(-5, -3));
		Host.Step(0.04f);
		// With capture on, entering gives ENTER, each hovered frame gives OVER (five here), and
		// leaving gives EXIT.
		Assert.Equal(new[] { MouseEventType.ENTER }.Concat(Enumerable.Repeat(MouseEventType.OVER, 5)).Append(MouseEventType.EXIT), events);
	}
}

public class KeyboardEventTests
{
	[Fact]
	public void AMappedKeyIsReportedUnderItsTarget()
	{
		Host.Load(() => { });
		var events = new List<(KeyboardEventType type, KeyCode key)>();
		var keyboard = KeyboardEventSystem.getInstance();
		keyboard.addKey(KeyCode.A);
		keyboard.addMap(KeyCode.LeftArrow, KeyCode.A);
		keyboard.KeyBoardEvent += (type, key) => events.Add((type, key));
		Host.Press(KeyCode.LeftArrow, 0.06f);
		var pressed = (KeyboardEventType.PRESSED, KeyCode.A);
		// LeftArrow is mapped to A, so its DOWN, three PRESSED and UP events are all reported as
		// A.
		Assert.Equal(new[] { (KeyboardEventType.DOWN, KeyCode.A), pressed, pressed, pressed, (KeyboardEventType.UP, KeyCode.A) }, events);
	}
}

public class ParticleEventTests
{
	static T Particles<T>(float duration) where T : ParticleSystemEvent
	{
		T events = null;
		// The component is added, then the ParticleSystem found on the same object gets the given
		// duration.
		Host.Load(() => (events = new GameObject("fx").AddComponent<T>()).GetComponent<ParticleSystem>().duration = duration);
		return events;
	}

	[Fact]
	public void DoneIsRaisedOnceAndNotAfterReset()
	{
		var fx = Particles<ParticleSystemEvent>(0.2f);
		int done = 0;
		fx.ParticleSystemDone += target => done++;
		Host.Step(0.1f);
		Assert.Equal(0, done);
		Host.Step(0.5f);
		// With a 0.2 s duration, nothing is raised at 0.1 s, and by 0.6 s ParticleSystemDone has
		// been raised exactly once.
		Assert.Equal(1, done);

		fx = Particles<ParticleSystemEvent>(0.2f);
		done = 0;
		fx.ParticleSystemDone += target => done++;
		fx.ResetEvent();
		Host.Step(0.5f);
		// After ResetEvent, nothing is raised even past the duration.
		Assert.Equal(0, done);
	}

	[Fact]
	public void TheCleanersObjectIsGoneWhenItsSystemStops()
	{
		var fx = Particles<ParticleSystemCleaner>(0.2f);
		Host.Step(0.1f);
		Assert.True(fx.gameObject != null);
		Host.Step(0.2f);
		// After 0.3 s the 0.2 s system has stopped, and the cleaner's component compares equal to
		// null.
		Assert.True(fx == null);
	}
}

public class SoundTests
{
	static SoundManager Manager()
	{
		Host.Load(() => { });
		SoundManager.reset();
		return SoundManager.getInstance();
	}

	[Fact]
	public void SoundCompleteComesAfterTheClipAndNotWhenStopped()
	{
		var clip = Manager().addSound(Parts.Clip(0.5f), "VOICE");
		int completed = 0;
		AudibleSound sound = clip.Play();
		sound.SoundComplete += s => completed++;
		Host.Step(0.4f);
		Assert.True(sound.isPlaying);
		Assert.Equal(0, completed);
		Host.Step(0.2f);
		Assert.False(sound.isPlaying);
		// The 0.5 s clip still plays at 0.4 s, and by 0.6 s it has stopped and raised
		// SoundComplete once.
		Assert.Equal(1, completed);

		sound = clip.Play();
		sound.SoundComplete += s => completed++;
		Host.Step(0.2f);
		sound.Stop();
		Host.Step(0.6f);
		// Stopping at 0.2 s gives no completion, even well past the clip's length.
		Assert.Equal(1, completed);
	}

	[Fact]
	public void IsPlayingAndStopAll()
	{
		var manager = Manager();
		var clips = manager.addSounds(new[] { Parts.Clip(1), Parts.Clip(1) }, soundType.SFX);
		manager.Play(clips[0]);
		Assert.True(manager.IsPlaying(clips[0]));
		Assert.False(manager.IsPlaying(clips[1]));
		manager.Play(clips[1]);
		manager.StopAll();
		// IsPlaying is per clip, and StopAll ends both clips.
		Assert.False(manager.IsPlaying(clips[0]) || manager.IsPlaying(clips[1]));
	}
}

public class LifeHUDTests
{
	[Fact]
	public void EachLostLifeHidesAnIcon()
	{
		LifeHUD hud = null;
		Host.Load(() => hud = Parts.WithChildren("lives", 3).AddComponent<LifeHUD>());
		int shown() => Enumerable.Range(0, 3).Count(i => hud.transform.GetChild(i).gameObject.activeSelf);
		// Three icons: each decreaseLifes returns the lives left, 2, 1 and then 0, and hides one
		// icon.
		Assert.Equal(2, hud.decreaseLifes());
		Assert.Equal(2, shown());
		Assert.Equal(1, hud.decreaseLifes());
		Assert.Equal(0, hud.decreaseLifes());
		Assert.Equal(0, shown());
	}
}

public class FadeScreenTests
{
	[Fact]
	public void FadeInOutCoversThenClearsTheScreen()
	{
		Host.Load(Parts.Camera);
		var fade = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
		var events = new List<(FadeState state, float alpha)>();
		fade.FadeEvent += (target, state) => events.Add((state, target.GetComponent<SpriteRenderer>().color.a));

		fade.FadeInOut(0.2f, 0.3f);
		Assert.Equal(FadeState.IN_TRANSITION, fade.CurrentState);
		Host.Step(0.1f);
		Assert.Empty(events);
		Host.Step(0.16f);
		// By 0.26 s, past the 0.2 s fade-in, VISIBLE is raised with alpha 1. The state stays
		// IN_TRANSITION because the fade-out follows.
		Assert.Equal(new[] { (FadeState.VISIBLE, 1f) }, events);
		Assert.Equal(FadeState.IN_TRANSITION, fade.CurrentState);
		Host.Step(0.34f);
		Assert.Equal(new[] { (FadeState.VISIBLE, 1f), (FadeState.INVISIBLE, 0f) }, events);
		// By 0.6 s, past 0.2 plus 0.3 s, INVISIBLE is raised with alpha 0 and becomes the current
		// state.
		Assert.Equal(FadeState.INVISIBLE, fade.CurrentState);
	}
}
