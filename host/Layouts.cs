using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes and prefabs that the engine would load, built in code with the names, paths and
/// inspector fields that the scripts look for. Art is blank; every AudioClip field and list holds
/// clips named after the field.
/// </summary>
public static class Layouts
{
	/// <summary>
	/// Four themes times three difficulties, so Game builds twelve level objects, each left
	/// inactive.
	/// </summary>
	static readonly string[] themes = { "office", "bathroom", "gym", "hospital" };
	/// <summary>
	/// Child bones placed under each toy's Root; with Root itself a toy has eleven limbs, each
	/// given a Rigidbody, a BoxCollider and a RagdollCollisionPatch.
	/// </summary>
	static readonly string[] bones = { "Left_Hip", "Left_Knee", "Middle_Spine", "Head", "Left_Arm", "Left_Elbow", "Right_Arm", "Right_Elbow", "Right_Hip", "Right_Knee" };

	/// <summary>NGUI's root scale for an 800 pixel high screen: one pixel is 2/800 world units.</summary>
	public const float uiScale = 0.0025f;

	/// <summary>
	/// Scene builders are only stored here and run on each Engine.Load, while Engine.Prefab runs
	/// the prefab builders at once and marks their trees as assets kept out of the scene.
	/// </summary>
	public static void Register()
	{
		Engine.Layout("MainMenu", MainMenu);
		// Game, Capture and TimeAttack share one builder; the two flags choose the photo level and
		// the time-attack controller.
		Engine.Layout("Game", () => Game(false, false));
		Engine.Layout("Capture", () => Game(true, false));
		Engine.Layout("TimeAttack", () => Game(false, true));
		Engine.Layout("Sandbox", Sandbox);
		// Balls get a plain BallController prefab; top6, top8 and top10 on the next line are
		// ragdoll toys instead.
		foreach (string ball in new[] { "top1", "top2", "top3", "top4", "top5", "top7" }) Engine.Prefab(ball, () => Ball(ball));
		foreach (string toy in new[] { "top6", "top8", "top10" }) Engine.Prefab(toy, () => Toy(toy));
		// A loose copy of a menu theme button, with no grid parent and at x 0.
		Engine.Prefab("themeButton", () => ThemeButton("themeButton", null, 0f));
	}

	/// <summary>
	/// Position and scale are set after parenting, so they are local to the parent whatever the
	/// parenting did to them; a null parent makes a root object.
	/// </summary>
	static GameObject Node(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = Vector3.one;
		return g;
	}

	/// <summary>
	/// Makes a child object of its own, named name, that holds only T besides its Transform; the
	/// component is returned, not the object.
	/// </summary>
	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Engine.Load wakes only active objects, so scripts on a hidden object get no Awake or
	/// OnEnable at load.
	/// </summary>
	static GameObject Hidden(GameObject g)
	{
		g.active = false;
		return g;
	}

