// The drawing scene as Unity would load it: each object with the components and field values the scripts expect.
// Objects are named after the fields that the code fills with them. Sprites have no art: a name and a size.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static builder whose build makes the whole scene in one pass. Each small helper adds one object
/// or component and returns it, so build can set its fields in the same statement. Only panel_iner
/// and the two sprite collections outlive build as fields.
/// </summary>
public static class Scene {
	/// <summary>
	/// The colouring-book panel that bookPanel builds and leaves inactive. This field is the way to
	/// reach it afterwards, since GameObject.Find skips inactive objects.
	/// </summary>
	public static GameObject panel_iner;

	/// <summary>
	/// Filled at the start of build, before any sprite call, because sprite looks names up in
	/// whichever collection it is given.
	/// </summary>
	static tk2dSpriteCollectionData gears, ui;

	/// <summary>
	/// Places the object at a local position under parent, or at the root when parent is null,
	/// where local and world position coincide. z defaults to 0, and a smaller z is nearer the
	/// camera at z -10.
	/// </summary>
	static GameObject obj(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			// Parenting comes before setting localPosition. Unity keeps the world position when
			// the parent changes, so the reverse order would leave the object offset by the
			// parent's position.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Every name passed in this file is one listed when that collection was made in build or
	/// bookPanel.
	/// </summary>
	static tk2dSprite sprite(GameObject go, tk2dSpriteCollectionData collection, string name) {
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.SetSprite(collection, name);
		return s;
	}

	/// <summary>
	/// The 0.1 depth gives the flat collider some thickness along z, the axis the camera's rays
	/// travel.
	/// </summary>
	static BoxCollider box(GameObject go, float w, float h) {
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 0.1f);
		return b;
	}

	/// <summary>
	/// The button sends message to target when the pointer is released over this object's collider,
	/// so every call here also puts a box on the same object.
	/// </summary>
	static tk2dButton button(GameObject go, GameObject target, string message) {
		tk2dButton b = go.AddComponent<tk2dButton>();
		b.targetObject = target;
		b.messageName = message;
		return b;
	}

	/// <summary>
	/// Sets the same size field that tk2dSprite.refleshMeshCollider copies from the current sprite,
	/// here with zero depth.
	/// </summary>
	static MeshCollider mesh(GameObject go, float w, float h) {
		MeshCollider m = go.AddComponent<MeshCollider>();
		m.size = new Vector3(w, h, 0);
		return m;
	}

	/// <summary>
	/// Names count from 1 while indexes count from 0: row("inerR", p, 16, false) gives inerR1 at
	/// index 0 up to inerR16 at index 15, all at the parent's origin.
	/// </summary>
	static GameObject[] row(string name, GameObject parent, int count, bool active) {
		GameObject[] r = new GameObject[count];
		for (int i = 0; i < count; i++) {
			r[i] = obj(name + (i + 1), parent, 0, 0);
			r[i].SetActive(active);
		}
		return r;
	}

	/// <summary>
	/// Builds square entries of side size. A sprite's id is its place in names, which is what
	/// GetSpriteIdByName returns.
	/// </summary>
	static tk2dSpriteCollectionData collection(string name, float size, params string[] names) {
		tk2dSpriteDefinition[] d = new tk2dSpriteDefinition[names.Length];
		for (int i = 0; i < names.Length; i++) {
			d[i] = new tk2dSpriteDefinition(names[i], new Vector3(size, size, 0));
		}
		return new tk2dSpriteCollectionData(name, d);
	}

