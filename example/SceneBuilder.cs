// Unity's part, played by the example: each scene with just the objects, components and field values that the
// game's scripts use, as the Unity scenes would hold them. Missing art is a blank placeholder texture.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>
	/// Only this name is fixed here; the other scene names come from the Scenes constants.
	/// </summary>
	public const string FIRST_SCENE = "Zero";

	/// <summary>
	/// This must run before Host.LoadScene. Registering a name again replaces its builder, because
	/// RegisterScene assigns into a dictionary.
	/// </summary>
	public static void RegisterAll()
	{
		Register(FIRST_SCENE, BuildZero);
		// Scenes are registered under Scenes names, while GoToScene, PreloaderScript and
		// SaveCurrentScene are given ScenesList names. A name that matches no registered builder
		// only logs that the level couldn't be loaded.
		Register(Scenes.THE_FIRST, BuildTheFirst);
		Register(Scenes.MAIN_MENU, BuildMainMenu);
		Register(Scenes.PUZZLE_MENU_PRELOADER, BuildPreloader);
		Register(Scenes.PUZZLES_MENU, BuildPuzzlesMenu);
		Register(Scenes.PUZZLE_SCENE, BuildPuzzle);
	}

	static void Register(string name, Action build)
	{
		// The wrapper prints "scene NAME" to the console before building, so scene changes appear
		// among the command output. The build runs inside Host.Build, which delays Awake until
		// every object is made.
		Host.RegisterScene(name, () =>
		{
			Console.WriteLine("scene " + name);
			build();
		});
	}

	static void BuildZero()
	{
		// This scene has no camera, so look lists nothing until another scene is loaded.
		GameObject zero = Make("Zero", 0, 0, 0);
		zero.AddComponent<ZeroScript>();
		zero.AddComponent<RotationFix>();
	}

	static void BuildTheFirst()
	{
		GameObject first = Make("TheFirst", 0, 0, 0);
		// Data reads its file during the build, so a missing file throws out of the scene load.
		first.AddComponent<PuzzleData>().xmlData = Data("puzzles.xml");
		Localizer localizer = first.AddComponent<Localizer>();
		localizer.enXml = Data("lang_en.xml");
		localizer.jpXml = Data("lang_jp.xml");
		localizer.ruXml = Data("lang_ru.xml");
		localizer.chXml = Data("lang_ch.xml");
		localizer.itXml = Data("lang_it.xml");
		localizer.esXml = Data("lang_es.xml");
		localizer.koXml = Data("lang_ko.xml");
		localizer.trXml = Data("lang_tr.xml");
		localizer.ptXml = Data("lang_pt.xml");
		FontLocalizer fonts = first.AddComponent<FontLocalizer>();
		// The fonts carry only a name.
		fonts.normalFont = new Font { name = "normal" };
		fonts.specialFont = new Font { name = "special" };
		// FontColors is called twice, so the normal and special lists get separate Material
		// objects with the same five colours.
		fonts.normalColors = FontColors();
		fonts.specialColors = FontColors();
		PopupManager popups = first.AddComponent<PopupManager>();
		// Host.Prefab takes the popup out of the scene: it gets no Awake or Update, and scene
		// loads leave it alone.
		popups.pausePopupPrefab = Host.Prefab(Show("PausePopup", 0, 0, 0, null, "pause_popup", 6, 4));
		popups.endGamePopupPrefab = EndGamePopupPrefab();
		first.AddComponent<CursorUtils>();
		first.AddComponent<TiltUtils>();
		// Awake runs after the builder returns, in the order components were added. Here that is
		// PuzzleData first and TheFirst last among this object's behaviours, followed by those of
		// BackgroundSound and BlackFader.
		first.AddComponent<TheFirst>();

		GameObject music = Make("BackgroundSound", 0, 0, 0);
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = new AudioClip { name = "music" };
		// A looping clip stays playing once Play is called, so look can report "playing music".
		musicSource.loop = true;
		music.AddComponent<BackgroundSound>();

		GameObject fader = Make("BlackFader", 0, 0, 0);
		// The GUITexture is created and wired to guiTex in one statement. Its colour starts black,
		// so look shows it with alpha 1.00 until it is changed.
		fader.AddComponent<BlackFader>().guiTex = fader.AddComponent<GUITexture>();
		fader.AddComponent<Fade>();
	}

	static void BuildMainMenu()
	{
		// Only a camera named exactly "Main Camera" is tagged, which is what lets Camera.main find
		// it.
		Camera cam = MakeCamera("Main Camera", new Vector3(0, 5, -10), 26.57f);
		CameraTilt tilt = cam.gameObject.AddComponent<CameraTilt>();
		// This must stay equal to the camera position passed above.
		tilt.initialPos = new Vector3(0, 5, -10);
		Show("background", 0, 0, 8, null, "menu_background", 30, 20).AddComponent<BackgroundEffect>();
		Show("title", 0, 2.5f, 0, null, "title", 6, 1.5f).AddComponent<TitleScript>();
		// Button adds a collider the size of the picture, so raycasts from the screen can hit it.
		GoToScene play = Button("Play", 0, 0, 0, null, "play_button", 3, 1.2f).AddComponent<GoToScene>();
		play.levelToLoad = ScenesList.PUZZLE_MENU_PRELOADER;
		play.haveEffect = true;
		// Score has no renderer of its own; only its two text children show.
		ScoreText score = Make("Score", 0, 0, 0).AddComponent<ScoreText>();
		score.scoreText = Text("scoreText", 0, -2.5f, 0, score.gameObject);
		// Each shadow sits 0.05 right of, below and further along z than its text.
		score.scoreTextShadow = Text("scoreTextShadow", 0.05f, -2.55f, 0.05f, score.gameObject);
		GameObject manager = Make("SceneManager", 0, 0, 0);
		// The two scene-name fields that ScenesList supplies in this scene are play.levelToLoad
		// and this one.
		manager.AddComponent<SaveCurrentScene>().currentScene = ScenesList.MAIN_MENU;
		manager.AddComponent<InteractionUtils>();
	}

	static void BuildPreloader()
	{
		MakeCamera("Main Camera", new Vector3(0, 0, -10), 0);
		GameObject preloader = Make("Preloader", 0, 0, 0);
		preloader.AddComponent<PreloaderScript>().levelToLoad = ScenesList.PUZZLES_MENU;
		PreloaderAnim anim = preloader.AddComponent<PreloaderAnim>();
		// The four tiles sit at x = -3, -1, 1 and 3 (i * 2 - 3). They stay in the scene rather
		// than being made prefabs.
		anim.tiles = Enumerable.Range(0, 4).Select(i => (FallingFloorTile)Tile("tile" + i, i * 2 - 3, 0, 0).GetComponent(typeof(FallingFloorTile))).ToArray();
		anim.loadingLabel = Text("loading", 0, -2, 0, preloader);
		Show("loadingIcon", 0, 2.5f, 0, null, "loading_icon", 1, 1).AddComponent<LoadingEffect>();
	}

	static void BuildPuzzlesMenu()
	{
		MakeCamera("Main Camera", new Vector3(0, 2.2f, -10), 0);
		GameObject row = Make("Scrollable", 0, 0, 0);
		ScrollingScript scrolling = row.AddComponent<ScrollingScript>();
		scrolling.minBound = 8;
		scrolling.maxBound = 8;
		// The three textures are given in this order and are named only.
		row.AddComponent<GameIcons>().ICONS_LIST = new[] { "level_icon_512", "choose_hidden_frame", "comingSoon_Icon" }.Select(n => new Texture { name = n }).ToArray();
		GameObject menu = Make("PuzzlesMenu", 0, 0, 0);
		PuzzlesMenuMain main = menu.AddComponent<PuzzlesMenuMain>();
		main.scrollable = row;
		main.chooseLvlLabel = Text("chooseLevel", 0, 7.2f, 0, menu);
		main.chooseLvlLabelShadow = Text("chooseLevelShadow", 0.05f, 7.15f, 0.05f, menu);
		// The controller sits on the Scrollable row, not on the menu object, and is linked to the
		// menu script.
		GameIconsController controller = row.AddComponent<GameIconsController>();
		controller.mainScript = main;
		controller.gameIconPrefab = GameIconPrefab();
		menu.AddComponent<SaveCurrentScene>().currentScene = ScenesList.PUZZLES_MENU;
		menu.AddComponent<InteractionUtils>();
	}

	static void BuildPuzzle()
	{
		// The HUD camera at x = 100 faces the Hud objects built at that x, far from the game area.
		MakeCamera("Main Camera", new Vector3(0, 16, 0), 90);
		MakeCamera("HudCam", new Vector3(100, 0, -10), 0);

		GameObject background = Make("GameBackground", 0, 0, 0);
		GameBackgroundEffect effect = background.AddComponent<GameBackgroundEffect>();
		effect.cloud1 = Show("cloud1", 0, -4, 3, null, "cloud", 3, 1);
		effect.cloud2 = Show("cloud2", 2, -4, -3, null, "cloud", 3, 1);
		effect.sun = Show("sun", -8, -4, 4, null, "sun", 2, 2);
		iTweenPath sunPath = background.AddComponent<iTweenPath>();
		sunPath.pathName = "SunAnimPath";
		// The first node equals the sun's starting position.
		sunPath.nodes = new[] { new Vector3(-8, -4, 4), new Vector3(0, -4, 7), new Vector3(8, -4, 4) };

		// Children take local positions, so the pause button lands at world (107, 4.5, 0), 10
		// units in front of HudCam.
		GameObject hud = Make("Hud", 100, 0, 0);
		hud.AddComponent<Clock>();
		GameHudScript hudScript = hud.AddComponent<GameHudScript>();
		hudScript.pauseBtn = Button("pause", 7, 4.5f, 0, hud, "pause_button", 1, 1);
		hudScript.levelText = Text("level", -6, 4.5f, 0, hud);
		hudScript.levelTextShadow = Text("levelShadow", -5.95f, 4.45f, 0.05f, hud);

		GameObject game = Make("FallingFloor", 0, 0, 0);
		// This AudioSource has no clip, so look never lists it as playing.
		game.AddComponent<AudioSource>();
		FallingFloorMain main = game.AddComponent<FallingFloorMain>();
		main.gameBackgroundScript = effect;
		main.gameHudScript = hudScript;
		// Prefab also takes the tile's arrow child out of the scene, because it recurses over
		// children.
		main.TilePrefab = Host.Prefab(Tile("Tile", 0, 0, 0));
		main.Columns = new[] { Host.Prefab(Column("Column")), Host.Prefab(Column("Column2")) };
		main.exitPrefab = Host.Prefab(Show("Exit", 0, 0, 0, null, "exit", 1, 1));
		main.clickSound = new AudioClip { name = "click" };
		main.brokenTileSound = new AudioClip { name = "broken" };
		main.resetTilesSound = new AudioClip { name = "reset" };
		main.errorSound = new AudioClip { name = "error" };
		game.AddComponent<InteractionUtils>();
	}

	// prefabs

	static GameObject GameIconPrefab()
	{
		GameObject icon = Make("GameIcon", 0, 0, 0);
		// The collider matches the icon picture's 3.5 by 4 size.
		icon.AddComponent<Collider>().size = new Vector3(3.5f, 4, 0.2f);
		icon.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		GameIcon script = icon.AddComponent<GameIcon>();
		// A null texture name gives a material with no texture, so look prints none for it.
		script.iconObject = Show("icon", 0, 0, 0, icon, null, 3.5f, 4);
		script.levelText = Text("level", 0, 0.6f, -0.1f, icon);
		script.pointsText = Text("points", 0, -0.8f, -0.1f, icon);
		GameObject stars = Make("stars", 0, -1.5f, -0.1f, icon);
		script.starsIconsScript = stars.AddComponent<StarsIcons>();
		// The stars sit at x = -1, 0 and 1 under "stars", which is at y = -1.5. They are hidden,
		// so look and tap skip them while their renderers stay disabled.
		script.starsIconsScript.stars = Enumerable.Range(0, 3).Select(i => Hidden(Show("star" + i, i - 1, 0, 0, stars, "star", 0.8f, 0.8f))).ToArray();
		return Host.Prefab(icon);
	}

	static GameObject EndGamePopupPrefab()
	{
		GameObject popup = Make("EndGamePopup", 0, 0, 0);
		popup.AddComponent<AudioSource>();
		EndGamePopup script = popup.AddComponent<EndGamePopup>();
		script.fireworkPrefab = Host.Prefab(Show("Firework", 0, 0, 0, null, "firework", 1, 1));
		script.puzzleTitle = Text("title", 0, 2.3f, 0, popup);
		script.congratText = Text("congrats", 0, 1.6f, 0, popup);
		script.scoreLabel = Text("scoreLabel", -1.2f, -0.3f, 0, popup);
		script.scoreText = Text("score", 1.2f, -0.3f, 0, popup);
		// The score text gets its own AudioSource, separate from the popup's.
		script.scoreText.gameObject.AddComponent<AudioSource>();
		script.totalLabel = Text("totalLabel", -1.2f, -0.9f, 0, popup);
		script.totalText = Text("total", 1.2f, -0.9f, 0, popup);
		// The stars sit at x = -1, 0 and 1 at height 0.6. Each gets its own AudioSource in the
		// loop below.
		script.stars = Enumerable.Range(0, 3).Select(i => Hidden(Show("star" + i, i - 1, 0.6f, 0, popup, "star", 0.8f, 0.8f))).ToArray();
		foreach (GameObject star in script.stars)
			star.AddComponent<AudioSource>();
		script.highscoreSign = Hidden(Show("highscore", 2.6f, 0.6f, 0, popup, "highscore", 1, 0.5f));
		script.replayBtn = Button("replay", -2, -2, 0, popup, "replay_button", 1.2f, 0.8f);
		script.mainMenuBtn = Button("mainMenu", 0, -2, 0, popup, "main_menu_button", 1.2f, 0.8f);
		script.puzzlesMenuBtn = Button("puzzlesMenu", 2, -2, 0, popup, "puzzles_menu_button", 1.2f, 0.8f);
		script.winSound = new AudioClip { name = "win" };
		script.applause = new AudioClip { name = "applause" };
		return Host.Prefab(popup);
	}

	// a floor tile: its own renderer is its one part; the arrow is hidden until shown
	static GameObject Tile(string name, float x, float y, float z)
	{
		GameObject tile = Show(name, x, y, z, null, "tile", 2, 2);
		// The renderer is 2 by 2 in x and y, but the collider is flat in y and 2 by 2 in x and z.
		tile.AddComponent<Collider>().size = new Vector3(2, 0.2f, 2);
		// TileFall lasts 0.6 s. At 32 frames per second it stops on the 20th Update, when time
		// first reaches 0.625.
		tile.AddComponent<Animation>().clips = new[] { new AnimationClip { name = "TileFall", length = 0.6f } };
		FallingFloorTile script = tile.AddComponent<FallingFloorTile>();
		// The tile itself is its only part.
		script.parts = new[] { tile };
		// The arrow floats 0.2 above the tile and starts hidden.
		script.arrow = Hidden(Show("arrow", 0, 0.2f, 0, tile, "arrow", 1, 1));
		return tile;
	}

	static GameObject Column(string name)
	{
		GameObject column = Show(name, 0, 0, 0, null, "column", 2, 2);
		column.AddComponent<Collider>().size = new Vector3(2, 4, 2);
		// A column gets only the column flag: no parts, arrow or animation.
		column.AddComponent<FallingFloorTile>().column = true;
		return column;
	}

	// helpers

	static TextAsset Data(string file)
	{
		// The path is relative to the program's base directory, not the working directory.
		return new TextAsset { name = file, text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)) };
	}

	static Material[] FontColors()
	{
		// These five colours come in a fixed order, and every call builds new materials.
		Color[] colors = { Color.white, new Color(0.5f, 0.5f, 0.5f), new Color(1, 0.9f, 0.2f), Color.black, Color.red };
		return colors.Select(c => new Material { color = c }).ToArray();
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root.
		if (parent)
			go.transform.parent = parent.transform;
		// This is set after parenting, so x, y and z are offsets from the parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Camera MakeCamera(string name, Vector3 position, float pitch)
	{
		GameObject go = Make(name, position.x, position.y, position.z);
		if (name == "Main Camera")
			go.tag = "MainCamera";
		// Only pitch is set; there is no yaw or roll.
		go.transform.rotation = Quaternion.Euler(pitch, 0, 0);
		return go.AddComponent<Camera>();
	}

	static GameObject Show(string name, float x, float y, float z, GameObject parent, string texture, float width, float height)
	{
		GameObject go = Make(name, x, y, z, parent);
		Renderer renderer = go.AddComponent<Renderer>();
		// Assigning through material marks the renderer as owning it, so a later read does not
		// copy it again.
		renderer.material = new Material { mainTexture = texture == null ? null : new Texture { name = texture } };
		renderer.size = new Vector3(width, height, 0);
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		// This only works on objects that have a Renderer, such as those made by Show. The object
		// and its components stay live.
		go.renderer.enabled = false;
		return go;
	}

	static GameObject Button(string name, float x, float y, float z, GameObject parent, string texture, float width, float height)
	{
		GameObject button = Show(name, x, y, z, parent, texture, width, height);
		button.AddComponent<Collider>().size = new Vector3(width, height, 0.2f);
		button.AddComponent<AudioSource>().clip = new AudioClip { name = "button" };
		return button;
	}

	static TextMesh Text(string name, float x, float y, float z, GameObject parent)
	{
		// The text stays null until set, so look prints no quoted text for it.
		return Show(name, x, y, z, parent, null, 1, 0.5f).AddComponent<TextMesh>();
	}
}
