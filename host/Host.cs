// The host example: it does the engine's part. It builds scene 0 (the Game object) and scene 1
// (the UI tree, Spawner, WorldGenerator, Player, MainCamera with DeadEnd) and the prefabs, runs
// the frames at 60 a second, hands in the user's clicks, keys, mouse and drags, and prints what
// the screen shows. It holds no game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the whole program from text commands. BuildPrefabs and BuildLevel fill the shared static
/// tables (buttons, binds, notification). Do reads those tables to turn a command into clicks, held
/// keys, held mouse or frames. Screen and Describe read the same tables, plus the tagged objects,
/// to print the state after each command.
/// </summary>
public static class Host {
	/// <summary>
	/// Maps a handler name to its button object. Button fills it, and BuildLevel clears it, so it
	/// only holds the current level's buttons. Do refuses a click unless that object is active in
	/// the hierarchy, and Describe looks handlers up in reverse to print them as [handler].
	/// </summary>
	static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	// Buttons the scene binds to a view's method rather than to Notification.
	static Dictionary<string, Action> binds = new Dictionary<string, Action>();
	/// <summary>
	/// The Notification on the UI root of the last level built. Do invokes its OnClick methods by
	/// reflection.
	/// </summary>
	static Notification notification;

	public static void Main(string[] args) {
		// For example, "--seed 7" gives 7. Without the flag the seed is 1, so the road and cars
		// come out the same on every run with the same seed.
		int seed = Array.IndexOf(args, "--seed") >= 0 ? int.Parse(args[Array.IndexOf(args, "--seed") + 1]) : 1;
		Boot(args.Contains("--android"), seed);
		Console.Write(Screen());
		string line;
		// Reads commands until standard input ends. Blank lines and lines starting with # are
		// skipped without echo or frames; every other line is echoed with "> ", then its note from
		// Do, then a fresh screen.
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(Do(line));
			Console.Write(Screen());
		}
	}

	/// <summary>A fresh start of the program: the engine and the game's registries empty, scene 0 loaded, then the level.</summary>
	public static void Boot(bool android = false, int seed = 1) {
		// Reset also destroys the objects kept by DontDestroyOnLoad, so the previous boot's prefab
		// holder and Game object are gone before new ones are made.
		Engine.Reset();
		MVC.Models.Clear();
		MVC.Views.Clear();
		MVC.CommandMap.Clear();
		// The call log is static, so it is cleared here to keep an earlier boot's calls out of the
		// first screen.
		AndroidJavaObject.calls.Clear();
		UnityEngine.Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Seeding before any scene is built makes each random draw of the game repeat with the
		// same seed.
		UnityEngine.Random.InitState(seed);
		// Must run before scene 1 is built, because BuildLevel takes the RoleButton prefab from
		// Resources.prefabs.
		BuildPrefabs();
		SceneManager.builders[0] = BuildBoot;
		SceneManager.builders[1] = BuildLevel;
		// LoadScene only marks the index; the load, BuildBoot and the first Start calls happen
		// inside the frames that follow.
		SceneManager.LoadScene(0);
		Frames(2);
	}

	public static void Frames(int n) {
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	/// <summary>One user action: click NAME, key Left|Right|Escape [frames], mouse X [frames], drag DX, wait SECONDS, frames N. Returns a note when it could not be done.</summary>
	public static string Do(string line) {
		// RemoveEmptyEntries lets words be separated by several spaces.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The optional third word is a frame count, as in "key Left 30" giving 30 frames; without
		// it, one frame.
		int n = w.Length > 2 ? int.Parse(w[2]) : 1;
		switch (w[0]) {
			case "click":
				// "click Notification.OnClickStart" and "click Start" both become the handler
				// "Start".
				string handler = w[1].Replace("Notification.", "").Replace("OnClick", "");
				// A button under an inactive panel counts as absent, so nothing is invoked and no
				// frame runs.
				if (!buttons.TryGetValue(handler, out GameObject button) || !button.activeInHierarchy) return "no " + handler + " button on the screen\n";
				// A bound action wins over Notification. DoNotWrapExceptions lets an exception
				// from the handler surface as itself rather than wrapped in a
				// TargetInvocationException.
				if (binds.TryGetValue(handler, out Action bound)) bound();
				else typeof(Notification).GetMethod("OnClick" + handler).Invoke(notification, BindingFlags.DoNotWrapExceptions, null, null, null);
				// One frame after the click lets the scripts react before the screen is printed.
				Frames(1);
				break;
			case "key":
				// "Left" becomes LeftArrow and "Right" becomes RightArrow; "Escape" is used as it
				// stands.
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1] == "Escape" ? w[1] : w[1] + "Arrow");
				// The key stays held for all n frames. Because Input compares with the frame
				// before, GetKeyDown is true only in the first of them.
				Input.keysHeld.Add(key);
				Frames(n);
				Input.keysHeld.Remove(key);
				break;
			case "mouse":
				// The height is an int, so y is 1280 / 2 = 640. Only x comes from the command.
				Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), UnityEngine.Screen.height / 2, 0);
				Input.mouseHeld = true;
				Frames(n);
				Input.mouseHeld = false;
				break;
			case "drag":
				// The scroll view's part: the strip's content follows the held mouse, then is let go.
				RectTransform content = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Role").GetComponent<UIRole>().transContent;
				float dx = float.Parse(w[1], CultureInfo.InvariantCulture);
				Input.mouseHeld = true;
				// Ten frames, each moving the content by a tenth: "drag 300" moves it 30 per
				// frame. The move comes after each frame, so the first frame sees the press with
				// the content still in place.
				for (int i = 0; i < 10; i++) {
					Frames(1);
					content.anchoredPosition = new Vector2(content.anchoredPosition.x + dx / 10, content.anchoredPosition.y);
				}
				Input.mouseHeld = false;
				// Sixty frames, one second at 60 a second, after the release let the strip settle
				// before the screen is printed.
				Frames(60);
				break;
			case "wait":
				// Seconds become frames and are truncated: "wait 1.5" runs 90 frames, "wait 0.01"
				// runs none.
				Frames((int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 60));
				break;
			case "frames":
				Frames(int.Parse(w[1]));
				break;
			default:
				// No frame runs for an unknown action.
				return "unknown action: " + line + "\n";
		}
		return "";
	}

	/// <summary>What the screen shows: the state, each active panel with its texts, buttons and changed images, the sounds, the road and the Android calls.</summary>
	public static string Screen() {
		var s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "frame {0} ({1:0.00} s), state {2}\n", Engine.frameCount, Time.time, Game.Instance.state);
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		// Each direct child of the UI root is printed as a panel line. An inactive panel, or one
		// with nothing to describe, prints no line.
		foreach (Transform panel in ui.transform) {
			var items = new List<string>();
			Describe(panel, items);
			if (items.Count > 0) s.Append("  " + panel.gameObject.name + ": " + string.Join(", ", items) + "\n");
		}
		// Collects what every AudioSource on the Game object is sounding. A source's own looping
		// clip is marked "(loop)".
		var sounds = Game.Instance.GetComponents<AudioSource>().SelectMany(a => a.Sounding().Select(c => c.name + (a.loop && a.clip == c ? "(loop)" : "")));
		s.Append("  sounds: " + string.Join(" ", sounds) + "\n");
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		Transform world = GameObject.FindGameObjectWithTag("WorldGenerator").transform;
		Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		// Only active direct children of the WorldGenerator that carry a Road count, listed by
		// ascending x.
		var roads = world.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<Road>() != null).Select(t => t.position.x).OrderBy(x => x).ToList();
		int buildings = world.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.GetComponent<Building>() != null);
		var cars = world.FindChild("Cars").Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.position).OrderBy(p => p.x);
		// Counts the active children of the Spawner's first child, which BuildLevel makes
		// ItemManager.
		int blocks = GameObject.FindGameObjectWithTag("Spawner").transform.GetChild(0).Cast<Transform>().Count(t => t.gameObject.activeSelf);
		s.AppendFormat(CultureInfo.InvariantCulture, "  player x {0:0.00} z {1:0.00}{2}, camera x {3:0.00}\n", player.position.x, player.position.z,
			player.FindChild("Fx").gameObject.activeSelf ? ", fx shown" : "", camera.position.x);
		s.AppendFormat(CultureInfo.InvariantCulture, "  roads {0} (x {1}), buildings {2}, blocks {3}\n", roads.Count, string.Join(" ", roads), buildings, blocks);
		s.Append("  cars " + cars.Count() + ": " + string.Join(" ", cars.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.0},{1:0.0})", p.x, p.z))) + "\n");
		if (AndroidJavaObject.calls.Count > 0) s.Append("  android: " + string.Join(" ", AndroidJavaObject.calls) + "\n");
		// Clearing after printing makes each screen show only the Android calls made since the
		// previous one.
		AndroidJavaObject.calls.Clear();
		return s.ToString();
	}

	static void Describe(Transform t, List<string> items) {
		// Returns before recursing, so everything under an inactive object is left out too.
		if (!t.gameObject.activeSelf) return;
		var parts = new List<string>();
		string handler = buttons.FirstOrDefault(b => b.Value == t.gameObject).Key;
		if (handler != null) parts.Add("[" + handler + "]");
		if (t.GetComponent<Text>() != null) parts.Add("\"" + t.GetComponent<Text>().text + "\"");
		Image img = t.GetComponent<Image>();
		if (img != null && img.sprite != null) parts.Add("<" + img.sprite.name + ">");
		// Scale is shown only when it differs from 1 by more than 0.01, and alpha only below 0.99,
		// so unchanged graphics print no noise.
		if (Math.Abs(t.localScale.x - 1) > 0.01f) parts.Add(string.Format(CultureInfo.InvariantCulture, "x{0:0.00}", t.localScale.x));
		Graphic g = t.GetComponent<Graphic>();
		if (g != null && g.color.a < 0.99f) parts.Add(string.Format(CultureInfo.InvariantCulture, "a{0:0.00}", g.color.a));
		if (parts.Count > 0) items.Add(t.gameObject.name + " " + string.Join(" ", parts));
		IEnumerable<Transform> children = t.Cast<Transform>();
		// The strip's children are listed left to right by position, whatever their order as
		// children.
		if (t.gameObject.name == "Content") children = children.OrderBy(c => c.localPosition.x);
		foreach (Transform child in children) Describe(child, items);
	}

	/// <summary>
	/// Every object gets a RectTransform, world objects included. Components are added after
	/// parenting, so a script's Awake and OnEnable run at once only if the parent is active in the
	/// hierarchy.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components) {
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent);
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}

	static T Ui<T>(string name, Transform parent) where T : Component {
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	static Text Label(string name, Transform parent, string text) {
		Text t = Ui<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button whose click calls Notification.OnClick + handler, or what binds holds for it.</summary>
	static Image Button(string handler, Transform parent, string name = null) {
		// The object is named "Btn" + handler unless a name is given. A second button with the
		// same handler replaces the first in buttons.
		Image img = Make(name ?? "Btn" + handler, parent, typeof(Image), typeof(Button)).GetComponent<Image>();
		buttons[handler] = img.gameObject;
		return img;
	}

	static T Panel<T>(string name, Transform parent, bool active = true) where T : Component {
		T panel = Ui<T>(name, parent);
		// The panel is made active first and deactivated here, so it only wakes if its parent is
		// already active.
		panel.gameObject.SetActive(active);
		return panel;
	}

	/// <summary>
	/// Scene 0's builder. Its objects carry no RectTransform.
	/// </summary>
	static void BuildBoot() {
		var game = new GameObject("Game");
		game.AddComponent<Game>();
		game.AddComponent<Utilities>();
		game.AddComponent<AdManager>();
	}

	static void BuildLevel() {
		// The previous level's objects are destroyed by the scene load, so their entries are
		// dropped.
		buttons.Clear();
		GameObject ui = Make("UI", null);
		// The UI stays inactive while it is built, so no view's Awake or OnEnable runs before its
		// fields are set. The SetActive(true) further down wakes them all at once.
		ui.SetActive(false);
		ui.tag = "UI";
		// Matches the 720 by 1280 screen size.
		ui.AddComponent<CanvasScaler>().referenceResolution = new Vector2(720, 1280);
		notification = ui.AddComponent<Notification>();
		Transform u = ui.transform;
		// Black at 60% alpha, shared by the Shop, Role and Unlock panels.
		var mask = new Color(0, 0, 0, 0.6f);

		UIStart start = Panel<UIStart>("Start", u);
		start.imgLogo = Ui<Image>("Logo", start.transform);
		start.imgBtnStart = Button("Start", start.transform);
		// No field holds this button; only a click by handler name reaches it.
		Button("Shop", start.transform);

		UIRun run = Panel<UIRun>("Run", u, false);
		run.texScore = Label("Score", run.transform, "0");
		run.texScoreShadow = Label("ScoreShadow", run.transform, "0");
		run.transCoin = Make("Coin", run.transform).transform;
		run.imgBtnCoin = Ui<Image>("CoinIcon", run.transCoin);
		run.texCoin = Label("CoinText", run.transCoin, "0");
		run.imgBtnPause = Button("Pause", run.transform);
		Button("End", run.transform);
		run.m_bonus = Ui<Image>("Bonus", run.transform).transform;
		run.m_bonus.gameObject.SetActive(false);
		// A panel directly under the UI, with no view script, holding buttons that work only
		// through Notification.
		Transform test = Make("Test", u).transform;
		Button("AddScore", test);
		Button("AddCoin", test);
		Button("AddBlock", test);

		UIPause pause = Panel<UIPause>("Pause", u, false);
		pause.play = Button("Resume", pause.transform).rectTransform;
		pause.play.anchoredPosition = new Vector2(0, -200);
		pause.play.sizeDelta = new Vector2(200, 200);

		UIEnd end = Panel<UIEnd>("End", u, false);
		end.mask = Ui<Image>("Mask", end.transform);
		end.texScore = Label("Score", end.transform, "0");
		end.texHiScore = Label("HiScore", end.transform, "");
		end.transCoin = Make("Coin", end.transform).transform;
		end.texCoin = Label("CoinText", end.transCoin, "0");
		end.imgBtnRestart = Button("Restart", end.transform);
		end.imgBtnShare = Button("Share", end.transform);
		end.imgBtnRate = Button("Rate", end.transform);
		end.imgBtnRank = Button("Rank", end.transform);
		end.imgBtnNoAd = Button("NoAd", end.transform);
		end.imgBtnRole = Button("Role", end.transform);
		end.imgBtnVideo = Button("Video", end.transform);
		// Active itself, so it shows whenever End is shown.
		UIGift gift = Panel<UIGift>("Gift", end.transform);
		gift.texGift = Label("GiftText", gift.transform, "");
		gift.imgBtnGift = Button("Gift", gift.transform);

		UIShop shop = Panel<UIShop>("Shop", u, false);
		shop.m_colMask = mask;
		shop.mask = Ui<Image>("Mask", shop.transform);
		shop.imgBox = Ui<Image>("Box", shop.transform);
		shop.box = shop.imgBox.transform;
		for (int i = 1; i <= 4; i++) Ui<Image>("Item" + i, shop.box);
		shop.imgBtnBack = Button("ShopBack", shop.transform);
		shop.imgBtnRestore = Button("Restore", shop.transform);

		UIRole role = Panel<UIRole>("Role", u, false);
		role.m_colMask = mask;
		// Needs BuildPrefabs to have run, which Boot ensures.
		role.m_role = Resources.prefabs["RoleButton"];
		role.mask = Ui<Image>("Mask", role.transform);
		role.transContent = Make("Content", role.transform).GetComponent<RectTransform>();
		role.transCenter = Make("Center", role.transform).GetComponent<RectTransform>();
		role.texName = Label("Name", role.transform, "");
		role.transCoin = Make("Coin", role.transform).transform;
		role.texCoin = Label("CoinText", role.transCoin, "0");
		role.btnBuy = Button("Unlock", role.transform, "Buy").gameObject;
		// A plain label, not a Button, so it cannot be clicked.
		role.btnPlay = Label("Play", role.transform, "Play").gameObject;
		Button("RoleBack", role.transform);

		UIUnlock unlock = Panel<UIUnlock>("Unlock", u, false);
		unlock.m_colMask = mask;
		unlock.m_mask = Ui<Image>("Mask", unlock.transform);
		unlock.transBtnNewRole = Button("UnlockGet", unlock.transform, "NewRole").transform;
		unlock.transBtnPlay = Button("UnlockPlay", unlock.transform, "Play").transform;
		// binds is never cleared, so this entry is overwritten on each build to point at the new
		// level's Unlock panel.
		binds["UnlockPlay"] = unlock.Hide;
		ui.SetActive(true);

		GameObject spawner = Make("Spawner", null);
		spawner.tag = "Spawner";
		// ItemManager is made as the Spawner's first child, which Screen relies on when it counts
		// blocks.
		spawner.AddComponent<Spawner>().m_itemMgr = Make("ItemManager", spawner.transform, typeof(ItemManager)).transform;

		GameObject world = Make("WorldGenerator", null);
		world.tag = "WorldGenerator";
		world.AddComponent<WorldGenerator>().cars = Make("Cars", world.transform).transform;

		GameObject player = Make("Player", null);
		// The player is built inactive, so Player's Awake runs only at SetActive(true), after fx
		// is assigned and Fx is hidden. Fx keeps world (0, 0, 0) when parented, so its local
		// position is (0, -0.2, 0).
		player.SetActive(false);
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0.2f, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.6f, 0.5f);
		player.AddComponent<Player>().fx = Make("Fx", player.transform);
		player.transform.FindChild("Fx").gameObject.SetActive(false);
		player.SetActive(true);

		GameObject camera = Make("MainCamera", null);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(-5, 3, 0);
		// Made at the world origin under the camera, then placed at local (-10, -3, 0). That is
		// world (-15, 0, 0), and because a child follows its parent, it keeps that offset as the
		// camera moves.
		GameObject deadEnd = Make("DeadEnd", camera.transform, typeof(BoxCollider), typeof(Rigidbody));
		deadEnd.transform.localPosition = new Vector3(-10, -3, 0);
		deadEnd.GetComponent<BoxCollider>().size = new Vector3(1, 10, 30);
		// The Rigidbody lets its overlaps produce contacts, which need a Rigidbody on at least one
		// side.
		deadEnd.GetComponent<Rigidbody>().isKinematic = true;
	}

	/// <summary>The prefabs, under an inactive holder so that they never run themselves.</summary>
	static void BuildPrefabs() {
		Resources.prefabs.Clear();
		GameObject holder = Make("Prefabs", null);
		// The holder is inactive, so no prefab script ever runs. Copies come out active because
		// each prefab's own active flag is on, and the holder is kept across scene loads.
		holder.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(holder);
		// One road prefab, a flat box 12 long and 6 deep.
		Prefab("Road1", holder, typeof(Road)).AddComponent<BoxCollider>().size = new Vector3(12, 0.2f, 6);
		for (int i = 1; i <= 3; i++) Prefab("Building" + i, holder, typeof(Building)).AddComponent<BoxCollider>().size = new Vector3(10, 4, 4);
		for (int i = 1; i <= 9; i++) {
			GameObject car = Prefab("Car" + i, holder, typeof(Car), typeof(Rigidbody));
			car.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.6f, 0.6f);
			// Each car has a solid box and a trigger three times deeper in z. The trigger's
			// overlaps give OnTriggerEnter rather than OnCollisionEnter.
			BoxCollider near = car.AddComponent<BoxCollider>();
			near.size = new Vector3(1.6f, 0.6f, 1.6f);
			near.isTrigger = true;
		}
		// Five prefabs, Block0 to Block4.
		for (int i = 0; i <= 4; i++) Prefab("Block" + i, holder, typeof(Block));
		Prefab("RoleButton", holder, typeof(Image), typeof(Button));
	}

	static GameObject Prefab(string name, GameObject holder, params Type[] components) {
		GameObject go = Make(name, holder.transform, components);
		// Resources.Load checks this table before any file, so the name here is what Spawn and
		// Load look for.
		Resources.prefabs[name] = go;
		return go;
	}
}
