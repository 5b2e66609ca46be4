/*
 * Opens books from the shelf through the example process and reads its `show` dumps. Each test
 * splits the output at "> show", so s[0] is what came before the first show and s[1] is the first
 * scene. The first test follows one book as it grows in, turns to panel2 and takes two presses on
 * a thumbnail. The second lists what is left after a thumbnail loads the colouring level. The
 * third closes a book and watches the panel shrink back.
 */
using System.Linq;
using Xunit;

public class BookTest {
	[Fact]
	public void theBookPanelGrowsTurnsToPageTwoAndAThumbnailLoadsTheColouringLevel() {
		// s[1] is shown straight after book 3, s[2] 0.5 s later, s[3] 0.2 s after the buttonR
		// release, and s[4] and s[5] after each press of pic5.
		string[] s = Example.run("wait 4", "book 3", "show", "wait 0.5", "show",
			"down buttonR", "up", "wait 0.2", "show", "down pic5", "up", "wait 0.5", "show",
			"down pic5", "up", "wait 0.6", "show").Split("> show");
		// one frame in: 1/18 of the way from the shelf point (0,-2,0) to (0,0,-2), and of the scale
		Assert.Contains("object panel_iner pos=(0.0000, -1.8889, -0.1111) local=(0.0000, -1.8889, -0.1111) rot=0.00 scale=0.056", s[1]);
		Assert.Contains("receiver=inerCircleGO", s[1]);
		Assert.Contains("object panel_iner pos=(0.0000, 0.0000, -2.0000) local=(0.0000, 0.0000, -2.0000) rot=0.00 scale=1.000", s[2]);
		Assert.Contains("object book_mask ", s[2]);
		Assert.Contains("receiver=panel_iner", s[2]);
		Assert.Contains("locked=no", s[2]);
		Assert.Contains("panel_iner/book_title pos=(0.0000, 4.0000, -2.1000) local=(0.0000, 4.0000, -0.1000) rot=0.00 scale=1.000 sprite=ui:title3", s[2]);
		Assert.Contains("sprite=ui:coloring_sbg3", s[2]);
		Assert.Contains("object panel_iner/panel1 pos=(0.0000, ", s[2]);
		Assert.Contains("object panel_iner/panel2 pos=(5.0000, ", s[2]);
		for (int i = 1; i <= 8; i++) {
			// Thumbnails 1 to 4 sit on panel1 and 5 to 8 on panel2, so i=5 gives panel2/pic5. The
			// space that ends each prefix keeps Example.line from matching a longer name.
			Assert.Contains("sprite=animal:x" + i + " ", Example.line(s[2], "object panel_iner/panel" + (i <= 4 ? 1 : 2) + "/pic" + i + " "));
		}
		Assert.Contains("sprite=ui:arrow color=(255,255,255,128) collider=on button=off", Example.line(s[2], "object panel_iner/buttonL "));
		Assert.Contains("sprite=ui:arrow color=(255,255,255,255) collider=on button=on", Example.line(s[2], "object panel_iner/buttonR "));
		Assert.Contains("text=\"1/2\"", s[2]);
		// sliding: locked, so a press on thumbnail 5 (now on screen) meanwhile does nothing
		Assert.Contains("locked=yes", s[3]);
		Assert.DoesNotContain("UTAshowProgress", s[3]);
		Assert.Contains("object panel_iner/panel1 pos=(-5.0000, ", s[4]);
		Assert.Contains("object panel_iner/panel2 pos=(0.0000, ", s[4]);
		Assert.Contains("sprite=ui:arrow color=(255,255,255,255) collider=on button=on", Example.line(s[4], "object panel_iner/buttonL "));
		Assert.Contains("sprite=ui:arrow color=(255,255,255,128) collider=on button=off", Example.line(s[4], "object panel_iner/buttonR "));
		Assert.Contains("text=\"2/2\"", s[4]);
		Assert.Contains("locked=no", s[4]);
		Assert.Contains("level=drawing", s[4]);
		Assert.Contains("sound: button\nandroid: UTAshowProgress(加载中)", s[4]);
		Assert.Contains("exchange name=animals id=5 ", s[5]);
		Assert.Contains("level=colorGame", s[5]);
	}

	[Fact]
	public void onlyTheKeptObjectsOutliveTheLevelLoad() {
		string o = Example.run("wait 4", "book 1", "wait 0.5", "down pic1", "up", "show");
		// Takes the second word of each line that starts with "object ", so Equal fails on any
		// extra object and on a different order.
		string[] names = o.Split('\n').Where(l => l.StartsWith("object ")).Select(l => l.Split(' ')[1]).ToArray();
		Assert.Equal(new[] { "locker", "masker", "preload", "AndroidAndUnity", "keyMonitor" }, names);
		Assert.Contains("exchange name=dinosaur id=1 ", o);
		Assert.Contains("level=colorGame", o);
	}

	[Fact]
	public void bookEightTakesTheFirstBackgroundAndCloseShrinksThePanelBackToTheShelf() {
		string[] s = Example.run("wait 4", "book 8", "wait 0.5", "show", "down buttonClose", "up", "show", "wait 0.5", "show").Split("> show");
		Assert.Contains("sprite=ui:title8 ", s[1]);
		Assert.Contains("sprite=ui:coloring_sbg1 ", Example.line(s[1], "object panel_iner/bg "));
		Assert.Contains("sprite=dog:x8 ", s[1]);
		// the release closes it: mask off, locked, one frame (1/18) on the way back to the shelf point
		Assert.DoesNotContain("object book_mask ", s[2]);
		// From (0,0,-2) back towards (0,-2,0): y = -2/18 = -0.1111, z = -2 + 2/18 = -1.8889, and
		// the scale is 1 - 1/18 = 0.944.
		Assert.Contains("object panel_iner pos=(0.0000, -0.1111, -1.8889) local=(0.0000, -0.1111, -1.8889) rot=0.00 scale=0.944", s[2]);
		Assert.Contains("locked=yes", s[2]);
		Assert.DoesNotContain("object panel_iner", s[3]);
		Assert.Contains("receiver=panel_books", s[3]);
		Assert.Contains("locked=no", s[3]);
	}
}
