/*
 * Covers the lower panel: the pen and background colour wheels, the eraser title, and the eye and
 * share buttons, each driven by a script written as one "|"-separated string. shows adds the
 * opening wait and keeps only what each show printed. arc and drag build move commands, and
 * numbers reduces a scene to its penColorNum/bgColorNum pair so whole sequences can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PanelDownTest {
	// Runs "a|b|c" after the opening; gives what each `show` printed.
	static string[] shows(string script) {
		// Skip(1) drops the output before the first show, so here s[0] is the first scene.
		return Example.run(("wait 4|" + script).Split('|')).Split("> show").Skip(1).ToArray();
	}

	// Drags along the circle of 121 px round the fixed gear's centre, from degree a to b.
	static string arc(int a, int b) {
		// a/3 and b/3 round down, so the angles are the multiples of 3 between them: arc(3, 30)
		// gives 10 moves, the first at 441 446.
		return string.Join("|", Enumerable.Range(a / 3, b / 3 - a / 3 + 1).Select(i => "move " + (int)Math.Round(320 + 121 * Math.Cos(i * 3 * Math.PI / 180)) + " " + (int)Math.Round(440 + 121 * Math.Sin(i * 3 * Math.PI / 180))));
	}

	// Presses at x y, then each step: "dx dy" moves by that much in one frame, "" waits for the wheel's turn,
	// "/" waits and shows; then releases.
	static string drag(int x, int y, string steps) {
		List<string> c = new List<string> { "down " + x + " " + y };
		foreach (string step in steps.Split(',')) {
			string[] d = step.Split(' ');
			// drag(120, 110, "2 2,,10 0") gives down 120 110, move 122 112, wait 0.4, move 132
			// 112, up.
			if (d.Length == 2) {
				x += int.Parse(d[0]);
				y += int.Parse(d[1]);
				c.Add("move " + x + " " + y);
			} else {
				// A step without exactly two parts, "" included, becomes a 0.4 s wait. "/" also
				// adds a show, and the "|" inside it is split later by shows.
				c.Add(step == "/" ? "wait 0.4|show" : "wait 0.4");
			}
		}
		c.Add("up");
		return string.Join("|", c);
	}

	static string numbers(string show) {
		Match m = Regex.Match(show, "penColorNum=(\\d+) bgColorNum=(\\d+)");
		// Without a match both groups are empty, and the result is "/".
		return m.Groups[1].Value + "/" + m.Groups[2].Value;
	}

	[Fact]
	public void movingThePenWheelUpRightGivesTheLineAndTheDotTheNextColour() {
		// The 40 points come from the two 10-move arcs, 20 each. drawn= goes from white, for the
		// points drawn before the wheel moved, to the new colour.
		string[] s = shows("down 441 440|" + arc(3, 30) + "|up|down penColor|move 125 115|up|wait 0.4|down 425 500|" + arc(33, 60) + "|up|show");
		Assert.Contains("penColorNum=18 ", s[0]);
		Assert.Contains("line vector1 colour=(218,4,90,255) points=40 dist=0.753..1.770 drawn=(255,255,255,255)>(218,4,90,255)", s[0]);
		Assert.Contains("sprite=ui:dot color=(218,4,90,255)", s[0]);
	}

	[Fact]
	public void movingTheBackgroundWheelDownRightGivesTheBackgroundTheNextColour() {
		string[] s = shows("down bgColor|move 525 105|up|wait 0.4|show");
		Assert.Contains("bgColorNum=4", s[0]);
		Assert.Contains("object panel_pureBG pos=(0.0000, 0.0000, 5.0000) local=(0.0000, 0.0000, 5.0000) rot=0.00 scale=1.000 color=(247,239,218,255)", s[0]);
	}

	[Fact]
	public void theWheelsStepByTheSpeedAndDiagonalOfTheMove() {
		string[] s = shows(drag(120, 110, "2 2,,10 0,,5 5,12 12,/,8 8,/,11 11,/,12 12,/,-10 0,,-2 -2,,-5 -5,/,-8 -8,/,-11 -11,/,-12 -12,/,5 -5,,-5 5,/")
			+ "|" + drag(520, 110, "2 -2,,10 0,,5 5,,-5 5,/,8 -8,/,-12 12,/,12 -12,/,11 -11,/,-8 8,/,-11 11,/"));
		// The first drag has nine shows, all with the background at 5. The second has seven, all
		// with the pen at 19, where the first drag left it.
		Assert.Equal(new[] { "18/5", "16/5", "13/5", "9/5", "10/5", "12/5", "15/5", "19/5", "19/5",
			"19/6", "19/4", "19/7", "19/4", "19/1", "19/3", "19/6" }, s.Select(numbers));
	}

	[Fact]
	public void bothWheelsWrapAtTheEndsOfTheirPalettes() {
		string[] s = shows(drag(120, 110, "-12 -12,,-12 -12,,-12 -12,/,5 5,/") + "|" + drag(520, 110, "-11 11,,-5 5,/,5 -5,/"));
		// The pen goes from 1 to 30 after a single 5 5 move, and the background from 1 to 8 after
		// a single 5 -5 move.
		Assert.Equal(new[] { "1/5", "30/5", "30/1", "30/8" }, s.Select(numbers));
		Assert.Contains("sprite=ui:dot color=(24,148,142,255)", s[0]);
		Assert.Contains("line vector1 colour=(32,154,182,255)", s[1]);
		Assert.Contains("color=(16,110,83,255)", Example.line(s[2], "object panel_pureBG "));
		Assert.Contains("color=(0,0,0,255)", Example.line(s[3], "object panel_pureBG "));
	}

	[Fact]
	public void theSecondTapOnTheEraserClearsTheLine() {
		string[] s = shows("down 441 440|" + arc(3, 60) + "|up|down title|up|wait 0.3|show|down title|up|wait 0.3|show");
		Assert.Contains("sprite=ui:easeT2", Example.line(s[0], "object panel_down/panel_uigears/title "));
		Assert.Contains("line vector1 colour=(255,255,255,255) points=40", s[0]);
		Assert.Contains("sprite=ui:easeT1", Example.line(s[1], "object panel_down/panel_uigears/title "));
		Assert.Contains("line vector1 colour=(255,255,255,255) points=0\n", s[1]);
		Assert.Contains("painter pathIndex=0 ", s[1]);
	}

	[Fact]
	public void aTapElsewhereOrWhileZoomedErasesNothingButTheEraserThenClearsEveryLine() {
		string t = "|up|wait 0.3|";
		// Four eraser taps come before the first show, after a tap on the gear, with taps at 320
		// 900 and on bgColor between them. The eraser still shows easeT2 with 40 points and
		// vector2, and one more tap leaves a single empty vector1.
		string[] s = shows("down 441 440|" + arc(3, 60) + "|up|down inerCircleGO|up|wait 0.5|down title|up|wait 0.5|down title" + t
			+ "down 320 900" + t + "down title" + t + "down bgColor" + t + "down title" + t + "show|down title" + t + "show");
		Assert.Contains("sprite=ui:easeT2", Example.line(s[0], "object panel_down/panel_uigears/title "));
		Assert.Contains("line vector1 colour=(255,255,255,255) points=40", s[0]);
		Assert.Contains("object panel_line/vector2 ", s[0]);
		Assert.DoesNotContain("panel_line/vector2", s[1]);
		Assert.Single(Regex.Matches(s[1], "object panel_line/vector1 "));
		Assert.Contains("line vector1 colour=(255,255,255,255) points=0\n", s[1]);
	}

	[Fact]
	public void theEyeHidesTheGearsDialsAndChalkThenBringsThemBack() {
		string[] s = shows("down buttonEye|up|wait 0.3|show|down buttonEye|up|wait 0.3|show");
		// One eye tap moves the gears out to x = ±6.4, turns off the dial and pen-wheel colliders
		// and hides the fenbi objects. The second tap undoes each.
		Assert.Contains("outerCircleGO pos=(-6.4000, -0.4000, 0.0000) local=(-6.4000,", s[0]);
		Assert.Contains("inerCircleGO pos=(6.4000, -0.4000, 1.0000) local=(6.4000,", s[0]);
		Assert.Contains("sprite=ui:hide2", Example.line(s[0], "object panel_uigear/buttonEye "));
		foreach (string c in new[] { "panel_uigear/inerCollider ", "panel_uigear/outerCollider ", "panel_down/panel_uigears/penColor " }) {
			Assert.Contains("collider=off", Example.line(s[0], "object " + c));
			Assert.Contains("collider=on", Example.line(s[1], "object " + c));
		}
		Assert.DoesNotContain("fenbi", s[0]);
		Assert.Equal(4, Regex.Matches(s[1], "/fenbi[12] ").Count);
		Assert.Contains("inerCircleGO pos=(1.2100, -0.4000, 1.0000)", s[1]);
		Assert.Contains("outerCircleGO pos=(0.0000, -0.4000, 0.0000)", s[1]);
		Assert.Contains("sprite=ui:hide1", Example.line(s[1], "object panel_uigear/buttonEye "));
	}

	[Fact]
	public void theEyeAndShareButtonsDoNothingWhileZoomed() {
		// The eye tap follows the first tap on the gear and the share tap follows the second. The
		// show finds no change from either.
		string[] s = shows("down inerCircleGO|up|wait 0.5|down buttonEye|up|wait 0.5|down inerCircleGO|up|wait 0.5|down buttonShare|up|wait 1|show");
		Assert.Contains("outerCircleGO pos=(0.0000, -0.4000, 0.0000)", s[0]);
		Assert.Contains("sprite=ui:hide1", Example.line(s[0], "object panel_uigear/buttonEye "));
		Assert.DoesNotContain("panel_share", s[0]);
		Assert.Contains("locked=no", s[0]);
	}
}
