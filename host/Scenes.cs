// The engine's scenes, built in code: just the objects, names, tags, components and Inspector
// values that the scripts look up. Missing art and sound are blank placeholders.
using System;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Each builder runs only when Engine.LoadScene gets its name, so these names must match those
	/// passed to LoadScene or Application.LoadLevel. A name that is not registered makes
	/// LoadScene's dictionary lookup throw KeyNotFoundException.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("Interfaces", interfaces);
		Engine.RegisterScene("Main", main);
		Engine.RegisterScene("GameMain", gameMain);
	}

	/// <summary>
	/// With a null parent the object is a scene root, and Engine.Find can start a path from it;
	/// otherwise the position is local to the parent.
	/// </summary>
	static GameObject obj(string name, GameObject parent, float x, float y, float z, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static GameObject obj(string name, GameObject parent, params Type[] components) {
		return obj(name, parent, 0f, 0f, 0f, components);
	}

	/// <summary>
	/// Sizes are full extents. A trigger box gives an overlap volume, and a non-trigger box a solid
	/// collider; the same object is returned, so calls nest around obj.
	/// </summary>
	static GameObject box(GameObject go, float sx, float sy, float sz, bool trigger) {
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main searches for, and the listed components are added
	/// before the Camera.
	/// </summary>
	static GameObject camera(string name, float x, float y, float z, params Type[] components) {
		GameObject go = obj(name, null, x, y, z, components);
		go.AddComponent<Camera>();
		go.tag = "MainCamera";
		return go;
	}

	static GameObject ground() {
		// The slab is 400 by 400 and one unit thick, centred at y -0.5, so its top face lies at y
		// 0.
		return box(obj("ground", null, 0f, -0.5f, 0f), 400f, 1f, 400f, false);
	}

	static void interfaces() {
		camera("Camera", 0f, 0f, -10f);
		// Objects here are reached by path, such as UI/Panel_Mode/Mode/Mode_3 or UI/Popup/Label,
		// by the host's send and show commands.
		GameObject ui = obj("UI", null);
		GameObject panel = obj("Panel_Mode", ui, typeof(UIPanel), typeof(Animation));
		GameObject mode = obj("Mode", panel);
		for (int i = 0; i < 5; i++)
			obj("Mode_" + i, mode, typeof(UIButton));
		obj("PlayButton", obj("Extra", panel), typeof(UIButton));
		GameObject popup = obj("Popup", ui, typeof(UIPanel));
		obj("Label", popup, typeof(UILabel));
		obj("Abort", popup, typeof(UIButton));
		obj("Incoming", ui, typeof(UIPanel));
		ui.AddComponent<UIMain>();
	}

	// A mark that crossGenerator shows where the ball went in or was stopped.
	static GameObject mark(string name, GameObject parent) {
		return obj(name, parent, typeof(MeshRenderer), typeof(Animation));
	}

	static void main() {
		ground();
		// The ball sits at y 0.5 above the ground's top. TargetCheck compares the entering
		// collider against the ball tag.
		GameObject ball = obj("ball", null, 0f, 0.5f, 0f, typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer), typeof(Kicker));
		ball.tag = "ball";
		GameObject forCalc = obj("forCalc", null);
		forCalc.transform.localScale = new Vector3(10f, 20f, 1f);
		obj("startCam", null, 0f, 10f, -6f);
		obj("camEndPos", null, 0f, 3f, -6f);
		GameObject camTarget = obj("camTarget", null, 0f, 4f, 8f);

		GameObject goalDoor = obj("goalDoor", null, 0f, 0f, 20f);
		obj("Box02", goalDoor);
		// The mouth is 17 wide and 6 high; the goal line's trigger lies behind the posts' plane, so
		// a ball meets the keeper and every bonus before it scores.
		GameObject cross = box(obj("Cross", goalDoor, 0f, 3f, 0f), 17f, 6f, 0.5f, true);
		crossGenerator goalCg = cross.AddComponent<crossGenerator>();
		goalCg.crossPf = mark("mark", cross);
		goalCg.crossBlock = mark("blockMark", cross);
		// In the goal's frame, the goal trigger spans z 0 to 1, behind the cross trigger's -0.25
		// to 0.25, with the same 17 by 6 mouth.
		GameObject goal = box(obj("goal", goalDoor, 0f, 3f, 0.5f, typeof(goalShoot)), 17f, 6f, 1f, true);
		goal.AddComponent<goalHandler>().ball = ball;
		// Post centres at x ±8.75 with width 0.5 leave inner edges at ±8.5, which gives the
		// mouth's 17. Each post stands from y 0 to 6.5.
		box(obj("postL", goalDoor, -8.75f, 3.25f, 0f, typeof(FrameCollider)), 0.5f, 6.5f, 0.5f, false);
		box(obj("postR", goalDoor, 8.75f, 3.25f, 0f, typeof(FrameCollider)), 0.5f, 6.5f, 0.5f, false);
		// The bar spans y 6 to 6.5, on top of the 6 high mouth, and x -9 to 9, over both posts'
		// outer edges.
		box(obj("bar", goalDoor, 0f, 6.25f, 0f, typeof(FrameCollider)), 18f, 0.5f, 0.5f, false);

		// The keeper stands at z 17, 3 in front of the goal line at z 20. Its body box below spans
		// y 0 to 3 and is tagged keeper like the root.
		GameObject keeper = obj("keeper", null, 0f, 0f, 17f, typeof(Animation));
		keeper.tag = "keeper";
		goalKeeper gk = keeper.AddComponent<goalKeeper>();
		gk.ball = ball.transform;
		gk.enabled = true;
		crossGenerator keeperCg = keeper.AddComponent<crossGenerator>();
		keeperCg.crossPf = mark("mark", keeper);
		keeperCg.crossBlock = mark("blockMark", keeper);
		obj("Bip001", keeper);
		box(obj("body", keeper, 0f, 1.5f, 0f, typeof(keeperCollision)), 1.6f, 3f, 0.6f, false).tag = "keeper";

		GameObject hit = obj("ArcadeHittest", null, typeof(InitScoreHitCheck));
		// Each target spans 5.5 to 7.5 out from the centre line and y 3.5 to 5.5. That is inside
		// the mouth's 8.5 half-width and 6 height, and 2 in front of it at z 18.
		box(obj("a3", hit, -6.5f, 4.5f, 18f, typeof(MeshRenderer)), 2f, 2f, 0.4f, true);
		box(obj("b3", hit, 6.5f, 4.5f, 18f, typeof(MeshRenderer)), 2f, 2f, 0.4f, true);

		GameObject wall = obj("wall", null, 0f, 0f, 10f);
		wallPlayer wp = wall.AddComponent<wallPlayer>();
		// reset stands the players from half the ball's x outward, up to 9 away: room for all five,
		// each more than 2 from the others.
		wp.randomXLimit = 9f;
		wp.randomZLimit = GameStatic.WALL_PLAYER_GAP;
		// The player templates end as inactive scene roots, so LoadScene wakes none of their
		// components, while Engine.Find still reaches them.
		wp.PlayerPrefabs = new UnityEngine.Object[] { obj("changfa", null, typeof(Animation)), obj("gt", null, typeof(Animation)) };
		foreach (GameObject player in wp.PlayerPrefabs) {
			box(obj("body", player, 0f, 1f, 0f), 1.6f, 3f, 0.6f, false);
			player.SetActive(false);
		}

		GameObject limit = obj("padLimit", null);
		// The corners span x -6 to 6 and y 1.5 to 4.5 in the plane z 18. Both movers below get
		// this same object.
		obj("TL", limit, -6f, 4.5f, 18f);
		obj("TR", limit, 6f, 4.5f, 18f);
		obj("BL", limit, -6f, 1.5f, 18f);
		obj("BR", limit, 6f, 1.5f, 18f);
		GameObject multiplys = obj("multiplys", null, 0f, 3f, 18f);
		multipadMover mm = multiplys.AddComponent<multipadMover>();
		mm.limitObj = limit;
		mm.hasChild = true;
		box(obj("x5", multiplys, typeof(MeshRenderer)), 2f, 2f, 0.4f, true);
		box(obj("x10", multiplys, typeof(MeshRenderer)), 2f, 2f, 0.4f, true);
		obj("Label", multiplys, typeof(UILabel));
		GameObject timeBonus = obj("TimeBonus", null, 0f, 3f, 18f);
		timeBonus.AddComponent<multipadMover>().limitObj = limit;
		box(obj("bonus", timeBonus, typeof(MeshRenderer), typeof(OnTimeBonus)), 1.5f, 1.5f, 0.4f, true);
		// reset puts the board 3 to 6 to either side: all of it inside the mouth.
		GameObject board = obj("TargetBoard", null, 0f, 2.5f, 18.4f);
		board.AddComponent<TargetMover>().distance = 6f;
		// The layers' names match the cases TargetCheck switches on. Back is 4 wide at z 18.8,
		// middle 2.5 wide at 18.6 and front 1 wide at 18.4.
		box(obj("back", board, 0f, 0f, 0.4f, typeof(MeshRenderer)), 4f, 4f, 0.2f, true);
		box(obj("middle", board, 0f, 0f, 0.2f, typeof(MeshRenderer)), 2.5f, 2.5f, 0.2f, true);
		box(obj("front", board, typeof(MeshRenderer)), 1f, 1f, 0.2f, true);
		obj("Label", obj("ScoreBoard", null, typeof(ScoreBoard)), typeof(UILabel));

		SoundManager sm = obj("sfxManager", null).AddComponent<SoundManager>();
		// Each clip is blank except for its name. puan30, puan60 and puan90 are among the names
		// TargetCheck passes to PlaySfx.
		string[] sounds = { "crowd_normal", "whisp_finish", "whisp_long", "whisp_short", "gol_1", "gol_2", "miss", "kicks", "blocks", "puan30", "puan60", "puan90" };
		sm.acList = new AudioClip[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
			sm.acList[i] = new AudioClip { name = sounds[i] };

		hud(obj("HUDRoot", null));
		obj("UICamera", null, typeof(Camera), typeof(UICamera), typeof(UICameraAdjustor));

		// The main camera comes last, so that its scripts start after the scene's.
		GameObject cam = camera("Main Camera", 0f, 3f, -6f, typeof(Main), typeof(Clickmove), typeof(SmoothFollow2), typeof(SmoothLookAt), typeof(HUD), typeof(drawLine));
		// The references are set before any Awake runs, because LoadScene wakes components only
		// after this builder returns.
		Main mn = cam.GetComponent<Main>();
		mn.ball = ball;
		mn.goalDoor = goalDoor;
		mn.forCalc = forCalc.transform;
		Clickmove cm = cam.GetComponent<Clickmove>();
		cm.ball = ball;
		cm.goal = goalDoor;
		SmoothFollow2 follow = cam.GetComponent<SmoothFollow2>();
		follow.target = ball.transform;
		follow.camTarget = camTarget.transform;
		cam.GetComponent<SmoothLookAt>().target = ball.transform;
	}

	static GameObject label(string path, GameObject parent) {
		// The walk reuses a direct child of each name and creates only the missing ones. So
		// "Anchor_TL/TLLabel" and "Anchor_TL/User" share one Anchor_TL, and "LevelUp" gets both a
		// UILabel and, later, an Animation. The last object on the path is returned.
		string[] names = path.Split('/');
		GameObject go = parent;
		foreach (string n in names) {
			Transform t = go.transform.Find(n);
			go = t != null ? t.gameObject : obj(n, go);
		}
		return go;
	}

	static void hud(GameObject root) {
		GameObject hud = obj("HUD", root);
		foreach (string anchor in new[] { "Anchor_TL", "Anchor_TR", "Anchor_TL_Tour", "Anchor_Head" })
			label(anchor, hud).AddComponent<UIWidget>();
		foreach (string path in new[] { "Anchor_TL/TLLabel", "Anchor_TR/TRLabel", "Anchor_TL_Tour/TLLabel", "Anchor_TL/User", "Anchor_TR/User", "Anchor_Head/Label", "LevelUp", "Summary/Score/Label", "Summary/HIScore/Label", "MultiSummary/Left/Name", "MultiSummary/Left/Level", "MultiSummary/Left/Score", "MultiSummary/Right/Name", "MultiSummary/Right/Level", "MultiSummary/Right/Score" })
			label(path, hud).AddComponent<UILabel>();
		// "Summary/HIScore" gets a UISprite here, while its child "Summary/HIScore/Label" already
		// has a UILabel.
		foreach (string path in new[] { "Anchor_TL_Tour/TLSprite", "Anchor_TR/TRSprite", "Summary/newRec", "Summary/HIScore", "Banner" })
			label(path, hud).AddComponent<UISprite>();
		foreach (string path in new[] { "Anchor_TR/Pause", "PauseMenu/Continue", "PauseMenu/Retry", "PauseMenu/Menu" })
			label(path, hud).AddComponent<UIButton>();
		label("PauseMenu", hud).AddComponent<UIAnchor>();
		label("Summary", hud).AddComponent<UIAnchor>();
		label("MultiSummary", hud).AddComponent<UIPanel>();
		label("RoundUp", hud).AddComponent<UIWidget>();
		label("LevelUp", hud).AddComponent<Animation>();
		label("Summary/newRec", hud).AddComponent<Animation>();
		GameObject rg = obj("readyGo", hud, typeof(readyGo), typeof(UILabel));
		// The readyGo clip is added with length 3, so its Animation reports playing for 3 s of
		// scaled time. A clip that Play creates on demand lasts 1 s.
		rg.AddComponent<Animation>().AddClip(new AnimationClip { name = "readyGo", length = 3f }, "readyGo");
		hud.AddComponent<HUDController>();

		// PlayGuide hangs from HUDRoot beside HUD, not under it.
		GameObject guide = obj("PlayGuide", root, typeof(PlayGuide));
		obj("Finger", guide, typeof(UISprite), typeof(Animation));
		label("Canvas/Label", guide).AddComponent<UILabel>();
	}

	static void gameMain() {
		ground();
		// The ball here is a child of "scene", so its path is scene/ball.
		obj("ball", obj("scene", null), 0f, 0.5f, 0f, typeof(Rigidbody), typeof(SphereCollider));
		camera("Main Camera", 0f, 2f, -8f);
		obj("GameMain", null, typeof(GameMain));
		box(obj("gate", null, 0f, 3f, 20f, typeof(GateCollider)), 10f, 6f, 4f, false);
	}
}
