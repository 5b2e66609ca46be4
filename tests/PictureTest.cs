/*
 * Runs Example scripts against the in-process game and checks its printed trace: what saving,
 * sharing to QQ and closing the share panel do to the scene, the saved PNG, the back key in each
 * state, and the order of sound lines. Commands are echoed after "> ", show prints object dumps,
 * and platform calls print as android: and sound: lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The picture, the back key and the sound. In the collection of the in-process tests that touch UserData.
[Collection("engine")]
public class PictureTest {
	/// <summary>
	/// Opens the share panel by pressing and releasing buttonShare after four seconds, then waits
	/// two seconds for the panel to appear.
	/// </summary>
	const string open = "wait 4\ndown buttonShare\nup\nwait 2";
	/// <summary>
	/// The saving test swaps off for on to match the masker during the shot, and pic1 ends at
	/// renderer= so a test can append on or off.
	/// </summary>
	const string unmasked = "masker pos=(0.0000, 0.0000, -8.0000) local=(0.0000, 0.0000, -8.0000) rot=0.00 scale=1.000 renderer=off";
	const string resumed = "buttonShare pos=(2.6000, 4.3198, -1.0000) local=(2.6000, 2.6000, -1.0000) rot=0.00 scale=1.000 collider=on button=on";
	const string pic1 = "object Pic1 pos=(0.0000, 2.2000, -0.5000) local=(0.0000, 2.2000, -0.5000) rot=0.00 scale=1.000 renderer=";

	/// <summary>
	/// Splitting on the echoed show puts whatever comes before the first show in slot 0. Each later
	/// slot holds one dump plus whatever its following commands print before the next show.
	/// </summary>
	static string[] run(string commands) {
		return Example.run(commands.Split('\n')).Split("> show");
	}

	// The file named in the line that starts with the words given, up to its closing bracket.
	static string file(string o, string start) {
		// First throws if no line matches. When start ends in a comma and the line ends in
		// ,dir/a.png), the result is dir/a.png.
		string l = o.Split('\n').First(s => s.StartsWith(start));
		return l.Substring(start.Length, l.LastIndexOf(')') - start.Length);
	}

	[Fact]
	public void savingTakesThePictureThenResumesTheDrawing() {
		// Slot 1 holds the open panel and the output of the save press, slot 2 the scene 0.8
		// seconds later, and slot 3 the scene one second after that.
		string[] s = run(open + "\nshow\ndown buttonSave\nup\nwait 0.8\nshow\nwait 1\nshow");
		Assert.Contains("panel_share(Clone)/panel_move/buttonClose pos=(1.9400, 1.0000, -5.5000)", s[1]);
		Assert.Contains("receiver=panel_share(Clone)", s[1]);
		Assert.Contains("locked=no", s[1]);
		Assert.Contains(unmasked.Replace("off", "on"), s[1]);
		Assert.Contains("android: UTAGetDir()\nandroid: UTAshowProgress(正在截图)", s[1]);
		Assert.Contains("sound: screenShot", s[1]);
		Assert.True(File.Exists(file(s[1], "android: UTAshowToast(截图保存在：")));
		Assert.Contains(pic1 + "on", s[2]);
		Assert.Contains("panel_share(Clone)/panel_gear pos=(0.0000, 4.4000, -5.0000)", s[2]);
		// By this point the panel is gone, the picture is hidden, the masker is off and input is
		// back on inerCircleGO.
		Assert.DoesNotContain("panel_share(Clone)", s[3]);
		Assert.Contains(pic1 + "off", s[3]);
		Assert.Contains(unmasked, s[3]);
		Assert.Contains(resumed, s[3]);
		Assert.Contains("locked=no\nreceiver=inerCircleGO", s[3]);
	}

	[Fact]
	public void qqSharesAPngOfTheFramedRectangleWithItsType() {
		string o = Example.run((open + "\ndown buttonQQ\nup\nwait 1.5").Split('\n'));
		Assert.DoesNotContain("UTAshowToast", o);
		string path = file(o, "android: UTAopenSharePoint(1,AndroidAndUnity,");
		Assert.Equal(Example.picturesDir, Path.GetDirectoryName(path));
		// The file name is the local capture time, so it must parse in this format and fall within
		// the last two minutes.
		DateTime taken = DateTime.ParseExact(Path.GetFileName(path), "yyyyMMddHHmmss'.png'", null);
		Assert.InRange(taken, DateTime.Now.AddMinutes(-2), DateTime.Now);
		// p1 world (-3.2,-2.4) and p3 (3.2,1.6) are pixels (0,240) and (640,640); one pixel in from each.
		byte[] png = File.ReadAllBytes(path);
		// After the 8-byte signature, a 4-byte length and the IHDR tag, the width and height sit
		// as big-endian ints at offsets 16 and 20.
		Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
		Assert.Equal(639, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(399, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
	}

	[Fact]
	public void closingTakesNoPicture() {
		string o = Example.run((open + "\ndown buttonClose\nup\nwait 2\nshow").Split('\n'));
		Assert.DoesNotContain("UTAGetDir", o);
		Assert.DoesNotContain("log: ", o);
		Assert.DoesNotContain("panel_share(Clone)", o);
		Assert.Contains(unmasked, o);
		Assert.Contains(resumed, o);
		Assert.Contains("locked=no\nreceiver=inerCircleGO", o);
	}

	[Fact]
	public void theBackKeyOnTheDrawingAsksForTheExitAdButNotWhileLocked() {
		// Exactly one of the two escapes may produce the exit-ad call, and that call must directly
		// follow an echoed key line.
		string o = Example.run("wait 1", "key escape", "wait 3", "key escape");
		Assert.Equal(1, o.Split("UTAshowExitAD").Length - 1);
		Assert.Contains("> key escape\nandroid: UTAshowExitAD()", o);
	}

	[Fact]
	public void theBackKeyZoomsOutAndClosesTheSharePanelAndTheBookPanel() {
		// The script has three rounds, each ended by show: escape after a tap at (441, 440),
		// escape with the share panel open, and escape on book 3.
		string[] s = run("wait 4\ndown 441 440\nup\nwait 0.5\nkey escape\nwait 1\nshow\ndown buttonShare\nup\nwait 2\nkey escape\nwait 2\nshow\nbook 3\nwait 0.5\nkey escape\nwait 1\nshow");
		Assert.Contains("object panel_ban/panel_circle pos=(0.0000, -0.4000, 0.0000) local=(0.0000, 0.0000, 0.0000) rot=0.00 scale=1.000", s[1]);
		Assert.DoesNotContain("object mask ", s[1]);
		Assert.DoesNotContain("panel_share(Clone)", s[2]);
		Assert.Contains("receiver=inerCircleGO", s[2]);
		Assert.DoesNotContain("object panel_iner", s[3]);
		Assert.Contains("receiver=panel_books", s[3]);
		Assert.DoesNotContain("UTAGetDir", string.Concat(s));
		Assert.DoesNotContain("UTAshowExitAD", string.Concat(s));
	}

	[Fact]
	public void theDialTheShareButtonAndTheSharePanelsLoopReachTheSoundDevice() {
		string o = Example.run("wait 4", "down inerCollider", "move 156 816", "up", "wait 1", "down buttonShare", "up", "wait 2");
		// Joining the lines keeps their order, so the assert checks both the sequence and that no
		// other sound line appeared.
		string sounds = string.Join("|", o.Split('\n').Where(l => l.StartsWith("sound: ")));
		Assert.Equal("sound: rotation|sound: button|sound: share (loop)|sound: stop share", sounds);
	}

	[Fact]
	public void withEffectSoundOffNothingIsHeard() {
		TextWriter console = Console.Out;
		StringWriter heard = new StringWriter();
		try {
			// UserData and the console are shared, so the finally block restores them and the
			// listener volume for later tests.
			UserData.getInstance().EffectSound = 0;
			GameObject preload = new GameObject("preload");
			preload.AddComponent<AudioSource>();
			AudioManagerScript audio = preload.AddComponent<AudioManagerScript>();
			audio.buttonClip = new AudioClip("button");
			audio.shareClip = new AudioClip("share");
			PlayerLoop.start();
			AudioManagerScript.getInstance().setListener();
			Console.SetOut(heard);
			AudioManagerScript.getInstance().playButton();
			AudioManagerScript.getInstance().playShare(true);
			Assert.DoesNotContain("sound: ", heard.ToString());
			UserData.getInstance().EffectSound = 1;
			AudioManagerScript.getInstance().setListener();
			AudioManagerScript.getInstance().playButton();
			Assert.Contains("sound: button", heard.ToString());
		} finally {
			Console.SetOut(console);
			UserData.getInstance().EffectSound = 1;
			AudioListener.volume = 1;
		}
	}
}
