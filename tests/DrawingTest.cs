/*
 * Drives the moving gear with pointer commands and checks its place, its turn and the drawn line
 * in each `show`. arc builds moves on a circle round the fixed gear's centre. run adds the 4 s
 * opening wait and flattens strings and arcs into one command list. The string constants are
 * prefixes that the assertions complete with a rotation or a point count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

public class DrawingTest {
	// Pointer moves round the fixed gear's centre, pixel (320,440), at r px, from..to degrees.
	static IEnumerable<string> arc(int r, int from, int to, int by = 3) {
		// With a negative by the loop counts down, so arc(121, 57, 27, -3) gives 11 moves. At 3
		// degrees and r=121 the point is 320+120.83 and 440+6.33, rounded to 441 446.
		for (int a = from; by > 0 ? a <= to : a >= to; a += by) {
			double d = a * Math.PI / 180;
			yield return string.Format(CultureInfo.InvariantCulture, "move {0} {1}", Math.Round(320 + r * Math.Cos(d)), Math.Round(440 + r * Math.Sin(d)));
		}
	}

	// The example's output split at each `show`: [1] is the first scene shown.
	static string[] run(params object[] parts) {
		List<string> c = new List<string> { "wait 4" };
		foreach (object p in parts) {
			if (p is string s) {
				c.Add(s);
			} else {
				// A part that is neither a string nor a sequence of strings fails this cast.
				c.AddRange((IEnumerable<string>)p);
			}
		}
		return Example.run(c.ToArray()).Split("> show");
	}

	// The lines of one shown scene that contain part.
	static string[] lines(string show, string part) {
		// Matches anywhere in a line, so "/dot(Clone) " finds every dot whatever its parent.
		return show.Split('\n').Where(l => l.Contains(part)).ToArray();
	}

	const string gear = "object panel_ban/panel_circle/inerCircleGO ";
	/// <summary>
	/// g1 and z1 stop at rot= and v1 at points=, so each assertion appends the value it expects.
	/// </summary>
	const string g1 = "gear1 pos=(-2.8000, 2.1198, 0.0000) local=(-2.8000, 0.4000, 0.0000) rot=";
	const string z1 = "z1 pos=(-0.8000, 1.9198, 0.0000) local=(-0.8000, 0.2000, 0.0000) rot=";
	const string v1 = "line vector1 colour=(255,255,255,255) points=";
	const string zoomedOut = "panel_circle pos=(0.0000, -0.4000, 0.0000) local=(0.0000, 0.0000, 0.0000) rot=0.00 scale=1.000";

	[Fact]
	public void draggingTheGearRollsItInsideTheRingAndASecondDragGoesOnWithTheLine() {
		// The drag from 200 440 adds no points. After that each move adds two: 40 moves give 80,
		// and ten more, from 118 degrees, give 100.
		string[] s = run("down 200 440", arc(121, 3, 30), "up", "show",
			"down 441 440", arc(121, 3, 120), "up", "show", "down inerCircleGO", arc(121, 118, 147), "up", "show");
		Assert.Contains(v1 + "0", s[1]);
		// 115.2 degrees round at 2.11-0.9, turned -(105-40)/40 a degree
		Assert.Contains(gear + "pos=(-0.5152, 0.6948, 1.0000) local=(-0.5152, 1.0948, 1.0000) rot=172.80", s[2]);
		Assert.Contains(v1 + "80 dist=0.651..1.770", s[2]);
		Assert.Contains(v1 + "100 dist=0.651..1.770", s[3]);
		Assert.DoesNotContain("vector2", s[3]);
	}

	[Fact]
	public void roundAGearTheMovingGearRollsOutsideAndTurnsForwards() {
		string[] s = run("down outerCollider", "move 475 807", "up", "wait 1.5", "show", "down 457 440", arc(137, 3, 30), "up", "show");
		Assert.Contains(gear + "pos=(1.3700, -0.4000, 1.0000) local=(1.3700, 0.0000, 1.0000) rot=3.78", s[1]);
		Assert.Contains("ROut=0.47 rIn=0.9 gears=40/24 CT=Round", s[1]);
		// 28.8 degrees round at 0.47+0.9, turned (24+40)/40 a degree
		Assert.Contains(gear + "pos=(1.2005, 0.2600, 1.0000) local=(1.2005, 0.6600, 1.0000) rot=49.86", s[2]);
	}

	[Fact]
	public void movesBelowOneStepAreLostAndALongMoveKeepsAPointEvery40Steps() {
		// Ten moves of 0.4 px carry y from 440.4 to 444 while x stays at 441. The first show
		// checks that the gear, the line and gear1 are all unchanged.
		IEnumerable<string> tiny = Enumerable.Range(1, 10).Select(i => "move 441 " + (440 + 0.4 * i).ToString(CultureInfo.InvariantCulture));
		string[] s = run("down 441 440", tiny, "show", "move 427 500", "up", "show");
		Assert.Contains(gear + "pos=(1.2100, -0.4000, 1.0000) local=(1.2100, 0.0000, 1.0000) rot=0.00", s[1]);
		Assert.Contains(v1 + "0", s[1]);
		Assert.Contains(g1 + "0.00", s[1]);
		// 136 steps of 0.2 degrees (27.2, turned -65/40 a degree): points at steps 1, 40, 80, 120, 136
		Assert.Contains(v1 + "5 dist=", s[2]);
		Assert.Contains(gear + "pos=(1.0762, 0.1531, 1.0000) local=(1.0762, 0.5531, 1.0000) rot=315.80", s[2]);
	}

	[Fact]
	public void aTapOnTheGearZoomsInAndATapOnADotMovesThePenToANewLine() {
		string[] s = run("down 441 440", arc(121, 3, 30), "up", "down inerCircleGO", "up", "wait 0.5", "show",
			"down dot(Clone)", "up", "wait 0.5", "down inerCircleGO", arc(121, 33, 60), "up", "show");
		Assert.Contains("panel_circle pos=(-2.0223, -1.4935, 1.0000) local=(-2.0223, -1.0935, 1.0000) rot=0.00 scale=1.900", s[1]);
		Assert.Contains(gear + "pos=(0.0000, -0.4000, 2.0000)", s[1]);
		Assert.Equal(7, lines(s[1], "/dot(Clone) ").Count(l => l.EndsWith("collider=on")));
		Assert.Contains("object mask ", s[1]);
		Assert.Contains("inerCircleGO/arrow1 ", s[1]);
		Assert.Contains("inerCircleGO/arrow2 ", s[1]);
		Assert.Contains(v1 + "20 ", s[1]);
		string[] dots = lines(s[2], "/dot(Clone)/color ");
		Assert.EndsWith("color=(255,255,255,255)", dots[0]);
		Assert.All(dots.Skip(1), l => Assert.EndsWith("color=(255,255,255,0)", l));
		Assert.Contains("local=(0.0495, 0.0495, 0.0000) rot=0.00", lines(s[2], "inerCircleGO/huohua ")[0]);
		Assert.Contains(zoomedOut, s[2]);
		Assert.DoesNotContain("object mask ", s[2]);
		Assert.Contains(v1 + "20 ", s[2]);
		Assert.Contains("line vector2 colour=(255,255,255,255) points=20 dist=1.1", s[2]);
	}

	[Fact]
	public void aZoomedDragTurnsTheGearByWholeTeethAndATapElsewhereKeepsThePen() {
		// arc(133, 2, 8, 2) is four moves and arc(133, 10, 20, 2) six more. Through both, pos
		// stays at (0,-0.4,2) and only rot changes, reaching 18.00 while vector1 stays empty.
		string[] s = run("down 441 440", "up", "wait 0.5", "down 453 440", arc(133, 2, 8, 2), "show", arc(133, 10, 20, 2), "up", "show",
			"down 600 600", "up", "wait 0.5", "show", "down 441 440", "move 434 481", "up", "show");
		Assert.Contains(gear + "pos=(0.0000, -0.4000, 2.0000) local=(1.2100, 0.0000, 1.0000) rot=0.00", s[1]);
		Assert.Contains(gear + "pos=(0.0000, -0.4000, 2.0000) local=(1.2100, 0.0000, 1.0000) rot=18.00", s[2]);
		Assert.Contains(v1 + "0", s[2]);
		Assert.Contains(zoomedOut, s[3]);
		Assert.DoesNotContain("arrow1", s[3]);
		Assert.Equal(7, lines(s[3], "/dot(Clone) ").Count(l => l.EndsWith("collider=off")));
		Assert.EndsWith("color=(255,255,255,255)", lines(s[3], "/dot(Clone)/color ").Last());
		// the drag goes on from the turned gear: 18 - 65/40 a degree; the pen is still the outer dot (0.56)
		Assert.Contains(gear + "pos=(1.1399, 0.0059, 1.0000) local=(1.1399, 0.4059, 1.0000) rot=346.15", s[4]);
		Assert.Contains(v1 + "4 dist=1.705..1.769", s[4]);
		Assert.DoesNotContain("vector2", s[4]);
	}

	[Fact]
	public void aZoomedDragThatFirstMovesStraightOutStillTurnsTheGear() {
		// moves along one line from the centre: the angle between them is 0, not NaN
		string[] s = run("down 441 440", "up", "wait 0.5", "down 391 511", "move 398 518", "move 405 525", "move 414 534",
			arc(133, 47, 65, 2), "up", "show");
		Assert.Contains(gear + "pos=(0.0000, -0.4000, 2.0000) local=(1.2100, 0.0000, 1.0000) rot=18.00", s[1]);
	}

	[Fact]
	public void theTopGearsTurnWhileTheGearIsDraggedAndRiseWhileItIsZoomed() {
		string[] s = run("down 441 440", arc(121, 3, 60), "show", "up", "show", "down inerCircleGO", "up", "wait 0.5", "show",
			"down 600 600", "up", "wait 0.5", "show");
		// arc(121, 3, 60) is 20 moves at 4 degrees a frame, which gives gear1 80.00. z1 shows
		// 10.00 only in the second show, after the release.
		Assert.Contains(g1 + "80.00", s[1]);
		Assert.DoesNotContain(z1 + "10.00", s[1]);
		Assert.Contains(g1 + "80.00", s[2]);
		Assert.Contains(z1 + "10.00", s[2]);
		Assert.Contains("z2 pos=(0.8000, 1.9198, 0.0000) local=(0.8000, 0.2000, 0.0000) rot=350.00", s[2]);
		// While zoomed, panel_uigear sits at y=4.8. After the tap at 600 600 it is back at 1.7198.
		Assert.Contains("object panel_uigear pos=(0.0000, 4.8000, 0.0000)", s[3]);
		Assert.Contains("object panel_uigear pos=(0.0000, 1.7198, 0.0000)", s[4]);
	}

	[Fact]
	public void theTopGearsStopWhileThePointerRestsAndTurnBackWithTheDrag() {
		// The 0.5 s rest with the pointer down leaves gear1 at 80. The 11 moves back then give 80
		// - 44 = 36.
		string[] s = run("down 441 440", arc(121, 3, 60), "wait 0.5", "show", arc(121, 57, 27, -3), "show", "up");
		Assert.Contains(g1 + "80.00", s[1]);
		Assert.Contains(z1 + "10.00", s[1]);
		// 11 frames back: gear1 4 degrees a frame, gear3 4*20/12
		Assert.Contains(g1 + "36.00", s[2]);
		Assert.Contains("gear3 pos=(0.0000, 2.2198, 0.0000) local=(0.0000, 0.5000, 0.0000) rot=60.00", s[2]);
	}
}
