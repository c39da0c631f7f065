/*
 * Exercises library components outside any game scene by building them inside Host.Load and then
 * stepping frames or calling their methods directly. Build is the shared factory: it runs the
 * builder during the load and hands back the object it returned. Each test then checks one
 * component: the digit display, the tween dispatch events, sorting-layer assignment, launch and
 * angle helpers in Geom, and TimeCalculator.
 */
using System;
using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

/// <summary>The library parts that no game scene uses, run as a scene would use them.</summary>
public class LibraryPartsTests
{
	/// <summary>
	/// The builder runs inside Host.Load, and the captured result comes back after loading; if the
	/// builder never ran, the result is default(T).
	/// </summary>
	static T Build<T>(Func<T> build)
	{
		T made = default(T);
		Host.Load(() => made = build());
		return made;
	}

	[Fact]
	public void ObjectSequenceNumberDisplay_DrawsDigitsAndKeepsWhatItCannotShow()
	{
		var display = Build(() =>
		{
			var d = Scenes.Add<ObjectSequenceNumberDisplay>("Display");
			d.numbers = new[] { Scenes.Seq("D0", 10, d.transform), Scenes.Seq("D1", 10, d.transform), Scenes.Seq("D2", 10, d.transform) };
			return d;
		});
		string Shown()
		{
			string s = "";
			// An inactive digit object prints "_" and an active one prints its child index, so
			// "__0" means the two leading slots are hidden.
			foreach (var n in display.numbers) s += n.gameObject.activeSelf ? n.CurrentChildIndex.ToString() : "_";
			return s;
		}
		// The first frame draws the starting 0 (reDraw is set).
		Host.Step(Host.FrameTime);
		Assert.Equal("__0", Shown());
		display.setNumber(42);
		Assert.Equal("_42", Shown());
		// A negative value and a four-digit value are both rejected: the three slots keep showing
		// the earlier 42.
		display.setNumber(-1);
		display.setNumber(1234);
		Assert.Equal("_42", Shown());
		display.setNumber(0);
		Assert.Equal("__0", Shown());
		// Writing the field directly is only picked up by the next frame, which is why a Step
		// comes before the check.
		display.currentNumber = 305;
		Host.Step(Host.FrameTime);
		Assert.Equal("305", Shown());
	}

	[Fact]
	public void TweenCallbackHelper_DispatchesReachTheirSubscribers()
	{
		var helper = Build(() => Scenes.Add<TweenCallbackHelper>("Helper"));
		var got = new List<object>();
		helper.TweenEventGameObject += g => got.Add(g);
		helper.TweenEventString += s => got.Add(s);
		helper.TweenEventTarget += t => got.Add(t);
		var other = new GameObject("Other");
		// A null argument delivers the helper's own GameObject, and dispatchWithCurrent delivers
		// the helper itself; the expected list follows the order of the calls.
		helper.dispatchWithGameObject(other);
		helper.dispatchWithGameObject(null);
		helper.dispatchWithString("done");
		helper.dispatchWithCurrent();
		Assert.Equal(new object[] { other, helper.gameObject, "done", helper }, got);
	}

	[Fact]
	public void RendererLayers_TakeTheNamedLayerOnUpdateAndKeepTheirsForAnEmptyName()
	{
		RendererLayer named = null, empty = null;
		LineRendererLayer line = null;
		Host.Load(() =>
		{
			named = Scenes.Add<RendererLayer>("Named");
			named.sortingLayer = "UI";
			empty = Scenes.Add<RendererLayer>("Empty");
			empty.sortingLayer = "";
			line = new GameObject("Line").AddComponent<LineRendererLayer>();
			line.sortingLayer = "Front";
		});
		// Before any frame has run, the renderer still has "Default"; the named layer is applied
		// by the first update. An empty name leaves "Default" in place.
		Assert.Equal("Default", named.GetComponent<Renderer>().sortingLayerName);
		Host.Step(Host.FrameTime);
		Assert.Equal("UI", named.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("Default", empty.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("Front", line.GetComponent<LineRenderer>().sortingLayerName);
	}

	[Fact]
	public void Geom_LaunchesTowardTheTargetAndWrapsAngles()
	{
		var body = Build(() => new GameObject("Ball").AddComponent<Rigidbody2D>());
		Geom.launchObj(body.gameObject, Vector3.zero, new Vector3(3, 4), 50);
		// Velocity is the unit direction times speed times fixedDeltaTime: (3,4) normalizes to
		// (0.6,0.8), times 50 gives (30,40), scaled by the fixed step.
		Assert.Equal(new Vector2(3, 4).normalized * 50 * Time.fixedDeltaTime, body.velocity);
		Assert.Throws<Exception>(() => Geom.launchObj(new GameObject("NoBody"), Vector3.zero, Vector3.one, 1));
		// Angles wrap into 0..360: -90 becomes 270, and 725 minus 720 leaves 5.
		Assert.Equal(270, Geom.normalRotation(-90));
		Assert.Equal(5, Geom.normalRotation(725));
		Assert.Equal(new Vector3(1, 2, 3), Geom.getMidPont(Vector3.zero, new Vector3(2, 4, 6)));
	}

	[Fact]
	public void TimeCalculator_ScalesTimeWithDistance()
	{
		// Four units take 2 seconds, so 6 units take 6 × 2 / 4 = 3; the two points in the next
		// call are also 6 apart.
		var calc = new TimeCalculator(new Vector3(0, 0), new Vector3(4, 0), 2);
		Assert.Equal(3, calc.calcTime(6));
		Assert.Equal(3, calc.calcTime(new Vector3(1, 1), new Vector3(1, 7)));
	}
}
