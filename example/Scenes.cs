// The host's part: builds scene 0 (menu) and scene 1 (level) in code, with the objects,
// references, names, tags and layers that the game's scripts use, and makes the assets that
// they load through Resources. Art is blank placeholders named for what they show. World x, y
// is the screen point; the camera looks along z from -10.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each mask below is 1 shifted by one of these layers, so SceneButtonLayer 11 gives 2048, and
	/// every collider a script must hit has to sit on the matching layer.
	/// </summary>
	public const int ClothLayer = 8, TouchLayer = 9, PropsLayer = 10, SceneButtonLayer = 11;
	/// <summary>
	/// The position of each cloth type here is its index within a set: 0 hair, 1 hand, 2 pants. The
	/// i % 3 arithmetic in Level depends on this order.
	/// </summary>
	static readonly string[] clothTypes = { "hair", "hand", "pants" };
	static readonly string[] seasons = { "spring", "summer", "autumn", "winter" };
	/// <summary>
	/// Power-up materials are made in this order, so index 0 of propsMaterials is slow and index 7
	/// is fast.
	/// </summary>
	static readonly string[] powerUps = { "slow", "stop", "patience up", "patience down", "boom", "slump", "recycle", "fast" };

	public static void Build(int scene)
	{
		// Any scene number other than 0 builds the level.
		if (scene == 0) Menu();
		else Level();
	}

	// ---- helpers: a named object, what it shows, a box collider, a button, a text, a sound ----

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name) { active = active };
		// A null parent leaves the object at the root, so x, y, z are world coordinates; otherwise
		// they are relative to the parent.
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Textures are blank 1×1 images and only the name carries meaning; the tests read these names
	/// to tell which picture is shown.
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };

	/// <summary>
	/// The material and its texture share one name, so a material can be matched by name, such as
	/// "slow power-up on".
	/// </summary>
	static Material Mat(string texture) => new Material(texture) { mainTexture = Tex(texture) };

	static Renderer Shown(GameObject go, string texture)
	{
		var r = go.AddComponent<Renderer>();
		r.material = Mat(texture);
		return r;
	}

	/// <summary>
	/// The scale sets the box's size, and the layer decides which raycast mask can hit it; the
	/// default layer 0 is outside every mask built here.
	/// </summary>
	static GameObject Solid(GameObject go, float width, float height, float depth = 1, int layer = 0)
	{
		go.transform.localScale = new Vector3(width, height, depth);
		go.layer = layer;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// Buttons sit at z -1 in front of their parent as 3×2 boxes. They show the lowercased name
	/// plus " button", so "Level 2" shows "level 2 button". The script and the method name are
	/// stored on the button.
	/// </summary>
	static T Button<T>(string name, float x, float y, GameObject parent, MonoBehaviour script, string method) where T : UIButton
	{
		GameObject go = Solid(Obj(name, x, y, -1, parent), 3, 2);
		Shown(go, name.ToLower() + " button");
		var button = go.AddComponent<T>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// This is the plain form. The generic form lets the pause panel make UIStateToggleBtn toggles.
	/// </summary>
	static UIButton Button(string name, float x, float y, GameObject parent, MonoBehaviour script, string method) =>
		Button<UIButton>(name, x, y, parent, script, method);

	static SpriteText Text(string name, float x, float y, GameObject parent = null) => Obj(name, x, y, -1, parent).AddComponent<SpriteText>();

	/// <summary>A shown part of a customer, named after it.</summary>
	static GameObject Part(GameObject owner, string part, float x = 0, float y = 0)
	{
		// The part is named after its owner, as in "Customer 1 hair", and sits 0.1 in front so it
		// draws over the owner.
		GameObject go = Obj(owner.name + " " + part, x, y, -0.1f, owner);
		Shown(go, part);
		return go;
	}

	static AudioSource Sound(string name, GameObject parent = null) => Obj(name, 0, 0, 0, parent).AddComponent<AudioSource>();

	/// <summary>
	/// make receives each index from 0 to count - 1 in order; a count of 0 gives an empty array.
	/// </summary>
	static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

	static Camera MainCamera()
	{
		GameObject go = Obj("Main Camera", 0, 0, -10);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// ---- scene 0: the menu ----

	static void Menu()
	{
		Camera camera = MainCamera();
		// Every page button calls a method on this one MainMenuControl, and the fields set below
		// are the pages it switches between.
		var menu = Obj("Menu").AddComponent<MainMenuControl>();
		menu.menuBgAudio = Sound("Menu music");
		menu.menuClickAudio = Sound("Click sound");

		menu.mainMenu = Obj("Title page", 0, 0);
		Shown(menu.mainMenu, "title");
		Button("Start", 0, 2, menu.mainMenu, menu, "MainMenuToScenesSelect");
		Button("About", 0, -1, menu.mainMenu, menu, "MainMenuToAbout");
		Button("Tutorial", 0, -4, menu.mainMenu, menu, "MainMenuToTutorial");
		Button("Exit", 0, -7, menu.mainMenu, menu, "AppExit");
		Button("Leaderboard", -10, -7, menu.mainMenu, menu, "OpenLeaderBoards");
		Button("Discussion", 10, -7, menu.mainMenu, menu, "OpenDiscussion");

		menu.scenesSelect = Obj("Chapter page", 0, 0);
		var check = menu.scenesSelect.AddComponent<SceneButtonCheck>();
		check.mainCamera = camera;
		// The chapter boxes are on SceneButtonLayer, and this mask is what SceneButtonCheck tests
		// taps against. Moving either one alone stops chapter taps.
		check.layerSceneButton = 1 << SceneButtonLayer;
		for (int i = 0; i < 4; i++)
		{
			// Chapters 0 to 3 sit at x -9, -3, 3 and 9, each 4×4. MenuTests taps (-3, 0) for
			// chapter 1 and (3, 0) for chapter 2.
			GameObject chapter = Solid(Obj("Chapter " + i, -9 + 6 * i, 0, 0, menu.scenesSelect), 4, 4, 1, SceneButtonLayer);
			Shown(chapter, "chapter " + i + " locked");
			var select = chapter.AddComponent<ScenesSelectControl>();
			select.sceneIndex = i;
			select.mainMenuControl = menu;
			// There are four textures per chapter, in the order locked, open, open, pressed, each
			// prefixed with the chapter, as in "chapter 1 pressed".
			select.texture = new[] { "locked", "open", "open", "pressed" }.Select(s => (Texture)Tex("chapter " + i + " " + s)).ToArray();
		}
		Button("Back", -13, -8, menu.scenesSelect, menu, "ScenesSelectToMainMenu");
		// The page is built active and then switched off with all its children, so only the title
		// page shows at the start.
		menu.scenesSelect.SetActiveRecursively(false);

		menu.levelsSelect = Obj("Level page", 0, 0);
		menu.levelTextrue = Many(4, i => Tex("chapter " + i + " level button"));
		var first = Button("Level 1", -10, 0, menu.levelsSelect, menu, "LevelStart1");
		menu.levelIcon = new GameObject[8];
		// For k from 2 to 5, the button goes to slot 2k - 4 and its lock to slot 2k - 3, both at x
		// -15 + 5k. For example, k = 2 fills slots 0 and 1 at x -5, and k = 5 fills slots 6 and 7
		// at x 10.
		for (int k = 2; k <= 5; k++)
		{
			menu.levelIcon[2 * k - 4] = Button("Level " + k, -15 + 5 * k, 0, menu.levelsSelect, menu, "LevelStart" + k).gameObject;
			menu.levelIcon[2 * k - 3] = Obj("Level " + k + " lock", -15 + 5 * k, 0, -1, menu.levelsSelect);
			Shown(menu.levelIcon[2 * k - 3], "lock");
		}
		// These are the five button renderers in level order: Level 1, then the even slots of
		// levelIcon, which hold the buttons for levels 2 to 5 and skip the locks.
		menu.levelRenderer = new[] { first.gameObject }.Concat(menu.levelIcon.Where((icon, i) => i % 2 == 0)).Select(g => g.renderer).ToArray();
		Button("Back", -13, -8, menu.levelsSelect, menu, "LevelsSelectToScenesSelect");
		menu.levelsSelect.SetActiveRecursively(false);

		menu.aboutScene = Obj("About page", 0, 0);
		Shown(menu.aboutScene, "about");
		Button("Back", -13, -8, menu.aboutScene, menu, "AboutToMainMenu");
		menu.aboutScene.SetActiveRecursively(false);

		menu.tutorialScene = Obj("Tutorial page", 0, 0);
		menu.tutorialScene.AddComponent<ShowAllTutorial>().tutorialList = Obj("Tutorial list", 0, 1, 0, menu.tutorialScene).AddComponent<UIScrollList>();
		Button("Back", -13, -8, menu.tutorialScene, menu, "TutorialToMainMenu");
		menu.tutorialScene.SetActiveRecursively(false);

		// The loading and story images start inactive at z -5, in front of the pages.
		menu.loadingTexture = Obj("Loading", 0, 0, -5, null, false);
		Shown(menu.loadingTexture, "loading");
		menu.gutTexture = Obj("Story intro", 0, 0, -5, null, false);
		Shown(menu.gutTexture, "story intro");
	}

	// ---- scene 1: the level saved under "MC level" ----

	/// <summary>The conveyor's shape: along the top, round the right end, back along the bottom.</summary>
	static readonly Vector3[] conveyor =
	{
		new Vector3(-15, 0), new Vector3(0, 0), new Vector3(13, 0), new Vector3(15, -2.5f),
		new Vector3(13, -5), new Vector3(0, -5), new Vector3(-15, -5)
	};

	/// <summary>
	/// Counts the scene items made by Asset for the current level, so each one takes the next slot.
	/// </summary>
	static int sceneItems;

	static void Level()
	{
		// Reset first, so the items of a freshly built level start again at the leftmost slot.
		sceneItems = 0;
		var gm = Obj("GameManager").AddComponent<GameManager>();
		Camera camera = MainCamera();
		// GameManager gets both cameras for its pause effect, and LevelTests checks that each one
		// gets an enabled BlurEffect.
		gm.PauseEffectCameras = new[] { camera, Obj("Background camera", 0, 0, -10).AddComponent<Camera>() };
		// At z 20 the background lies behind everything else.
		gm.backgroundRenderer = Shown(Obj("Background", 0, 0, 20), "background");
		gm.blackScreen = Tex("black screen");
		gm.sceneAudioBg = seasons.Select(s => Sound(s + " music")).ToArray();
		gm.removeAudio = Sound("Remove sound");
		gm.accountAudio = Sound("Account sound");
		gm.toolsAudio = Sound("Tools sound");
		gm.menuClickAudio = Sound("Click sound");
		gm.sceneItemManager = Obj("SceneItemManager").AddComponent<SceneItemManager>();

		var path = Obj("MovePath").AddComponent<MovePathManager>();
		// One child point is made per conveyor vertex, in order. The path runs along the top from
		// x -15 to 13, rounds the right end at (15, -2.5) and returns along y -5.
		path.prePath = conveyor.Select((p, i) => Obj("Conveyor point " + i, p.x, p.y, p.z, path.gameObject).transform).ToArray();
		path.lineWaypointGroup = Obj("Waypoints", 0, 0, 0, path.gameObject);
		// This is the waypoint template with radius 0.3. It is passed through Engine.Asset, and
		// the returned object's transform becomes the prefab used by CreateLineWayPoint.
		GameObject waypoint = new GameObject("Waypoint");
		waypoint.AddComponent<WayPoint>().radius = 0.3f;
		path.waypointPrefab = Engine.Asset(waypoint).transform;
		// movePath starts as an empty array before CreateLineWayPoint runs; EditorTests later
		// finds twenty points after calling it.
		path.movePath = new Transform[0];
		path.CreateLineWayPoint();
		// All twenty entries are this one manager, so every index yields the same path.
		gm.movePathArray = Many(20, i => path);
		// segmentCount is the length of the first entry of segmentDistanceData, read through the
		// UnityScript array type.
		gm.segmentCount = ((UnityScript.Lang.Array)SegmentDistanceData.segmentDistanceData[0]).length;

		// This is the score popup template. Its ActiveScoreControl points at the object's own
		// SpriteText, and LevelTests finds each copy as "Score(Clone)".
		SpriteText scorePrefab = Text("Score", 0, 0);
		scorePrefab.gameObject.AddComponent<ActiveScoreControl>().spriteText = scorePrefab;
		Engine.Asset(scorePrefab.gameObject);

		var clothes = Obj("Clothes").AddComponent<ClothesManager>();
		gm.clothesManager = clothes;
		clothes.gameManager = gm;
		// Thirty materials, three per set: i / 3 is the set and i % 3 the type. For example, i =
		// 22 gives "set 7 hand".
		clothes.clothMaterialsArray = Many(30, i => Mat("set " + i / 3 + " " + clothTypes[i % 3]));
		// The cloth template is 2×2 on ClothLayer, matching the cloth mask given to
		// HighlightTouchCloth below.
		GameObject cloth = Solid(Obj("Cloth", 0, 0), 2, 2, 1, ClothLayer);
		var clothControl = cloth.AddComponent<ClothControl>();
		clothControl.plane = Obj("Cloth plane", 0, 0, 0, cloth);
		Shown(clothControl.plane, "cloth");
		clothControl.activeScore = scorePrefab.gameObject;
		clothes.clothPrefab = Engine.Asset(cloth);
		// These are the speed indicator materials, in the order fast, slow, stop, reverse.
		clothes.propsMaterials = new[] { "fast", "slow", "stop", "reverse" }.Select(s => Mat(s + " power-up on")).ToArray();
		// The speed and recycle indicators sit at the bottom left at z -1, and Cooldown hides
		// their pictures at the start.
		clothes.speedProps = Obj("Speed power-up", -14, -9, -1);
		clothes.recycleProps = Obj("Recycle power-up", -10, -9, -1);
		clothes.speedCoolDownControl = Cooldown(clothes.speedProps, "speed");
		clothes.recycleCoolDownControl = Cooldown(clothes.recycleProps, "recycle");
		Obj("StarParticle").AddComponent<ParticleEmitter>();

		var props = Obj("PropsWayoint").AddComponent<PropsWayointManager>();
		gm.propsWayointManager = props;
		props.propsMaterials = powerUps.Select(s => Mat(s + " power-up")).ToArray();
		// Route g has two points at x -16 + 8g, the first at y -2.5 and the second at y -8. Since
		// g runs from 0 to 4, the routes span x -16 to 16.
		Transform[] Group(int g) => Many(2, i => Obj("Power-up route " + g + "." + i, -16 + 8 * g, i == 0 ? -2.5f : -8, -1, props.gameObject).transform);
		props.waypoint1 = Group(0);
		props.waypoint2 = Group(1);
		props.waypoint3 = Group(2);
		props.waypoint4 = Group(3);
		props.waypoint5 = Group(4);
		// The power-up template is on PropsLayer at z -1, matching the props mask.
		GameObject powerUp = Solid(Obj("Power-up", 0, 0, -1), 2, 2, 1, PropsLayer);
		var propsControl = powerUp.AddComponent<PropsControl>();
		propsControl.plane = Obj("Power-up plane", 0, 0, 0, powerUp);
		Shown(propsControl.plane, "power-up");
		propsControl.bufferAudio = Sound("Power-up sound", powerUp);
		propsControl.debufferAudio = Sound("Power-down sound", powerUp);
		props.propsPrefab = Engine.Asset(powerUp);

		// Entries 0 and 1 are the male and female body sheets. From index 2 on, i - 2 splits like
		// the cloth materials, so i = 23 gives "set 7 hair worn".
		Texture[] man = Many(32, i => (Texture)Tex(i < 2 ? (i == 0 ? "male" : "female") + " body sheet" : "set " + (i - 2) / 3 + " " + clothTypes[(i - 2) % 3] + " worn"));
		Texture[] faces = { Tex("male glad sheet"), Tex("female glad sheet") };
		Material[] faceMaterials = Many(12, i => Mat("face " + i));
		gm.human = new GameObject[4];
		gm.humanControlArray = new HumanControl[4];
		for (int k = 0; k < 4; k++)
		{
			// Customers stand at y 5 and x -10.5, -3.5, 3.5 and 10.5. LevelTests drops pieces at
			// (-3.5, 5) to reach customer 1.
			GameObject human = Solid(Obj("Customer " + k, -10.5f + 7 * k, 5), 4, 6);
			var h = human.AddComponent<HumanControl>();
			h.humanIndex = k;
			h.body = Part(human, "body");
			h.hair = Part(human, "hair", 0, 1.5f);
			h.hand = Part(human, "hand", 0.36f);
			h.pants = Part(human, "pants", 0, -1.5f);
			h.patience = Part(human, "patience", 0, 3.5f);
			h.face_patience = Part(human, "face", 0, 2);
			h.face_puton = Part(human, "put-on face", 0, 2);
			h.face_Motion = Part(human, "glad face", 0, 2);
			h.manTexture = man;
			h.faceTexture = faces;
			h.emptyTexture = Tex("nothing worn");
			h.patiencePointMaterials = Many(4, i => Mat("patience " + (i + 1)));
			h.faceMaterials = faceMaterials;
			h.activeScore = scorePrefab.gameObject;
			h.enterAudio = Sound("Enter sound", human);
			h.jumpAudio = Sound("Jump sound", human);
			h.maleGladAudio = Sound("Male glad sound", human);
			h.femaleGladAudio = Sound("Female glad sound", human);
			h.maleSadAudio = Sound("Male sad sound", human);
			h.femaleSadAudio = Sound("Female sad sound", human);
			// Only customer 1 starts active; the others are switched off together with all their
			// parts.
			human.SetActiveRecursively(k == 1);
			gm.human[k] = human;
			gm.humanControlArray[k] = h;
		}
		// In the order the customers join (1, 2, 3, 0): the power-ups' patience changes reach those
		// on stage first. HumanControl finds the GameManager in Start, so one still to come throws.
		clothes.humanControls = new[] { 1, 2, 3, 0 }.Select(k => gm.humanControlArray[k]).ToArray();

		var touch = Obj("HighlightTouchCloth").AddComponent<HighlightTouchCloth>();
		// Each mask matches the layer of the boxes it must hit: cloth pieces, the touch plane and
		// power-ups.
		touch.layerCloth = 1 << ClothLayer;
		touch.layerTouch = 1 << TouchLayer;
		touch.layerProps = 1 << PropsLayer;
		// The 40×24 touch plane at z 5 lies behind the pieces and covers the whole view.
		Solid(Obj("Touch plane", 0, 0, 5), 40, 24, 1, TouchLayer);
		// The dragged cloth and its plane both start inactive, and the plane shows "empty".
		touch.specialCloth = Solid(Obj("Dragged cloth", 0, 0, 0, null, false), 2, 2, 12);
		touch.specialClothControl = touch.specialCloth.AddComponent<SpecialClothControl>();
		touch.specialClothControl.clothesManager = clothes;
		touch.specialClothControl.emptyMat = Mat("empty");
		touch.specialClothControl.planeRenderer = Shown(Obj("Dragged cloth plane", 0, 0, 0, touch.specialCloth, false), "empty");

		gm.spriteScoreText = Text("Score text", 0, 9.5f);
		gm.spriteLifeText = Text("Life text", 14.5f, 7);
		gm.lifeBar = Obj("Life bar", 14.5f, 2);
		// The fill starts at y scale 4 with factor 4. LevelTests expects 3.2 when life drops from
		// 5 to 4 (4 × 4/5), and 0 when the level fails.
		var fill = Obj("Life bar fill", 0, 0, 0, gm.lifeBar).AddComponent<LifeBarControl>();
		fill.factor = 4;
		fill.transform.localScale = new Vector3(0.8f, 4, 1);
		Shown(fill.gameObject, "life bar");
		gm.lifeBarControl = fill;
		gm.pauseButton = Button("Pause", -14.5f, 9, null, gm, "SetPause").gameObject;

		// The pause panel waits off screen at y 200. LevelTests sees it at y 0 while paused and
		// back at 200 after resuming.
		gm.pausePanel = Obj("Pause panel", 0, 200);
		Shown(gm.pausePanel, "pause panel");
		Button("Resume", 0, 3, gm.pausePanel, gm, "SetResume");
		// The generic Button makes these UIStateToggleBtn toggles, whose StateNum the tests read.
		gm.musicBtn = Button<UIStateToggleBtn>("Music", -4, 0, gm.pausePanel, gm, "MusicStateChange");
		gm.soundBtn = Button<UIStateToggleBtn>("Sound", 4, 0, gm.pausePanel, gm, "SoundStateChange");
		Button("Forum", 0, -3, gm.pausePanel, gm, "OpenForum");
		Button("Menu", 0, -6, gm.pausePanel, gm, "SetMenu");

		ScorePanel(gm, man, faces, faceMaterials);

		gm.tutorialPanel = Obj("Tutorial panel", 0, 0, -6);
		Shown(gm.tutorialPanel, "tutorial panel");
		gm.tutorialList = Obj("Tutorial list", 0, 0, -1, gm.tutorialPanel).AddComponent<UIScrollList>();
	}

	static PropsCoolDownControl Cooldown(GameObject powerUp, string name)
	{
		// The indicator picture starts with its renderer off, and its cooldown bar is a child 0.1
		// in front.
		Shown(powerUp, name + " power-up on").enabled = false;
		GameObject bar = Obj(name + " cooldown", 0, 0, -0.1f, powerUp);
		Shown(bar, "cooldown bar");
		return bar.AddComponent<PropsCoolDownControl>();
	}

	static void ScorePanel(GameManager gm, Texture[] man, Texture[] faces, Material[] faceMaterials)
	{
		gm.scorePanel = Obj("Score panel", 0, 0, -4);
		var score = gm.scorePanel.AddComponent<ScoreManager>();
		gm.scoreManager = score;
		score.gameManager = gm;
		// The result buttons lie along y -7 at x -6, -2 and 2, with Next at x 6 on the success
		// panel; LevelTests clicks these points.
		score.spriteScoreText = Text("Result score", 0, 6, gm.scorePanel);
		Button("Again", -6, -7, gm.scorePanel, gm, "SetAgain");
		Button("Result menu", -2, -7, gm.scorePanel, gm, "SetMenu");
		Button("Quit", 2, -7, gm.scorePanel, gm, "SetQuit");
		score.starTexture = new[] { Tex("star empty"), Tex("star full") };
		score.newHighSocreTexture = new[] { Tex("no new best"), Tex("new best") };

		score.successPanel = Obj("Success panel", 0, 0, 0, gm.scorePanel);
		Shown(score.successPanel, "success");
		// The three stars sit at x -3, 0 and 3: this round's stars at y 3 and the best stars at y
		// 0.
		score.star = Many(3, i => Shown(Obj("Star " + (i + 1), -3 + 3 * i, 3, -1, score.successPanel), "star"));
		score.highStar = Many(3, i => Shown(Obj("Best star " + (i + 1), -3 + 3 * i, 0, -1, score.successPanel), "star"));
		score.spriteHighScoreText = Text("Best score", 0, -2, score.successPanel);
		score.newHighSocre = Shown(Obj("New best", 4, -2, -1, score.successPanel), "no new best");
		Button("Next", 6, -7, score.successPanel, gm, "SetNextLevel");

		score.failedPanel = Obj("Failed panel", 0, 0, 0, gm.scorePanel);
		Shown(score.failedPanel, "failed");

		// This is the finished-customer template. Its parts sit at offset 0, it shares textures
		// with the customers, and it passes through Engine.Asset into humanDone.
		GameObject done = Obj("Dressed customer", 0, 0);
		var d = done.AddComponent<HumanDoneControl>();
		d.body = Part(done, "body");
		d.hair = Part(done, "hair");
		d.hand = Part(done, "hand");
		d.pants = Part(done, "pants");
		d.face_patience = Part(done, "face");
		d.face_Motion = Part(done, "glad face");
		d.manTexture = man;
		d.faceTexture = faces;
		d.faceMaterials = faceMaterials;
		score.humanDone = Engine.Asset(done);
		// The panel is switched off only after all its children exist, so they start hidden with
		// it.
		gm.scorePanel.SetActiveRecursively(false);
	}

	// ---- the assets that Resources.Load asks for ----

	static readonly string[] tutorialPages = { "1_1", "1_2", "1_3", "2", "3", "4", "5", "6", "7_1", "7_2", "11", "13", "15" };
	/// <summary>
	/// These pages get a close button calling HideTutorial; every other listed page gets a next
	/// button calling SelectutorialPageTwo.
	/// </summary>
	static readonly string[] lastPages = { "1_2", "2", "7_1", "11" };

	public static UnityEngine.Object Asset(string path)
	{
		// The name is the text after the last slash; with no slash, LastIndexOf gives -1 and the
		// whole path is used.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (path.StartsWith("BackGroundTexture/")) return Tex(name + " background");
		if (path.StartsWith("SceneItem/"))
		{
			string item = name.Replace("_Prefab", "");
			// The slot is the item count mod 9, placed at x -14 + 3.5 × slot, y -9, z 15. The
			// tenth item wraps back to x -14.
			GameObject go = Obj(item, -14 + 3.5f * (sceneItems++ % 9), -9, 15);
			Shown(go, item + " frame 0");
			var control = go.AddComponent<SceneItemControl>();
			control.frameTime = 0.5f;
			control.animTexture = Many(3, i => (Texture)Tex(item + " frame " + i));
			return Engine.Asset(go);
		}
		string page = name.Replace("TutorialPage_Prefab_", "");
		// Anything that is not a background, a scene item or a listed tutorial page returns null,
		// so "Tutorial/TutorialPage_Prefab_9" gives null.
		if (!path.StartsWith("Tutorial/") || !tutorialPages.Contains(page)) return null;
		GameObject root = Obj("Tutorial page " + page, 0, 0);
		// The picture is a 24×14 box one unit up; MenuTests expects its collider to be disabled in
		// the menu's browser.
		Shown(Solid(Obj("Tutorial page " + page + " picture", 0, 1, 0, root), 24, 14), "tutorial " + page);
		bool last = lastPages.Contains(page);
		GameObject button = Button("Tutorial page " + page + (last ? " close" : " next"), 9, -7, root, null,
			last ? "HideTutorial" : "SelectutorialPageTwo").gameObject;
		// The button at (9, -7) has no script. MenuTests finds it by this tag, and LevelTests
		// clicks (9, -7) to turn the pages.
		button.tag = "TutorialButton";
		return Engine.Asset(root);
	}
}
