/*
 * The host's part: builds the title and coin scenes, the prefabs and the resources with the names
 * that the scripts look up (shared/design.md), and registers the levels. Art is left blank.
 */
using UnityEngine;
using System;

public static class Scenes {
	/// <summary>
	/// Creates the object, which the GameObject constructor also adds to Host.scene, then adds one
	/// component per type in the given order, so a later GetComponent of a base type such as
	/// Renderer returns the first match.
	/// </summary>
	static GameObject make(string name, params Type[] types) {
		GameObject go = new GameObject(name);
		foreach(Type type in types)
			go.AddComponent(type);
		return go;
	}

	static GUIStyle style(string name) {
		return new GUIStyle { name = name };
	}

	/// <summary>
	/// Places the object and gives it a trigger box. The host reports a trigger only when another
	/// object with a Rigidbody has its position within half the size on each axis: for example, the
	/// WinPanel box at y -5 with height 2 catches positions from y -6 to -4.
	/// </summary>
	static Collider box(GameObject go, Vector3 position, Vector3 size) {
		go.transform.position = position;
		Collider box = go.AddComponent<Collider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// Runs once, before Host.start. The level actions are stored here, not called. The panels go
	/// into Host.resources only after prefab has taken them out of the scene, so they stay there as
	/// originals for Instantiate.
	/// </summary>
	public static void register() {
		Host.levels["title"] = title;
		Host.levels["coin"] = coin;
		GameObject dialog = make("DialogPanel");
		DialogPanel panel = dialog.AddComponent<DialogPanel>();
		panel.okStyle = style("ok");
		panel.ngStyle = style("ng");
		// Title has to be a child before prefab runs, because prefab walks the children to take
		// them out of the scene as well.
		make("Title", typeof(TextMesh), typeof(MeshRenderer)).transform.parent = dialog.transform;
		Host.resources["DialogPanel"] = Host.prefab(dialog).gameObject;
		GameObject shop = make("ShopPanel");
		ShopPanel shop_panel = shop.AddComponent<ShopPanel>();
		shop_panel.okStyle = style("ok");
		shop_panel.ngStyle = style("ng");
		Host.resources["ShopPanel"] = Host.prefab(shop).gameObject;
		// Gives enemy1 through enemy100, each a blank 64 by 64 texture.
		for(int ii = 1; ii <= 100; ii++)
			Host.resources["Textures/enemys/enemy" + ii] = new Texture2D(64, 64);
	}

	/// <summary>
	/// Tags the camera MainCamera so that Camera.main finds it; the title and coin levels each make
	/// their own.
	/// </summary>
	static GameObject camera() {
		GameObject camera = make("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		return camera;
	}

	public static void title() {
		TitleMouse mouse = camera().AddComponent<TitleMouse>();
		mouse.startStyle = style("start");
		mouse.continueStyle = style("continue");
		mouse.moreStyle = style("more");
		make("LoadingPanel", typeof(MeshRenderer)).renderer.enabled = false;
	}

	// Digits under a NumberOwner, the highest first.
	static GameObject digits(string name, int count, bool hide) {
		GameObject go = make(name);
		NumberOwner owner = go.AddComponent<NumberOwner>();
		owner.hideFlag = hide;
		owner.panels = new NumberPanel[count];
		for(int ii = 0; ii < count; ii++) {
			GameObject digit = make(name + ii, typeof(MeshRenderer));
			digit.transform.parent = go.transform;
			owner.panels[ii] = digit.AddComponent<NumberPanel>();
		}
		return go;
	}

	// Score.Balls in their order; tags and layer 10 as the scripts read them.
	static Transform[] items() {
		string[] names = { "Coin", "AtomBallGold", "AtomBallSilver", "AtomBallBronze", "DiaCircle", "DiaSphere",
			"DiaCube", "ChestGold", "ChestMetal1", "ChestMetal2", "ChestTrunk", "Takoyaki", "Potato", "Handkerchief",
			"LuckyCat", "Boss" };
		Transform[] balls = new Transform[names.Length];
		for(int ii = 0; ii < names.Length; ii++) {
			GameObject item = make(names[ii], typeof(CoinChecker), typeof(Rigidbody), typeof(Collider), typeof(MeshRenderer));
			// Precedence groups this as ii < 4 || (ii > 10 && ii < 15). Index 0 is Coin, 1-3 and
			// 11-14 are Role, 4-6 are Dia, 7-10 are Chest and 15 is Boss. For example, 12 (Potato)
			// passes the second test and gets Role.
			item.tag = ii == 0 ? "Coin" : ii < 4 || ii > 10 && ii < 15 ? "Role" : ii < 7 ? "Dia" : ii < 11 ? "Chest" : "Boss";
			item.layer = 10;
			// Only the coin gets Coin's first random push, and only Dia-tagged items get Dia, so
			// only they can turn to stone.
			if(ii == 0) item.AddComponent<Coin>();
			if(item.tag == "Dia") item.AddComponent<Dia>();
			// Every item becomes a prefab, so no item is in play until a copy is instantiated.
			balls[ii] = Host.prefab(item);
		}
		return balls;
	}

	public static void coin() {
		Transform[] balls = items();
		Mouse mouse = camera().AddComponent<Mouse>();
		mouse.vcoin = balls[0];
		mouse.helpStyle = style("help");
		mouse.helpCloseStyle = style("helpClose");
		mouse.enemyStyle = style("enemy");
		mouse.enemyCloseStyle = style("enemyClose");
		mouse.enemyUpStyle = style("enemyUp");
		mouse.enemyDownStyle = style("enemyDown");
		mouse.shopStyle = style("shop");

		Score score = make("Score").AddComponent<Score>();
		score.vcoin = balls[0];
		score.Balls = balls;
		// The score gets six digits shown with hide false; the combo, level and next panels are
		// made with hide true.
		score.scorePanel = digits("ScorePanel", 6, false).AddComponent<ScorePanel>();
		score.comboPanel = digits("ComboPanel", 3, true).AddComponent<ComboPanel>();
		RandCamera rand_camera = make("TerrainCamera").AddComponent<RandCamera>();
		rand_camera.cells = make("Cells", typeof(CellMaker)).transform;
		rand_camera.score = score;
		rand_camera.chara = make("Chara").transform;
		digits("LevelPanel", 3, true);
		digits("NextPanel", 2, true);
		foreach(string name in new string[] { "LevelStr", "NextStr", "EnemyStr", "Help", "ListPanel" })
			make(name, typeof(MeshRenderer));
		// Find returns the first live object with that name, so these names need to stay unique in
		// the level.
		GameObject.Find("Help").renderer.enabled = false;
		GameObject.Find("ListPanel").renderer.enabled = false;
		// The field overlays start clear; Score fades them in and out.
		foreach(string name in new string[] { "RoleL", "RoleR", "OkZone", "NgZoneL", "NgZoneR", "NumberLest" })
			make(name, typeof(MeshRenderer)).renderer.material.color = new Color(1, 1, 1, 0);

		GameObject pocket = make("WinPanel");
		box(pocket, new Vector3(0, -5, 0), new Vector3(100, 2, 100));
		WinPanel win_panel = pocket.AddComponent<WinPanel>();
		// One PointPanel1 prefab fills all three slots of vpanels, so every slot copies the same
		// original.
		Transform point_panel = Host.prefab(make("PointPanel1", typeof(PointPanel1), typeof(MeshRenderer)));
		win_panel.vpanels = new Transform[] { point_panel, point_panel, point_panel };
		win_panel.randCamera = rand_camera;
		win_panel.dicePoint = Host.prefab(make("DicePoint", typeof(MeshRenderer)));
		make("EnemyList", typeof(EnemyList)).GetComponent<EnemyList>().venemy
			= Host.prefab(make("EnemyPanel", typeof(EnemyPanel), typeof(MeshRenderer)));

		GameObject pusher = make("Pusher", typeof(Pusher), typeof(Rigidbody));
		pusher.transform.position = new Vector3(0, 0, 3);
		// The host's physics skips a kinematic body, so the pusher stays at z 3 until a script
		// moves it.
		pusher.rigidbody.isKinematic = true;
		// This box covers x -4 to 4, y -1 to 1 and z 4.5 to 5.5.
		box(make("PusherBar", typeof(PusherBar)), new Vector3(0, 0, 5), new Vector3(8, 2, 1));
		box(make("Vacuum", typeof(Vacuum)), new Vector3(0, -2, -5), new Vector3(2, 2, 2));
		make("Hane", typeof(Hane)).transform.position = new Vector3(4, 0, 0);
		NeedleMove needle = make("NeedleMove", typeof(NeedleMove)).GetComponent<NeedleMove>();
		needle.moveVector = new Vector3(1, 0, 0);
		needle.speedVector = new Vector3(2, 0, 0);
		GameObject meta_ball = make("MetaBall", typeof(MetaBall), typeof(Rigidbody));
		meta_ball.transform.position = new Vector3(0, 1, 1);
		// With no gravity and zero velocity, the host leaves MetaBall where it is until its
		// velocity changes.
		meta_ball.rigidbody.useGravity = false;
	}
}