	public static void build() {
		// gear sprites, sized by their teeth
		int[] teeth = { 24, 30, 32, 36, 40, 45, 48, 50, 52, 56, 60, 63, 64, 72, 75, 80, 84, 96, 105 };
		tk2dSpriteDefinition[] g = new tk2dSpriteDefinition[teeth.Length];
		for (int i = 0; i < teeth.Length; i++) {
			// The side is teeth × 0.04, so gear40 is 1.6 square and gear105 is 4.2. These are the
			// sizes given below to the mesh colliders of the inner and outer gears.
			g[i] = new tk2dSpriteDefinition("gear" + teeth[i], new Vector3(teeth[i] * 0.04f, teeth[i] * 0.04f, 0));
		}
		gears = new tk2dSpriteCollectionData("gears", g);
		// Every ui entry is 1 by 1.
		ui = collection("ui", 1, "hide1", "hide2", "easeT1", "easeT2", "dot", "spark", "arrow", "button",
			"title1", "title2", "title3", "title4", "title5", "title6", "title7", "title8",
			"coloring_sbg1", "coloring_sbg2", "coloring_sbg3", "coloring_sbg4", "coloring_sbg5", "coloring_sbg6", "coloring_sbg7");

		GameObject cam = obj("Main Camera", null, 0, 0, -10);
		// Tagged so that Camera.main finds it, since tk2dButton casts its pointer rays from
		// Camera.main.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		GameObject locker = obj("locker", null, 0, 0, -9);
		locker.tag = "locker";
		// At z -9 this full-screen box is nearer the camera than any other collider. Once enabled,
		// it takes every pointer ray, and no button finds itself under the pointer, so it starts
		// disabled.
		box(locker, 6.4f, 9.6f).enabled = false;
		locker.AddComponent<Itself>();

		GameObject masker = obj("masker", null, 0, 0, -8);
		masker.tag = "masker";
		masker.AddComponent<MeshRenderer>().enabled = false;
		masker.AddComponent<ItselfMask>();

		GameObject preload = obj("preload", null, 0, 0);
		preload.AddComponent<PreLoad>();
		// The AudioSource must come before AudioManagerScript. Unity runs Awake inside
		// AddComponent on an active object, and that Awake fetches the AudioSource.
		preload.AddComponent<AudioSource>();
		AudioManagerScript audio = preload.AddComponent<AudioManagerScript>();
		audio.buttonClip = new AudioClip("button");
		audio.rotationClip = new AudioClip("rotation");
		audio.shareClip = new AudioClip("share");
		audio.screenShotClip = new AudioClip("screenShot");

		GameObject android = obj("AndroidAndUnity", null, 0, 0);
		android.tag = "Android";
		android.AddComponent<AndroidUnityInteraction>();
		android.AddComponent<Itself>();

		obj("keyMonitor", null, 0, 0).AddComponent<ItselfKeyMonitor>();

		// These are the four points passed to PanelDraw. x ±3.2 is half the 6.4 width used by the
		// full-screen boxes.
		GameObject pL1 = obj("pL1", null, -3.2f, 1.6f);
		GameObject pR1 = obj("pR1", null, 3.2f, 1.6f);
		GameObject pL2 = obj("pL2", null, -3.2f, -2.4f);
		GameObject pR2 = obj("pR2", null, 3.2f, -2.4f);
		GameObject panel_pureBG = obj("panel_pureBG", null, 0, 0, 5);
		// 51/255 is 0.2 in each channel, an opaque dark grey; the three-argument Color has alpha
		// 1.
		panel_pureBG.AddComponent<tk2dSlicedSprite>().color = new Color(51f / 255f, 51f / 255f, 51f / 255f);
		GameObject panel_line = obj("panel_line", null, 0, 0);
		// Starts inactive and is handed to MoveCircle as its mask.
		GameObject mask = obj("mask", null, 0, 0, -0.5f);
		mask.SetActive(false);

		// the pen-dot prefab
		GameObject dot = obj("dot", null, 0, 0);
		dot.tag = "dot";
		box(dot, 0.14f, 0.14f);
		// The visible part of the dot is a child named color, whose sprite starts fully
		// transparent at alpha 0.
		sprite(obj("color", dot, 0, 0), ui, "dot").color = new Color(1, 1, 1, 0);
		PlayerLoop.prefab(dot);

		// the drawing: the fixed gear's centre is Painter's own position
		GameObject panel_ban = obj("panel_ban", null, 0, 0);
		PanelDraw draw = panel_ban.AddComponent<PanelDraw>();
		GameObject panel_circle = obj("panel_circle", panel_ban, 0, 0);
		// Painter sits on panel_circle, the common parent of both gears, so both gears share its
		// origin.
		Painter painter = panel_circle.AddComponent<Painter>();
		GameObject outerCircleGO = obj("outerCircleGO", panel_circle, 0, 0);
		// z 1 puts the inner gear behind the outer gear at z 0, as seen from the camera.
		GameObject inerCircleGO = obj("inerCircleGO", panel_circle, 0, 0, 1);
		inerCircleGO.tag = "iner";
		sprite(inerCircleGO, gears, "gear40");
		// 1.6 matches gear40 at 40 × 0.04.
		mesh(inerCircleGO, 1.6f, 1.6f);
		MoveCircle move = inerCircleGO.AddComponent<MoveCircle>();
		// MoveCircle starts with an empty dot list and the dot object to copy.
		move.dotArray = new List<GameObject>();
		move.dotInstantiate = dot;
		move.mask = mask;
		// huohua and both arrows ride on the inner gear at z -0.2, just in front of it. The arrows
		// start hidden.
		move.huohua = obj("huohua", inerCircleGO, 0, 0, -0.2f);
		move.huohua.AddComponent<MeshRenderer>().enabled = false;
		move.arrow1 = obj("arrow1", inerCircleGO, 0, 0, -0.2f);
		move.arrow1.SetActive(false);
		move.arrow2 = obj("arrow2", inerCircleGO, 0, 0, -0.2f);
		move.arrow2.SetActive(false);
		sprite(outerCircleGO, gears, "gear105");
		// 4.2 matches gear105 at 105 × 0.04.
		mesh(outerCircleGO, 4.2f, 4.2f);
		outerCircleGO.AddComponent<StaticCircle>();
		painter.panel_line = panel_line;
		painter.targetR = inerCircleGO;
		painter.staticR = outerCircleGO;
		draw.pL1 = pL1;
		draw.pR1 = pR1;
		draw.pL2 = pL2;
		draw.pR2 = pR2;
		// paint and panel_circle are the same object.
		draw.paint = panel_circle;
		draw.inerCircle = inerCircleGO;
		draw.outerCircle = outerCircleGO;
		draw.panel_circle = panel_circle;

		// the bottom panel: pen and background colour wheels, eraser
		GameObject panel_down = obj("panel_down", null, 0, 0);
		PanelDown down = panel_down.AddComponent<PanelDown>();
		// With panel_down at the origin, p1 lands on pL2's position (-3.2, -2.4).
		down.p1 = obj("p1", panel_down, -3.2f, -2.4f);
		down.p1.tag = "p1";
		down.erweima = obj("erweima", panel_down, 2.6f, -4.5f);
		down.panel_uigears = obj("panel_uigears", panel_down, 0, 0);
		down.penColorSE = obj("penColorSE", down.panel_uigears, -2, -3.7f);
		// Each colour control is a pair at one x, y: the SE object, and nearer the camera at z -1,
		// the clickable one. penColor takes a mesh collider and bgColor a box.
		down.penColor = obj("penColor", down.panel_uigears, -2, -3.7f, -1);
		// No target or message is set, so this button only raises its ButtonDownEvent and
		// ButtonUpEvent.
		down.penColor.AddComponent<tk2dButton>();
		mesh(down.penColor, 1.6f, 1.6f);
		down.bgColorSE = obj("bgColorSE", down.panel_uigears, 2, -3.7f);
		down.bgColor = obj("bgColor", down.panel_uigears, 2, -3.7f, -1);
		down.bgColor.AddComponent<tk2dButton>();
		box(down.bgColor, 1.6f, 1.6f);
		// The eraser object is named title. Its release sends onEaser to panel_down, where
		// PanelDown sits.
		down.easer = obj("title", down.panel_uigears, 0, -3.9f, -1);
		sprite(down.easer, ui, "easeT1");
		button(down.easer, panel_down, "onEaser");
		box(down.easer, 0.9f, 0.9f);
		down.easerAnima = obj("easerAnima", down.panel_uigears, 0, -3.9f, -0.5f);
		down.easerAnima.AddComponent<tk2dSpriteAnimator>();
		down.fenbi1 = obj("fenbi1", down.panel_uigears, -0.8f, -4.4f);
		down.fenbi2 = obj("fenbi2", down.panel_uigears, 0.8f, -4.4f);

		// the top gears, with the gear-size dials, share and eye
		GameObject panel_uigear = obj("panel_uigear", null, 0, 1.7198f);
		PanelUIGear uigear = panel_uigear.AddComponent<PanelUIGear>();
		// The five gears mirror about x 0 at ±2.8, ±2.2 and 0. Each has an s twin at the same spot
		// at z 0.1, just behind it.
		uigear.gear1 = obj("gear1", panel_uigear, -2.8f, 0.4f);
		uigear.gear2 = obj("gear2", panel_uigear, -2.2f, 0.6f);
		uigear.gear3 = obj("gear3", panel_uigear, 0, 0.5f);
		uigear.gear4 = obj("gear4", panel_uigear, 2.2f, 0.6f);
		uigear.gear5 = obj("gear5", panel_uigear, 2.8f, 0.4f);
		uigear.gear1s = obj("gear1s", panel_uigear, -2.8f, 0.4f, 0.1f);
		uigear.gear2s = obj("gear2s", panel_uigear, -2.2f, 0.6f, 0.1f);
		uigear.gear3s = obj("gear3s", panel_uigear, 0, 0.5f, 0.1f);
		uigear.gear4s = obj("gear4s", panel_uigear, 2.2f, 0.6f, 0.1f);
		uigear.gear5s = obj("gear5s", panel_uigear, 2.8f, 0.4f, 0.1f);
		uigear.z1 = obj("z1", panel_uigear, -0.8f, 0.2f);
		// 10 and 350 degrees are mirror tilts of ±10 about z.
		uigear.z1.transform.localEulerAngles = new Vector3(0, 0, 10);
		uigear.z2 = obj("z2", panel_uigear, 0.8f, 0.2f);
		uigear.z2.transform.localEulerAngles = new Vector3(0, 0, 350);

		GameObject panel_top = obj("panel_top", null, 0, 0);
		PanelTopDraw top = panel_top.AddComponent<PanelTopDraw>();
		// PanelTopDraw sits on panel_top, but its gears, colliders, rows and buttons are children
		// of panel_uigear and move with it.
		top.inerCircle = obj("inerCircle", panel_uigear, -1.6f, 1.6f);
		top.inerCircleS = obj("inerCircleS", panel_uigear, -1.6f, 1.6f, 0.1f);
		top.inerCollider = obj("inerCollider", panel_uigear, -1.6f, 1.6f, -1);
		top.inerCollider.AddComponent<tk2dButton>();
		mesh(top.inerCollider, 1.6f, 1.6f);
		top.outerCircle = obj("outerCircle", panel_uigear, 1.6f, 1.6f);
		top.outerCircleS = obj("outerCircleS", panel_uigear, 1.6f, 1.6f, 0.1f);
		top.outerCollider = obj("outerCollider", panel_uigear, 1.6f, 1.6f, -1);
		top.outerCollider.AddComponent<tk2dButton>();
		mesh(top.outerCollider, 1.6f, 1.6f);
		// Reads inerNum from the PanelTopDraw just added, so its starting value must lie in 1..16,
		// and outerNum in 1..18, or the index throws. For example, inerNum 4 shows inerR4 at index
		// 3.
		top.inerR = row("inerR", panel_uigear, 16, false);
		top.inerR[top.inerNum - 1].SetActive(true);
		top.outerR = row("outerR", panel_uigear, 18, false);
		top.outerR[top.outerNum - 1].SetActive(true);
		top.buttonShare = obj("buttonShare", panel_uigear, 2.6f, 2.6f, -1);
		// Share and eye send onShare and onEye to panel_top. At z -1 they sit in front of
		// panel_uigear's other children.
		button(top.buttonShare, panel_top, "onShare");
		box(top.buttonShare, 0.8f, 0.8f);
		top.buttonEye = obj("buttonEye", panel_uigear, -2.6f, 2.6f, -1);
		sprite(top.buttonEye, ui, "hide1");
		button(top.buttonEye, panel_top, "onEye");
		box(top.buttonEye, 0.8f, 0.8f);
		top.fenbi1 = obj("fenbi1", panel_uigear, -1.6f, 0.6f);
		top.fenbi2 = obj("fenbi2", panel_uigear, 1.6f, 0.6f);
		top.p3 = obj("p3", panel_top, 3.2f, 1.6f);
		top.p3.tag = "p3";
		top.title = obj("title_top", panel_top, 0, 4.5f);
		top.panel_pureBG = panel_pureBG;
		top.panel_ban = panel_ban;
		top.inerCircleGO = inerCircleGO;
		top.outerCircleGO = outerCircleGO;
		// The share panel is built once as a prefab and handed to PanelTopDraw.
		top.panel_share = sharePanel();

		// the opening
		GameObject home = obj("home", null, 0, 0, -3);
		HomeControl hc = home.AddComponent<HomeControl>();
		hc.dot = obj("dot", home, 0, 0);
		hc.dot2 = obj("dot2", home, 0, 0);
		// Four sparks sit 0.5 out along the axes on dot, and four more sit at the diagonals ±0.5
		// on dot2.
		hc.huohua1 = obj("huohua1", hc.dot, 0.5f, 0);
		hc.huohua2 = obj("huohua2", hc.dot, -0.5f, 0);
		hc.huohua3 = obj("huohua3", hc.dot, 0, 0.5f);
		hc.huohua4 = obj("huohua4", hc.dot, 0, -0.5f);
		hc.huohua5 = obj("huohua5", hc.dot2, 0.5f, 0.5f);
		hc.huohua6 = obj("huohua6", hc.dot2, -0.5f, 0.5f);
		hc.huohua7 = obj("huohua7", hc.dot2, 0.5f, -0.5f);
		hc.huohua8 = obj("huohua8", hc.dot2, -0.5f, -0.5f);
		hc.bg1 = obj("bg1", home, 0, 0, 1);
		hc.bg2 = obj("bg2", home, 0, 0, 1);
		hc.sp1 = obj("sp1", home, 0, 0, -0.1f);
		sprite(hc.sp1, ui, "spark");
		hc.sp2 = obj("sp2", home, 0, 0, -0.1f);
		hc.panel_boom = obj("panel_boom", home, 0, 0);
		hc.panelTopIncome = panel_uigear;
		hc.panelDownIncome = panel_down;
		hc.moveR = inerCircleGO;
		hc.staticR = outerCircleGO;

		GameObject pic1 = obj("Pic1", null, 0, 2.2f, -0.5f);
		pic1.tag = "Pic1";
		pic1.AddComponent<MeshRenderer>().enabled = false;
		GameObject pic2 = obj("Pic2", null, 0, -2.9f, -0.5f);
		pic2.tag = "Pic2";
		pic2.AddComponent<MeshRenderer>().enabled = false;

		// Built last, because it needs ui, which is set at the top of build.
		bookPanel();
	}

