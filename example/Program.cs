// The host's part, as Unity's player: loads the drawing scene, runs frames (60 a second), reads one pointer
// command a line from standard input and prints what the screen would show (see the README).
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Vectrosity;

public static class Program {
	public static void Main() {
		// Invariant culture makes float.Parse read '.' as the decimal point and makes printed
		// numbers use it, whatever the machine's locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Scene.build();
		// start() awakens the scene just built, and the first frame runs Start on its awake,
		// enabled behaviours, so commands act on a scene that has already started.
		PlayerLoop.start();
		PlayerLoop.frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines beginning with # are skipped without echo.
			if (w.Length == 0 || w[0].StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			switch (w[0]) {
				case "down":
					// With two numbers the press lands at that pixel; with a name it lands on the
					// object's centre, or stays where the pointer was if no active object has that
					// name.
					Input.mousePosition = w.Length == 3 ? new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0) : centre(w[1]);
					// The stub's frame clears the press at its end, so each press is seen by one
					// frame only.
					Input.buttonDown = true;
					PlayerLoop.frame();
					break;
				case "move":
					Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
					PlayerLoop.frame();
					break;
				case "up":
					Input.buttonUp = true;
					PlayerLoop.frame();
					break;
				case "key":
					// Whatever follows the word key, the key sent is Escape.
					Input.keyDown = KeyCode.Escape;
					PlayerLoop.frame();
					break;
				case "wait":
					// Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, wait
					// 0.01 runs 1 (0.6 rounds up), wait 0 runs none.
					for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0; i--) {
						PlayerLoop.frame();
					}
					break;
				case "book":
					// as its shelf does
					Scene.panel_iner.SetActive(true);
					Scene.panel_iner.GetComponent<PanelIner>().init(new Vector3(0, -2, 0), int.Parse(w[1]));
					PlayerLoop.frame();
					break;
				case "show":
					show();
					break;
				default:
					Console.WriteLine("unknown command: " + w[0]);
					break;
			}
		}
	}

	// the pixel at the centre of the object NAME
	static Vector3 centre(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			Console.WriteLine("no active object " + name);
			return Input.mousePosition;
		}
		// Rounded to whole pixels: with the stub's 640x960 screen, an orthographicSize of 4.8 and
		// the camera at the origin, the world point (1, 0) lands at (420, 480).
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), 0);
	}

	/// <summary>
	/// Names joined by slashes from the root down, as root/child.
	/// </summary>
	static string path(Transform t) {
		return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
	}

	static void show() {
		foreach (GameObject go in PlayerLoop.scene) {
			// Inactive objects and those whose names begin with [ are left out of the listing.
			if (!go.activeInHierarchy || go.name.StartsWith("[")) {
				continue;
			}
			Transform t = go.transform;
			string s = "object " + path(t) + " pos=" + t.position + " local=" + t.localPosition + " rot=" + t.eulerAngles.z.ToString("0.00") + " scale=" + t.localScale.x.ToString("0.000");
			tk2dBaseSprite sp = go.GetComponent<tk2dBaseSprite>();
			if (sp != null) {
				s += (sp.Collection == null ? "" : " sprite=" + sp.Collection.spriteCollectionName + ":" + sp.CurrentSprite.name) + " color=" + sp.color;
			}
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (text != null) {
				s += " text=\"" + text.text + "\"";
			}
			Collider col = go.GetComponent<Collider>();
			if (col != null) {
				s += " collider=" + (col.enabled ? "on" : "off");
			}
			MeshRenderer r = go.GetComponent<MeshRenderer>();
			if (r != null) {
				s += " renderer=" + (r.enabled ? "on" : "off");
			}
			tk2dButton b = go.GetComponent<tk2dButton>();
			if (b != null) {
				s += " button=" + (b.enabled ? "on" : "off");
			}
			Console.WriteLine(s);
		}
		GameObject paint = GameObject.Find("panel_circle");
		if (paint != null) {
			Painter painter = paint.GetComponent<Painter>();
			Vector3 c = paint.transform.position;
			foreach (VectorLine line in painter.VectorLineList) {
				int n = 0;
				float near = float.MaxValue, far = 0;
				string colours = "";
				// For each drawn point: count it, track its least and greatest distance from the
				// panel's centre in the x-y plane (the Vector2 cast drops z), and append its
				// colour only when it differs from the last one appended, so red, red, blue, red
				// gives (255,0,0,255)>(0,0,255,255)>(255,0,0,255).
				for (int i = 0; i < line.drawn.Length; i++) {
					if (line.drawn[i]) {
						n++;
						float d = ((Vector2)(line.points3[i] - c)).magnitude;
						near = Math.Min(near, d);
						far = Math.Max(far, d);
						if (!colours.EndsWith(line.colors[i].ToString())) {
							colours += (colours == "" ? "" : ">") + line.colors[i];
						}
					}
				}
				// The colour shown is the last entry of colors; dist and drawn appear only when
				// some point is drawn.
				Console.WriteLine("line " + line.vectorObject.name + " colour=" + line.colors[line.colors.Length - 1] + " points=" + n
					+ (n > 0 ? " dist=" + near.ToString("0.000") + ".." + far.ToString("0.000") + " drawn=" + colours : ""));
			}
			Console.WriteLine("painter pathIndex=" + painter.pathIndex + " ROut=" + painter.ROut + " rIn=" + painter.rIn + " gears=" + painter.gearInerNum + "/" + painter.gearOuterNum + " CT=" + Exchange.CT);
		}
		PanelDown down = findComponent<PanelDown>();
		if (down != null) {
			Console.WriteLine("panel_down penColorNum=" + down.penColorNum + " bgColorNum=" + down.bgColorNum);
		}
		PanelTopDraw top = findComponent<PanelTopDraw>();
		if (top != null) {
			Console.WriteLine("panel_top inerNum=" + top.inerNum + " outerNum=" + top.outerNum);
		}
		Console.WriteLine("exchange name=" + Exchange.name + " id=" + Exchange.id + " isChangeGear=" + Exchange.isChangeGear);
		Console.WriteLine("locked=" + (LockScreen.getInstance().isLocking() ? "yes" : "no"));
		GameObject receiver = keyMonitor.getInstance().CurrentReceiver;
		Console.WriteLine("receiver=" + (receiver == null ? "none" : receiver.name));
		Console.WriteLine("level=" + (Application.loadedLevelName == "" ? "drawing" : Application.loadedLevelName));
	}

	/// <summary>
	/// Returns the first match in build order; unlike the listing in show, it does not skip
	/// inactive objects.
	/// </summary>
	static T findComponent<T>() where T : Component {
		foreach (GameObject go in PlayerLoop.scene) {
			T c = go.GetComponent<T>();
			if (c != null) {
				return c;
			}
		}
		return null;
	}
}