	/// <summary>Sets the public fields named in parts, as the inspector would: an object, or its
	/// component of the field's type; fills every AudioClip field and list with clips named after it.</summary>
	static void Wire(Component c, Dictionary<string, GameObject> parts)
	{
		// Only public instance fields are looked at; a field with no entry in parts keeps the
		// value the builder already gave it, as the themeButtons list does.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			GameObject g;
			// Clip fields are filled whether or not parts names them; a clip list gets two clips,
			// both named after the field.
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			if (f.FieldType == typeof(List<AudioClip>)) f.SetValue(c, new List<AudioClip> { new AudioClip { name = f.Name }, new AudioClip { name = f.Name } });
			if (!parts.TryGetValue(f.Name, out g)) continue;
			Set(c, f, g);
		}
	}

	/// <summary>A field set to the object, or to its component of the field's type.</summary>
	public static void Set(Component c, FieldInfo f, GameObject g)
	{
		// A GameObject field takes the object itself; any other field type is looked up with
		// GetComponent on that object, so the part must carry a component of that type.
		f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)g : g.GetComponent(f.FieldType));
	}

	/// <summary>
	/// Every scene gets the Localization object and a Loading object whose screen starts hidden,
	/// for Loading.goster to switch on before a load.
	/// </summary>
	static void Common()
	{
		Add<Localization>("Localization", null);
		var loading = Add<Loading>("Loading", null);
		loading.screen = Hidden(Node("screen", loading.gameObject));
	}

	/// <summary>
	/// The collider is 150 by 410 in UI pixels; MainMenu looks up the icCerceve/hiScore path and
	/// the lock child by name, so these names must stay.
	/// </summary>
	static GameObject ThemeButton(string name, GameObject grid, float x)
	{
		var button = Node(name, grid, x);
		button.AddComponent<BoxCollider>().size = new Vector3(150f, 410f, 1f);
		var frame = Node("icCerceve", button);
		Add<UISprite>("bg", frame);
		Add<UILabel>("top_text", frame);
		Add<UILabel>("bottom_text", frame);
		Add<UILabel>("high_score_value", Hidden(Node("hiScore", frame)));
		Add<UITexture>("lock", button);
		return button;
	}

	static void MainMenu()
	{
		var ui = Node("UI Root", null);
		ui.transform.localScale = Vector3.one * uiScale;
		var menu = Node("MenuController", ui).AddComponent<ControllerMainMenu>();
		// The AudioSource must exist before the audio shortcut on the next line is used to set the
		// menu music looping.
		menu.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "menu_music" };
		menu.gameObject.audio.loop = true;
		// Keys are ControllerMainMenu field names, handed over by Wire at the end; the objects'
		// own names may differ from the keys.
		var parts = new Dictionary<string, GameObject>();
		// These objects are only named; no field set here points at them.
		Add<UISprite>("soundSprite", Node("SoundButton", ui, 200f, 350f));
		Node("playButton", ui, 0f, -200f);
		Node("Rope", ui, 0f, 120f);
		Node("LeftReference", ui, -160f);
		Node("MiddleReference", ui);
		Node("RightReference", ui, 160f);

		var grid = parts["themeSelectorGrid"] = Node("themeSelectorGrid", ui);
		// Twelve buttons 160 pixels apart: M_1 at x 0, M_12 at 160 × 11 = 1760; only M_1 is
		// unlocked, with lockable false and its lock texture off.
		for (int i = 1; i <= 12; i++)
		{
			var button = ThemeButton("M_" + i, grid, 160f * (i - 1));
			var selection = button.AddComponent<ControllerMainMenuThemeSelection>();
			selection.mainController = menu;
			selection.lockable = i > 1;
			// Found by path inside ThemeButton's tree, so this is the hidden hiScore node, not the
			// label under it.
			selection.hiScoreContainer = button.transform.Find("icCerceve/hiScore").gameObject;
			button.transform.Find("lock").GetComponent<UITexture>().enabled = i > 1;
			menu.themeButtons.Add(button);
		}
		// Eleven textures, level_2 to level_12, one for each lockable button; the first entry is
		// level_2.
		for (int i = 2; i <= 12; i++) menu.levelTextures.Add(new Texture2D { name = "level_" + i });

		// The key is the field name lockedMessageContainer, though the object is named
		// lockedMessage.
		var locked = parts["lockedMessageContainer"] = Node("lockedMessage", ui, 0f, -120f);
		locked.AddComponent<Animation>();
		locked.AddComponent<MainMenuPlayButtonLockedAnimation>().mainController = menu;
		parts["lockedMessageText"] = Add<UILabel>("text", locked).gameObject;
		parts["lockedMessageLevelDificulty"] = Add<UILabel>("difficulty", locked).gameObject;
		parts["lockedMessageTexture"] = Add<UITexture>("texture", locked).gameObject;
		parts["themeLabel"] = Add<UILabel>("themeLabel", ui).gameObject;
		parts["rateMenu"] = Hidden(Node("rateMenu", ui));
		parts["advertisePopup"] = Hidden(Node("advertisePopup", ui));
		// top6 gives the key label_yeni_top_6 and an object named top6_new holding a ballNewLabel.
		foreach (string ball in new[] { "top6", "top7", "top10" }) parts["label_yeni_" + ball.Replace("top", "top_")] = Add<ballNewLabel>(ball + "_new", ui).gameObject;

		// The ad controller's own fields are set directly here, not by Wire, and its label sits
		// under the hidden adButton.
		var other = parts["otherAppsButton"] = Node("OtherGames", ui, -200f, 350f);
		var ad = other.AddComponent<OtherGamesAdController>();
		ad.Banner = Node("Banner", other);
		ad.Banner.AddComponent<MeshRenderer>().enabled = false;
		ad.adButton = Hidden(Node("adButton", other));
		ad.label = Add<UILabel>("label", ad.adButton);
		// Wire runs only after every part is in the map; an entry added after this line would not
		// reach the controller.
		Wire(menu, parts);

		// the new chooser: three pages of 250, balls top6, top7, top10 | top1-top3 | top4, top5
		var chooser = Node("BallPages", ui, 0f, -260f).AddComponent<NewBallSelectController>();
		chooser.pageContainer = Node("pageContainer", chooser.gameObject);
		Node("ButtonLeft", chooser.gameObject, -150f);
		Node("ButtonRight", chooser.gameObject, 150f);
		string[] pages = { "top6", "top7", "top10", "top1", "top2", "top3", "top4", "top5" };
		// The page of each entry in pages; x = 250 × page + 70 × (i % 3 − 1), so top6 (i 0) is at
		// −70, top1 (i 3) at 250 − 70 = 180 and top5 (i 7) at 500.
		int[] pageOf = { 0, 0, 0, 1, 1, 1, 2, 2 };
		for (int i = 0; i < pages.Length; i++)
		{
			var ball = Node(pages[i], chooser.pageContainer, 250f * pageOf[i] + 70f * (i % 3 - 1));
			ball.AddComponent<Animation>();
			// gList gets one secildi marker per ball, in the order of pages.
			chooser.gList.Add(Node("secildi", ball));
			Add<Animation>("sub_" + pages[i], ball);
		}

		// the first chooser: buttons 1_button to 5_button holding top1 to top5, seen by its camera
		var selector = Node("BallSelector", ui, 0f, -340f).AddComponent<ControllerMainMenuBallSelector>();
		selector.mainController = menu;
		// The camera is a root object outside UI Root, 10 units back, so the menu's scale does not
		// apply to it.
		selector.UIcam = Node("UICamera", null, 0f, 0f, -10f).AddComponent<Camera>();
		// Ten markers, 1_secildi to 10_secildi, while only five buttons follow.
		for (int n = 1; n <= 10; n++) selector.aprovedikonlari.Add(Node(n + "_secildi", selector.gameObject));
		for (int n = 1; n <= 5; n++)
		{
			// Buttons 100 pixels apart, from x −200 for 1_button to 200 for 5_button, each holding
			// a ball with an 80 by 80 collider.
			var button = Node(n + "_button", selector.gameObject, 100f * (n - 3));
			var ball = Node("top" + n, button);
			ball.AddComponent<Animation>();
			ball.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
			selector.butonlar.Add(button);
		}
		Common();
	}

	/// <summary>The Game layout; custom is the photo level, timeAttack puts TimeAttackControllerGame
	/// beside a disabled ControllerGame.</summary>
	static void Game(bool custom, bool timeAttack)
	{
		// The root object for ControllerGame and, in time attack, TimeAttackControllerGame as
		// well.
		var controller = Node("GameController", null);
		controller.AddComponent<AudioSource>();
		var game = controller.AddComponent<ControllerGame>();
		game.customGameScene = custom;
		var parts = new Dictionary<string, GameObject>();
		// Keys are ControllerGame field names, which can differ from the object names, as
		// scoreLabel does from ScoreLabel.
		parts["scoreLabel"] = Add<UILabel>("ScoreLabel", null).gameObject;
		parts["bestScoreLabel"] = Add<UILabel>("BestScoreLabel", null).gameObject;
		parts["ScoreTextLabel"] = Add<UILabel>("ScoreText", null).gameObject;
		parts["BestTextScoreLabel"] = Add<UILabel>("BestText", null).gameObject;
		parts["scorePanel"] = Add<Animation>("scorePanel", null).gameObject;
		parts["scoreAnimLabel"] = Add<UILabel>("scoreAnim", parts["scorePanel"]).gameObject;
		parts["levelUp"] = Add<Animation>("levelUp", null).gameObject;
		parts["highScorePane"] = Hidden(Add<tk2dSpriteAnimator>("highScorePane", null).gameObject);
		parts["header"] = Node("header", null);
		// Both sides write ruzgar_hiz, so after the loop it holds the label under ruzgar_sag.
		foreach (string side in new[] { "ruzgar_sol", "ruzgar_sag" })
		{
			parts[side] = Node(side, null);
			Add<UISprite>("ok", parts[side]);
			parts["ruzgar_hiz"] = Add<UILabel>("text", parts[side]).gameObject;
		}
		parts["sol"] = Node("sol", null);
		parts["sag"] = Node("sag", null);
		// atis_yon_aci is a child of an atis_yon node that has no parts entry of its own.
		parts["atis_yon_aci"] = Node("atis_yon_aci", Node("atis_yon", null));
		// The footer is handed over under the key footersound.
		var footer = parts["footersound"] = Node("footer", null);
		parts["soundButtonSprite"] = Add<UISprite>("soundSprite", Node("SoundButton", footer)).gameObject;
		Node("MenuButton", footer);
		var speeds = Node("windButtons", null);
		// Ten speed nodes, hiz_1 to hiz_10, reached only by name.
		for (int i = 1; i <= 10; i++) Node("hiz_" + i, speeds);

		// The tutorial sits 1000 units up and is hidden only once all its parts are built.
		var tutorial = parts["tutorialContainer"] = Node("tutorial", null, 0f, 1000f);
		var steps = tutorial.AddComponent<TutorialController>();
		steps.gamecontroller = game;
		steps.parmak = Node("parmak", tutorial);
		// Each phase gets its own director, and both share the tutorial's parmak object.
		foreach (string phase in new[] { "phase_1", "phase_2" })
		{
			var director = Node(phase, tutorial).AddComponent<TutorialAnimationDirector>();
			director.gameObject.AddComponent<Animation>();
			director.controller = steps;
			director.parmak = steps.parmak;
			director.ortalabel = Add<UILabel>("label", director.gameObject);
			director.ok1 = Node("ok1", director.gameObject);
			director.ok2 = Node("ok2", director.gameObject);
			director.ok3 = Node("ok3", director.gameObject);
			director.ok4 = Node("ok4", director.gameObject);
		}
		// Looked up by name because the loop above keeps no reference to the phase objects.
		steps.phase_1 = tutorial.transform.Find("phase_1").gameObject;
		steps.phase_2 = tutorial.transform.Find("phase_2").gameObject;
		steps.phase_3 = Node("phase_3", tutorial);
		// The direction arrow is built as a child of phase_2.
		var arrow = Node("yon", steps.phase_2).AddComponent<ShootDirectionAnimationController>();
		arrow.yon_1 = Node("yon_1", arrow.gameObject);
		arrow.yon_2 = Node("yon_2", arrow.gameObject);
		arrow.yon_3 = Node("yon_3", arrow.gameObject);
		// Hidden last, so the TutorialController on it is not woken when the scene loads.
		Hidden(tutorial);
		Wire(game, parts);

		foreach (string theme in themes)
		{
			var container = Node("theme_" + theme, null);
			// Each level has a camera 15 up and 10 back with a wall 70 ahead of it, and a bucket
			// 30 ahead holding a target 3 above it and a trigger pillow. It also has a ball start
			// 10 up and ground and left-wall colliders.
			foreach (string difficulty in new[] { "easy", "medium", "hard" })
			{
				var level = Node(difficulty, container);
				var cam = Node("cam", level, 0f, 15f, -10f);
				Ground("wall", cam, game, 0f, 0f, 70f);
				Add<Camera>("Main Camera", cam);
				var bucket = Node("bucket", level, 0f, 2f, 30f);
				Add<BoxCollider>("Base", bucket);
				Node("ballTarget", bucket, 0f, 3f, 0f);
				var pillow = Add<BoxCollider>("pillow", bucket);
				pillow.isTrigger = true;
				pillow.gameObject.AddComponent<ControllerBucketPillow>();
				Node("ballStartPoint", level, 0f, 10f, 0f);
				Ground("ground_base", level, game, 0f, 0f, 0f);
				Ground("wall_left", level, game, -20f, 10f, 30f);
				// Every level starts inactive.
				Hidden(level);
			}
		}
		// Common runs before the time-attack return, so every Game variant gets it.
		Common();
		if (!timeAttack) return;
		game.timeatackmode = true;
		// ControllerGame stays on the object, and Engine.Load still calls its Awake, since Wake
		// calls Awake whatever enabled is. As a disabled script it gets no OnEnable, Start or
		// Update.
		game.enabled = false;
		// The time-attack controller is wired from the same parts map, so both controllers point
		// at the same objects.
		Wire(controller.AddComponent<TimeAttackControllerGame>(), parts);
	}

	/// <summary>Not a scene of the game: the Game layout (after the menu's first run) plus the scripts
	/// that no scene holds, NGUI's EquipItems example and the test scripts, for host runs.</summary>
	static void Sandbox()
	{
		Game(false, false);
		// The database holds one item, id 1; the hero asks for ids 1 and 99, and 99 has no entry.
		Node("database", null).AddComponent<InvDatabase>().items.Add(new InvBaseItem { id = 1, name = "sword", minItemLevel = 5, maxItemLevel = 9 });
		Node("hero", null).AddComponent<EquipItems>().itemIDs = new[] { 1, 99 };
		// A second EquipItems with its itemIDs left unset.
		Node("bystander", null).AddComponent<EquipItems>();
		// A trigger collider for collider5's OnTriggerEnter, which the host fires with its enter
		// event.
		var zone = Node("killzone", null);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<collider5>();
		// Plain collider objects named top8 and crate, for host events to name.
		Add<BoxCollider>("top8", null);
		Add<BoxCollider>("crate", null);
		Add<test5>("spawner", null);
		// Test and NewBehaviourScript share one object.
		Add<Test>("idle", null).gameObject.AddComponent<NewBehaviourScript>();
	}

	/// <summary>
	/// Each ground or wall collider gets a GroundTrigger pointing at this scene's ControllerGame;
	/// the camera's wall is its child and moves with it.
	/// </summary>
	static void Ground(string name, GameObject parent, ControllerGame game, float x, float y, float z)
	{
		var g = Node(name, parent, x, y, z);
		g.AddComponent<BoxCollider>();
		g.AddComponent<GroundTrigger>().gameController = game;
	}

	/// <summary>
	/// Plain ball prefab; only top1 gets a TrailRenderer, and it is added switched off.
	/// </summary>
	static GameObject Ball(string name)
	{
		var ball = Node(name, null);
		ball.AddComponent<BallController>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<ConstantForce>();
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<BoxCollider>();
		if (name == "top1") ball.AddComponent<TrailRenderer>().enabled = false;
		return ball;
	}

	/// <summary>A ragdoll toy: BallController, Ragdoll, a body and a wind at the top, its Root bone first with the
	/// wind and the skin, the other bones under it.</summary>
	static GameObject Toy(string name)
	{
		var toy = Node(name, null);
		var controller = toy.AddComponent<BallController>();
		var ragdoll = toy.AddComponent<Ragdoll>();
		toy.AddComponent<Rigidbody>();
		toy.AddComponent<ConstantForce>();
		ragdoll.root = Node("Root", toy);
		ragdoll.root.AddComponent<ConstantForce>();
		ragdoll.root.AddComponent<SkinnedMeshRenderer>();
		// Root comes first, then the ten bones, all children of Root, giving eleven limbs in the
		// order of bones.
		var limbs = new[] { ragdoll.root }.Concat(bones.Select(b => Node(b, ragdoll.root))).ToList();
		foreach (GameObject limb in limbs)
		{
			limb.AddComponent<Rigidbody>();
			limb.AddComponent<BoxCollider>();
			// Each limb's patch points back at the toy's BallController.
			limb.AddComponent<RagdollCollisionPatch>().ballcontroller = controller;
		}
		// BallController, ragdollballScript and, on top6, teddy are given the same list object. A
		// clone made by Engine.Instantiate gets a separate copy of the list for each field.
		controller.joints = limbs;
		ragdoll.root.AddComponent<ragdollballScript>().objeler = limbs;
		if (name == "top6") toy.AddComponent<teddy>().objeler = limbs;
		return toy;
	}
}