	// the share panel, a prefab that onShare clones
	static GameObject sharePanel() {
		// At z -5, the full-screen box stands in front of the drawing, so pointer rays over the
		// panel stop here rather than at the buttons behind it.
		GameObject panel = obj("panel_share", null, 0, 0, -5);
		PanelShare share = panel.AddComponent<PanelShare>();
		box(panel, 6.4f, 9.6f);
		share.panel_gear = obj("panel_gear", panel, 0, 4.4f);
		share.gear1 = obj("gear1", share.panel_gear, -1, 0);
		share.gear2 = obj("gear2", share.panel_gear, 0, 0);
		share.gear3 = obj("gear3", share.panel_gear, 1, 0);
		share.gear1s = obj("gear1s", share.panel_gear, -1, 0, 0.1f);
		share.gear2s = obj("gear2s", share.panel_gear, 0, 0, 0.1f);
		share.gear3s = obj("gear3s", share.panel_gear, 1, 0, 0.1f);
		share.gear4 = obj("gear4", share.panel_gear, 2, 0);
		share.panel_move = obj("panel_move", panel, 0, 2.53f);
		string[] names = { "buttonSave", "buttonQQ", "buttonWeChat", "buttonFriend" };
		string[] messages = { "onSave", "onQQ", "onWeChat", "onFriend" };
		for (int i = 0; i < names.Length; i++) {
			// x = -2.1 + 1.4i gives -2.1, -0.7, 0.7 and 2.1. At local z -0.5 the buttons sit at
			// world z -5.5, nearer than the panel's own box at -5, so rays reach them first.
			GameObject b = obj(names[i], share.panel_move, -2.1f + 1.4f * i, -1, -0.5f);
			// Button i sends messages[i] to the share panel, so names and messages must keep the
			// same length and order.
			button(b, panel, messages[i]);
			box(b, 1, 1);
		}
		share.lightL = obj("lightL", share.panel_move, -2, 1);
		share.lightL.SetActive(false);
		share.lightR = obj("lightR", share.panel_move, 2, 1);
		share.lightR.SetActive(false);
		share.buttonClose = obj("buttonClose", share.panel_move, 1.52f, 1, -0.5f);
		button(share.buttonClose, panel, "onClose");
		box(share.buttonClose, 0.6f, 0.6f);
		share.screenShotGO = obj("screenShotGO", share.panel_move, 0, 0);
		PlayerLoop.prefab(panel);
		return panel;
	}

