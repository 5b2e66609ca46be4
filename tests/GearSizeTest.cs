using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class GearSizeTest {
	const string iner = "object panel_ban/panel_circle/inerCircleGO ";
	const string outer = "object panel_ban/panel_circle/outerCircleGO ";

	// what each `show` printed, in order
	static string[] shows(string o) {
		// [1..] drops the text before the first show, so index 0 here is the first scene shown.
		return o.Split("> show")[1..];
	}

	// distance of the moving gear from the fixed gear's centre, and its height
	static (double r, double y) place(string show) {
		// Only local x and y are read. A missing line gives null, and Regex.Match throws on it.
		Match m = Regex.Match(Example.line(show, iner), @"local=\(([-\d.]+), ([-\d.]+),");
		double x = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
		double y = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
		// E.g. local (1.37, 0) gives r = 1.37 and y = 0.
		return (Math.Sqrt(x * x + y * y), y);
	}

	[Fact]
	public void theInnerDialTurnsTheMovingGearIntoGear36() {
		// The press at 480 440 comes 0.27 s into the gear change.
		string[] s = shows(Example.run("wait 4", "down inerCollider", "move 155 817", "up", "wait 0.27",
			"down 480 440", "show", "move 480 500", "move 460 540", "up",
			"wait 1.5", "down 526 440", "up", "wait 0.5", "show"));
		// turned: paused while the gears change, a drag of the moving gear draws nothing
		Assert.EndsWith("button=off", Example.line(s[0], "object panel_uigear/buttonEye"));
		Assert.Contains("sprite=gears:gear40", Example.line(s[0], iner));
		// Gear36 rolls inside ring 105 at ROut - rIn = 2.11 - 0.81 = 1.30.
		Assert.Contains(iner + "pos=(1.3000, -0.4000, 1.0000) local=(1.3000, 0.0000, 1.0000) rot=0.00 scale=1.000 sprite=gears:gear36", s[1]);
		Assert.Contains("sprite=gears:gear105", Example.line(s[1], outer));
		Assert.Contains("painter pathIndex=0 ROut=2.11 rIn=0.81 gears=36/105 CT=Ring", s[1]);
		Assert.Contains("panel_top inerNum=4 outerNum=18", s[1]);
		Assert.Contains("object panel_uigear/inerR4 ", s[1]);
		Assert.DoesNotContain("object panel_uigear/inerR5 ", s[1]);
		Assert.EndsWith("button=on", Example.line(s[1], "object panel_uigear/buttonEye"));
		Assert.Contains("line vector1 colour=(255,255,255,255) points=0\n", s[1]);
		// A gear change starts over with an empty vector1 and no vector2.
		Assert.DoesNotContain("line vector2", s[1]);
		// the tap 0.76 from the centre was inside gear40's collider, not inside gear36's
		Assert.DoesNotContain("object mask ", s[1]);
	}

	[Fact]
	public void movesDuringAChangeOrSlowMovesLeaveTheDial() {
		// Only the first drag turns the dial, 5 to 4. Three drags leave it: one moving 0.35 s into
		// the change, one held 1 s before moving, and one moving 4 px.
		string o = Example.run("wait 4", "down inerCollider", "move 155 817", "wait 0.35", "move 150 822", "up",
			"down inerCollider", "wait 1", "move 155 817", "up", "wait 0.5",
			"down inerCollider", "move 159 813", "up", "wait 1.5", "show");
		Assert.Contains("panel_top inerNum=4 outerNum=18", o);
		Assert.Contains("sprite=gears:gear36", Example.line(o, iner));
	}

	[Fact]
	public void theOuterDialGivesRing96UpRightAndWrapsToRound24TheOtherWay() {
		string[] s = shows(Example.run("wait 4", "down outerCollider", "move 485 817", "up", "wait 1.5", "show",
			"down outerCollider", "move 475 817", "up", "wait 1.5",
			"down outerCollider", "move 475 807", "up", "wait 1.5", "show",
			"down 457 440", "move 450 480", "move 430 520", "up", "show"));
		// ring 96: the inner gear is kept and rolls inside, at ROut-rIn
		Assert.Contains("sprite=gears:gear96", Example.line(s[0], outer));
		// 1.94 - 0.9 = 1.04.
		Assert.Contains(iner + "pos=(1.0400, -0.4000, 1.0000) local=(1.0400, 0.0000, 1.0000) rot=0.00 scale=1.000 sprite=gears:gear40", s[0]);
		Assert.Contains("painter pathIndex=0 ROut=1.94 rIn=0.9 gears=40/96 CT=Ring", s[0]);
		Assert.Contains("panel_top inerNum=5 outerNum=17", s[0]);
		Assert.Contains("object panel_uigear/outerR17 ", s[0]);
		Assert.DoesNotContain("object panel_uigear/outerR18 ", s[0]);
		// 17 -> 18 -> 1: round 24, gear40 still fits and sits outside, at ROut+rIn
		Assert.Contains("sprite=gears:gear24", Example.line(s[1], outer));
		Assert.Contains("sprite=gears:gear40", Example.line(s[1], iner));
		// Outside a round gear: ROut + rIn = 0.47 + 0.9 = 1.37.
		Assert.Contains("painter pathIndex=0 ROut=0.47 rIn=0.9 gears=40/24 CT=Round", s[1]);
		Assert.Contains("panel_top inerNum=5 outerNum=1", s[1]);
		Assert.Contains("object panel_uigear/outerR1 ", s[1]);
		// Compared to 3 decimal places.
		Assert.Equal(1.37, place(s[1]).r, 3);
		// dragged, it rolls round the outside
		(double r, double y) after = place(s[2]);
		Assert.Equal(1.37, after.r, 3);
		// y going from 0 to above 0.5 at the same r shows the gear rolled round.
		Assert.True(after.y > 0.5, "the gear did not roll: " + Example.line(s[2], iner));
	}

	[Fact]
	public void aGearThatNoLongerFitsIsChangedByTheTables() {
		string[] s = shows(Example.run("wait 4",
			"down inerCollider", "move 148 800", "up", "wait 1.5",
			"down inerCollider", "move 148 800", "up", "wait 1.5", "show",
			"down outerCollider", "move 475 807", "up", "wait 1.5", "show",
			"down inerCollider", "move 155 817", "up", "wait 1.5", "show",
			"down inerCollider", "move 170 822", "up", "wait 1.5", "show"));
		// 5 -3 -3 wraps to 15: gear80 in the ring, which keeps it
		Assert.Contains("painter pathIndex=0 ROut=2.11 rIn=1.67 gears=80/105 CT=Ring", s[0]);
		Assert.Contains("object panel_uigear/inerR15 ", s[0]);
		// outer to round 24: gear80 is too big, the table makes it gear64 and turns the dial to 12
		Assert.Contains("painter pathIndex=0 ROut=0.47 rIn=1.35 gears=64/24 CT=Round", s[1]);
		Assert.Contains("sprite=gears:gear64", Example.line(s[1], iner));
		Assert.Contains("panel_top inerNum=12 outerNum=1", s[1]);
		Assert.Contains("rot=247.50", Example.line(s[1], "object panel_uigear/inerCircle "));
		Assert.Contains("object panel_uigear/inerR12 ", s[1]);
		Assert.DoesNotContain("object panel_uigear/inerR15 ", s[1]);
		// inner 60 round gear24: the round gear is kept
		Assert.Contains("painter pathIndex=0 ROut=0.47 rIn=1.28 gears=60/24 CT=Round", s[2]);
		Assert.Contains("sprite=gears:gear24", Example.line(s[2], outer));
		// inner +2 to 72: too big for a round gear, the outer one becomes the ring 105, dial back to 18
		Assert.Contains("painter pathIndex=0 ROut=2.11 rIn=1.5 gears=72/105 CT=Ring", s[3]);
		Assert.Contains("sprite=gears:gear105", Example.line(s[3], outer));
		Assert.Contains("panel_top inerNum=13 outerNum=18", s[3]);
		Assert.Contains("rot=20.00", Example.line(s[3], "object panel_uigear/outerCircle "));
		Assert.Contains("object panel_uigear/outerR18 ", s[3]);
		Assert.DoesNotContain("object panel_uigear/outerR1 ", s[3]);
	}
}
