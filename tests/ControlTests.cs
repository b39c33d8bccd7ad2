/*
 * Tests drive each on-screen control directly, through StartMe and UpdateMe, with hand-made Touch
 * values rather than host input. Each test first lets Play.FreeFlight build the scene and then
 * finds the control by name. The expectations fix the status codes, which finger a control follows
 * and the pixel geometry each control works in. Where a control eases over time, the test advances
 * it with Host.RunFrame between calls.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
	/// <summary>
	/// Positions are screen pixels with y up; the stub screen is 1280 by 720. The finger defaults
	/// to 0.
	/// </summary>
	static Touch At(float x, float y, TouchPhase phase, int finger = 0)
	{
		return new Touch { fingerId = finger, position = new Vector2(x, y), phase = phase };
	}

	/// <summary>
	/// GameObject.Find matches only objects active in the hierarchy, so a control that the scene
	/// leaves hidden makes this throw NullReferenceException.
	/// </summary>
	static T Control<T>(string name)
	{
		Play.FreeFlight();
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void TheButtonReportsPressHeldAndReleaseAndWhichHalf()
	{
		GuiButton b = Control<GuiButton>("Button");
		b.StartMe();
		// x 1010 and x 1090 both read as left while this first press lasts, and only a fresh press
		// at 1090 reads as right, so the half is expected to be fixed when the press begins.
		b.UpdateMe(At(1010, 60, TouchPhase.Began));
		Assert.Equal(1, b.status);
		Assert.True(b.left);
		b.UpdateMe(At(1090, 60, TouchPhase.Moved));
		Assert.Equal(2, b.status);
		Assert.True(b.left);
		b.UpdateMe(At(1090, 60, TouchPhase.Ended));
		// The expected codes are 1 on Began, 2 while held and 5 after release.
		Assert.Equal(5, b.status);
		b.UpdateMe(At(1090, 60, TouchPhase.Began));
		Assert.False(b.left);
	}

	[Fact]
	public void TheRectButtonTracksOnlyPressesInsideItsRect()
	{
		GuiButtonRect b = Control<GuiButtonRect>("ButtonRect");
		b.StartMe();
		// Finger 0 at x 1000 is expected to miss the rect and leave status 0. Finger 1 at 1200
		// then hits it, and its Canceled ends the press as Ended would.
		b.UpdateMe(At(1000, 60, TouchPhase.Began));
		Assert.Equal(0, b.status);
		b.UpdateMe(At(1200, 60, TouchPhase.Began, 1));
		Assert.Equal(1, b.status);
		Assert.False(b.left);
		b.UpdateMe(At(1200, 60, TouchPhase.Stationary, 1));
		Assert.Equal(2, b.status);
		b.UpdateMe(At(1200, 60, TouchPhase.Canceled, 1));
		Assert.Equal(5, b.status);
	}

	[Fact]
	public void ThePadReportsFromItsCentreOrInPixels()
	{
		GuiPad pad = Control<GuiPad>("Pad");
		pad.StartMe();
		pad.UpdateMe(At(250, 400, TouchPhase.Began));
		Assert.Equal(new Vector2(0.5f, 0), pad.position);
		// A move by finger 1 is expected to leave the position that finger 0 set, and with
		// Normalize off the position is the raw touch pixel.
		pad.UpdateMe(At(120, 320, TouchPhase.Moved, 1));
		Assert.Equal(new Vector2(0.5f, 0), pad.position);
		pad.Normalize = false;
		pad.UpdateMe(At(500, 420, TouchPhase.Moved));
		Assert.Equal(new Vector2(500, 420), pad.position);
	}

	[Fact]
	public void TheHorizontalPadEasesToItsSideAndBackOnceReset()
	{
		GuiPadHorizontale pad = Control<GuiPadHorizontale>("PadHorizontale");
		pad.StartMe();
		pad.UpdateMe(At(380, 100, TouchPhase.Began));
		// One step is 2.2 / 60, about 0.0367. Forty more would pass 1.5, so the assert at 1
		// expects a clamp. Sixty steps back cover 2.2, more than the 2 needed, so they also stop
		// at -1.
		Assert.Equal(2.2f / 60, pad.position.x, 4);
		for (int i = 0; i < 40; i++)
			pad.UpdateMe(At(380, 100, TouchPhase.Moved));
		Assert.Equal(1, pad.position.x);
		for (int i = 0; i < 60; i++)
			pad.UpdateMe(At(110, 100, TouchPhase.Moved));
		Assert.Equal(-1, pad.position.x);

		// From -1, 1/16 s brings -0.5, a rate of 8 per second. A further 1/8 s would overshoot by
		// 0.5, so 0 is expected as a stop rather than a crossing.
		pad.ResetPad();
		Host.RunFrame(1f / 16);
		Assert.Equal(-0.5f, pad.position.x, 4);
		Host.RunFrame(1f / 8);
		Assert.Equal(0, pad.position.x);
	}

	[Fact]
	public void TheThrottleMapsItsTopToZeroToOneIgnoresBelowAndMovesItsMarker()
	{
		GuiPadThrotle t = Control<GuiPadThrotle>("PadThrotle");
		GUITexture marker = t.transform.FindChild("MobilePad").GetComponent<GUITexture>();
		t.StartMe();
		// 500 * 0.086 / 2 is 21.5, so the marker is expected at 178.5 before any touch and at
		// 378.5 once the throttle holds 0.5.
		Assert.Equal(200 - 500 * 0.086f / 2, marker.pixelInset.y, 3);
		t.UpdateMe(At(1200, 400, TouchPhase.Began));
		for (int i = 0; i < 300; i++)
			t.UpdateMe(At(1200, 400, TouchPhase.Moved));
		Assert.Equal(0.5f, t.position.y, 3);
		Assert.Equal(400 - 500 * 0.086f / 2, marker.pixelInset.y, 1);
		// Moving to y 120 is expected to leave 0.5 in place rather than pull the throttle down.
		for (int i = 0; i < 300; i++)
			t.UpdateMe(At(1200, 120, TouchPhase.Moved));
		Assert.Equal(0.5f, t.position.y, 3);

		t.ThrottleCmdSwitch(true);
		Assert.Same(t.PadGround, t.GetComponent<GUITexture>().texture);
		t.ThrottleCmdSwitch(false);
		Assert.Same(t.PadFly, t.GetComponent<GUITexture>().texture);
	}

	[Fact]
	public void TheVerticalPadGivesPlusAboveAndMinusBelowItsLine()
	{
		GuiPadVertical pad = Control<GuiPadVertical>("PadVertical");
		pad.StartMe();
		// y 130 gives +1 and y 110 gives -1, so the dividing line lies between them.
		pad.UpdateMe(At(500, 130, TouchPhase.Began));
		Assert.Equal(1, pad.position.y);
		pad.UpdateMe(At(500, 110, TouchPhase.Moved));
		Assert.Equal(-1, pad.position.y);
	}

	[Fact]
	public void TheJoystickReportsEachAxisAndKeepsItsKnobOnTheCircleOrInTheSquare()
	{
		GuiPadXY pad = Control<GuiPadXY>("PadXY");
		GUITexture knob = pad.transform.FindChild("MobilePad").GetComponent<GUITexture>();
		pad.StartMe(200);
		// The values fit a centre at (700, 400) with a 100-pixel reach: (750 - 700) / 100 = 0.5
		// and (375 - 400) / 100 = -0.25.
		pad.UpdateMe(At(750, 375, TouchPhase.Began));
		Assert.Equal(new Vector2(0.5f, -0.25f), pad.position);
		// (820, 560) is 120 and 160 from the centre, 200 long. The position clamps to (1, 1),
		// while the circle scales the knob offset to (60, 80).
		pad.UpdateMe(At(820, 560, TouchPhase.Moved));
		Assert.Equal(new Vector2(1, 1), pad.position);
		Assert.Equal(new Vector2(700 + 60 - 25, 400 + 80 - 25), new Vector2(knob.pixelInset.x, knob.pixelInset.y));

		pad.isCircle = false;
		// In square mode each axis clamps on its own to 100, so the knob's corner is expected at
		// (800, 500) less 25.
		pad.UpdateMe(At(820, 560, TouchPhase.Moved));
		Assert.Equal(new Vector2(800 - 25, 500 - 25), new Vector2(knob.pixelInset.x, knob.pixelInset.y));
	}

	[Fact]
	public void TheWheelTurnsWithTheFingerStopsAtItsMaximumAndSelfCentres()
	{
		GuiSteerWheel w = Control<GuiSteerWheel>("SteerWheel");
		w.StartMe();
		w.UpdateMe(At(950, 480, TouchPhase.Began));
		// These two points are a quarter turn apart about (950, 400), and 0.45 equals 90 / 200.
		w.UpdateMe(At(1030, 400, TouchPhase.Moved));
		Assert.Equal(0.45f, w.position, 4);
		w.UpdateMe(At(960, 320, TouchPhase.Moved));
		w.UpdateMe(At(870, 400, TouchPhase.Moved));
		Assert.Equal(1, w.position);

		w.ResetPad();
		Host.RunFrame(0.1f);
		// After 0.1 s of self-centring from 1, the wheel is expected at 120 / 200. The later 0.2 s
		// frames are expected to bring it fully to 0 without passing it.
		w.UpdateMe(At(950, 480, TouchPhase.Began));
		Assert.Equal(120f / 200, w.position, 4);
		Host.RunFrame(0.2f);
		w.ResetPad();
		Host.RunFrame(0.2f);
		w.UpdateMe(At(950, 480, TouchPhase.Began));
		Assert.Equal(0, w.position);
	}

	[Fact]
	public void WinningReleasesAHeldControl()
	{
		ManageMission m = Play.FreeFlight();
		GuiButton b = GameObject.Find("Button").GetComponent<GuiButton>();
		b.StartMe();
		b.UpdateMe(At(1010, 60, TouchPhase.Began));
		b.UpdateMe(At(1010, 60, TouchPhase.Moved));
		// Winning is expected to drop the held button to 0 and to ignore the same finger's later
		// moves.
		m.WinMission();
		Assert.Equal(0, b.status);
		b.UpdateMe(At(1010, 60, TouchPhase.Moved));
		Assert.Equal(0, b.status);
	}
}
