/*
 * After 4 s the panels and gears are in place, the table screen has been requested and input is
 * unlocked. A tap at 2.5 s starts nothing.
 */
using Xunit;

public class OpeningTest {
	[Fact]
	public void theOpeningBringsThePanelsAndGearsInThenUnlocks() {
		string o = Example.run("wait 4", "show");
		Assert.DoesNotContain("object home", o);
		Assert.Contains("object panel_uigear pos=(0.0000, 1.7198, 0.0000)", o);
		Assert.Contains("object panel_down/panel_uigears pos=(0.0000, 0.0000, 0.0000)", o);
		Assert.Contains("object panel_ban/panel_circle/inerCircleGO pos=(1.2100, -0.4000, 1.0000)", o);
		Assert.Contains("object panel_ban/panel_circle/outerCircleGO pos=(0.0000, -0.4000, 0.0000)", o);
		Assert.Contains("android: UTAshowTableScreen()", o);
		Assert.Contains("locked=no", o);
	}

	[Fact]
	public void aTapWhileLockedDoesNothing() {
		// By 4.5 s the tap has drawn no points, made no mask and left panel_uigear unraised.
		string o = Example.run("wait 2.5", "down inerCircleGO", "up", "wait 2", "show");
		Assert.Contains("line vector1 colour=(255,255,255,255) points=0", o);
		Assert.DoesNotContain("object mask ", o);
		Assert.Contains("object panel_uigear pos=(0.0000, 1.7198, 0.0000)", o);
	}
}