	// the colouring-book panel, opened from the shelf panel_books
	static void bookPanel() {
		// panel_books is made without keeping a reference and found again by name below. Find
		// works there because it is still active.
		obj("panel_books", null, 0, 0, 2);
		GameObject book_mask = obj("book_mask", null, 0, 0, -1.5f);
		book_mask.SetActive(false);
		panel_iner = obj("panel_iner", null, 0, 0, -2);
		PanelIner iner = panel_iner.AddComponent<PanelIner>();
		box(panel_iner, 6.4f, 9.6f);
		iner.mask = book_mask;
		iner.panel_books = GameObject.Find("panel_books");
		string[] books = { "dinosaur", "car", "animal", "fruit", "cat", "dog", "kid", "girl" };
		tk2dSpriteCollectionData[] c = new tk2dSpriteCollectionData[books.Length];
		for (int i = 0; i < books.Length; i++) {
			// Each book has entries x1..x8 of side 1.2. The names are the same in every book, so a
			// name is found in whichever book a sprite points at.
			c[i] = collection(books[i], 1.2f, "x1", "x2", "x3", "x4", "x5", "x6", "x7", "x8");
		}
		iner.dinosaur = c[0];
		iner.car = c[1];
		iner.animal = c[2];
		iner.fruit = c[3];
		iner.cat = c[4];
		iner.dog = c[5];
		iner.kid = c[6];
		iner.girl = c[7];
		iner.title = obj("book_title", panel_iner, 0, 4, -0.1f);
		sprite(iner.title, ui, "title1");
		iner.bg = obj("bg", panel_iner, 0, 0, 0.1f);
		sprite(iner.bg, ui, "coloring_sbg1");
		iner.panel1 = obj("panel1", panel_iner, 0, 0, -0.1f);
		iner.panel2 = obj("panel2", panel_iner, 5, 0, -0.1f);
		iner.pic = new GameObject[8];
		// Eight pictures, four per page: panel1 is centred, and panel2 is at x 5, beyond the
		// screen's 3.2 half-width.
		for (int i = 0; i < 8; i++) {
			GameObject page = i < 4 ? iner.panel1 : iner.panel2;
			// Even i goes left at -1.2 and odd i goes right. i % 4 below 2 goes up. So i = 2 lands
			// at (-1.2, -1.2) on panel1, and i = 5 at (1.2, 1.2) on panel2.
			iner.pic[i] = obj("pic" + (i + 1), page, i % 2 == 0 ? -1.2f : 1.2f, i % 4 < 2 ? 1.2f : -1.2f, -0.1f);
			// All pictures start on the dinosaur sprites, picture i+1 using x(i+1), and they send
			// on1..on8 to panel_iner.
			sprite(iner.pic[i], c[0], "x" + (i + 1));
			button(iner.pic[i], panel_iner, "on" + (i + 1));
			box(iner.pic[i], 1.2f, 1.2f);
		}
		iner.buttonL = obj("buttonL", panel_iner, -2.4f, -3.5f, -0.2f);
		sprite(iner.buttonL, ui, "arrow");
		button(iner.buttonL, panel_iner, "onL");
		box(iner.buttonL, 0.8f, 0.8f);
		iner.buttonR = obj("buttonR", panel_iner, 2.4f, -3.5f, -0.2f);
		sprite(iner.buttonR, ui, "arrow");
		button(iner.buttonR, panel_iner, "onR");
		box(iner.buttonR, 0.8f, 0.8f);
		iner.num = obj("num", panel_iner, 0, -3.5f, -0.2f);
		iner.num.AddComponent<tk2dTextMesh>();
		GameObject close = obj("buttonClose", panel_iner, 2.6f, 4, -0.2f);
		button(close, panel_iner, "onClose");
		box(close, 0.6f, 0.6f);
		// Deactivated last, after Find has run and every child exists. The children stay inactive
		// along with it.
		panel_iner.SetActive(false);
	}
}
