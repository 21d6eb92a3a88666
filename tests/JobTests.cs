/*
 * Plays each job of the game end to end from its first scene: startup, main menu, preloader,
 * puzzles menu, opening a level, the board, sliding, winning, the end popup, pause, saved progress
 * and language. Every test gets a fresh preferences file and a new Player from Play, drives it
 * with text commands and reads the look output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, played through the example from its first scene.
public class JobTests : Play
{
	[Fact]
	public void Start_counts_the_launch_loads_the_data_and_opens_the_main_menu()
	{
		// This is set before a new Player, so the assertion shows startup turning portrait
		// rotation off.
		Screen.autorotateToPortrait = true;
		player = new Player();
		Do("wait 0.1");
		Assert.False(Screen.autorotateToPortrait);
		// The count is one because Play gives every test a fresh preferences file.
		Assert.Equal(1, PlayerPrefs.GetInt("appLaunchCount"));
		Assert.Equal(new[] { "puzzle_1", "puzzle_2", "puzzle_3", "puzzle_4" }, PuzzleData.PUZZLES_IDS);
		Assert.Equal("Loading...", Localizer.getString("loading"));
		Assert.Equal(Scenes.MAIN_MENU, Host.scene);
	}

	[Fact]
	public void Main_menu_fades_in_plays_music_drops_the_title_follows_the_tilt_and_opens_the_preloader()
	{
		// At 0.05 s the black overlay is still partly opaque, and by 1.55 s it is gone.
		Assert.Contains("overlay BlackFader alpha 0.88", Do("wait 0.05", "look"));
		string menu = Do("wait 1.5", "look");
		Assert.DoesNotContain("overlay", menu);
		Assert.Contains("playing music", menu);
		Assert.Contains("title (0.00, 2.50, 0.00)", menu);
		Assert.Contains("Score/scoreText (0.00, -2.50, 0.00) \"0\"", menu);
		Assert.Equal(Scenes.MAIN_MENU, Configuration.lastScene());
		// A positive tilt moves the camera below x 0 and nearer than z -10, and a negative tilt
		// moves it the other way.
		Do("tilt 0.5 0.5", "wait 1");
		Assert.Contains("offset", Line("background"));
		Vector3 cam = Camera.main.transform.position;
		Assert.True(cam.x < 0 && cam.z > -10, cam.ToString());
		Do("tilt -0.5 -0.5", "wait 2");
		cam = Camera.main.transform.position;
		Assert.True(cam.x > 0 && cam.z < -10, cam.ToString());
		// The tap starts a black fade, and the scene changes only after it ends, about 0.6 s after
		// the tap.
		Do("tap Play", "wait 0.3");
		Assert.Contains("overlay BlackFader", Do("look"));
		Do("wait 0.3");
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Host.scene);
	}

	[Fact]
	public void Preloader_shows_loading_drops_its_tiles_swings_and_opens_the_puzzles_menu()
	{
		Do("wait 2", "tap Play", "wait 0.7");
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Host.scene);
		string preloader = Do("look");
		Assert.Contains("\"Loading...\"", preloader);
		Assert.Contains("TileFall", preloader);
		Assert.Contains("color (0.67, 0.97, 0.66, 1.00)", preloader);
		Assert.NotEqual(0, Find<LoadingEffect>().transform.eulerAngles.y);
		Do("wait 0.5");
		Assert.Equal(Scenes.PUZZLES_MENU, Host.scene);
	}

	[Fact]
	public void Puzzles_menu_shows_the_icons_scrolls_within_bounds_and_goes_back()
	{
		ToPuzzlesMenu();
		string menu = Do("look");
		Assert.Contains("PuzzlesMenu/chooseLevel (0.00, 7.20, 0.00) \"Choose level\"", menu);
		Assert.Contains("PuzzlesMenu/chooseLevelShadow", menu);
		Assert.Contains("icon (-3.72, 4.36, 0.00) texture level_icon_512", menu);
		Assert.Contains("level (-3.72, 4.96, -0.10) \"Level 1\"", menu);
		// The fresh menu shows two hidden frames plus a coming-soon icon, and no level has points
		// yet.
		Assert.Equal(2, menu.Split('\n').Count(l => l.EndsWith("texture choose_hidden_frame")));
		Assert.Contains("icon (0.00, 0.10, 0.00) texture comingSoon_Icon", menu);
		Assert.DoesNotContain("points", menu);

		Transform row = Find<ScrollingScript>().transform;
		// After the drag the row keeps moving, then settles at 0.88, and a far drag left stops at
		// the -4.60 bound.
		Do("drag 300");
		float dragged = row.position.x;
		Do("wait 0.2");
		Assert.True(row.position.x > dragged);
		Do("wait 3");
		Assert.Equal(0.88f, row.position.x, 2);
		Do("drag -2000", "wait 3");
		Assert.Equal(-4.60f, row.position.x, 2);
		Assert.Equal(Scenes.PUZZLES_MENU, Host.scene);

		Do("back", "wait 1");
		Assert.Equal(Scenes.MAIN_MENU, Host.scene);
	}

	[Fact]
	public void Open_a_level_from_an_unlocked_icon_only()
	{
		ToPuzzlesMenu();
		// Hidden frames and the coming-soon icon ignore taps; only the Level 1 label opens a
		// level, which stops the menu music and saves index 0.
		TapLine("choose_hidden_frame");
		TapLine("comingSoon_Icon");
		Do("wait 1");
		Assert.Equal(Scenes.PUZZLES_MENU, Host.scene);
		TapLine("\"Level 1\"");
		Do("wait 0.3");
		Assert.Contains("overlay BlackFader", Do("look"));
		Do("wait 0.5");
		Assert.Equal(Scenes.PUZZLE_SCENE, Host.scene);
		Assert.False(BackgroundSound.instance.audio.isPlaying);
		Assert.Equal(0, Configuration.lastPlayedPuzzleIndex());
	}

	[Fact]
	public void Puzzle_scene_builds_the_board_shows_the_level_moves_the_sky_and_runs_the_clock()
	{
		OpenLevel1();
		string board = Do("look");
		// Level 1 has six tiles, named by row and column.
		Assert.Equal(6, board.Split('\n').Count(l => l.Contains(" tile_")));
		Assert.Contains("tile_0-0 (-2.00, 2.00, 1.00)", board);
		Assert.Contains("tile_1-2 (2.00, 2.00, -1.00)", board);
		Assert.Contains("Hud/level (94.00, 4.50, 0.00) \"Level 1\"", board);
		string cloud = Line("cloud1"), sun = Line("sun");
		Do("wait 2");
		Assert.NotEqual(cloud, Line("cloud1"));
		Assert.NotEqual(sun, Line("sun"));
		Assert.True(Find<Clock>().getSeconds() >= 2);
	}

	[Fact]
	public void Play_slides_from_the_start_tile_and_resets_at_a_dead_end()
	{
		OpenLevel1();
		// Tapping the start tile highlights it and puts arrows on its three neighbours; sliding to
		// tile_1-1 drops tile_0-1 and moves the arrows on.
		TapTiles("tile_0-1");
		Assert.Contains("color (0.67, 0.97, 0.66, 1.00)", Line("tile_0-1"));
		Assert.NotNull(Line("tile_0-0/arrow"));
		Assert.NotNull(Line("tile_0-2/arrow"));
		Assert.NotNull(Line("tile_1-1/arrow"));
		TapTiles("tile_1-1");
		Assert.Contains("TileFall 0.60/0.60", Line("tile_0-1"));
		Assert.NotNull(Line("tile_1-0/arrow"));
		Assert.NotNull(Line("tile_1-2/arrow"));
		TapTiles("tile_1-0");
		// From tile_1-0, tile_0-0 is a dead end: it turns red and plays the error sound, and
		// within 2 s every fallen tile is back up.
		Do("tap tile_0-0", "wait 0.2");
		Assert.Contains("color (1.00, 0.30, 0.30, 1.00)", Line("tile_0-0"));
		Assert.Equal("error", Find<FallingFloorMain>().audio.lastPlayed.name);
		Do("wait 2");
		Assert.DoesNotContain("TileFall", Do("look"));
		Assert.DoesNotContain("color", Line("tile_0-0"));
	}

	[Fact]
	public void Win_stops_the_clock_drops_the_exit_unlocks_the_next_level_and_opens_the_popup()
	{
		OpenLevel1();
		// Solving stops the clock, drops the exit, unlocks puzzle_2 but not puzzle_3, and opens
		// the popup.
		SolveLevel1();
		Clock clock = Find<Clock>();
		int seconds = clock.getSeconds();
		Do("wait 2");
		Assert.Equal(seconds, clock.getSeconds());
		Assert.EndsWith("Exit(Clone) (0.00, 2.10, 1.00) texture exit", Line("Exit(Clone)"));
		Assert.False(Configuration.isPuzzleLocked("puzzle_2"));
		Assert.True(Configuration.isPuzzleLocked("puzzle_3"));
		Assert.Contains("EndGamePopup(Clone)/title (100.00, 2.30, -5.00) \"Level 1\"", Do("look"));
	}

	[Fact]
	public void End_of_game_popup_gives_stars_and_points_counts_them_up_and_opens_the_puzzles_menu()
	{
		OpenLevel1();
		SolveLevel1();
		Do("wait 2");
		EndGamePopup popup = Find<EndGamePopup>();
		// This is the points rule the game stores: the gold multiplier times 116, plus 10000 over
		// the time, all times 10.
		int points = (int)((Configuration.STARS_MULTIPLIER_GOLD * 116 + 10000 / popup.result * 1) * 10);
		string shown = Do("look");
		Assert.Contains("\"Congratulations!\"", shown);
		Assert.Contains("\"Score\"", shown);
		Assert.Contains("\"Total\"", shown);
		Assert.Equal(111, Configuration.resultForPuzzle("puzzle_1"));
		Assert.Equal(points, Configuration.pointsForPuzzle("puzzle_1"));
		// The score text is still counting at 6 s and has changed by 10 s, when score and total
		// both show the stored points.
		Do("wait 4");
		string counting = Line("EndGamePopup(Clone)/score");
		Do("wait 4");
		Assert.NotEqual(counting, Line("EndGamePopup(Clone)/score"));
		shown = Do("look");
		Assert.Contains("score (101.20, -0.30, -5.00) \"" + points + "\"", shown);
		Assert.Contains("total (101.20, -0.90, -5.00) \"" + points + "\"", shown);
		Assert.Equal(3, shown.Split('\n').Count(l => l.Contains("EndGamePopup(Clone)/star")));
		Assert.Contains("EndGamePopup(Clone)/highscore", shown);
		// Back in the menu, the Level 1 icon shows those points and a Level 2 label appears.
		Do("tap puzzlesMenu", "wait 0.6");
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Host.scene);
		Do("wait 1");
		Assert.Contains("\"" + points + "\"", Line("Scrollable/GameIcon(Clone)/points"));
		Assert.Contains("texture level_icon_512", Line("Scrollable/GameIcon(Clone)/icon"));
		Assert.Contains("\"Level 2\"", Do("look"));
	}

	[Fact]
	public void Pause_stops_the_clock_and_the_board_until_the_back_key()
	{
		OpenLevel1();
		Clock clock = Find<Clock>();
		// While paused, the clock holds and tapped tiles get no arrows; back closes the popup and
		// resumes the clock, and a second back reopens it.
		Do("tap pause", "wait 1");
		Assert.NotNull(Line("PausePopup(Clone)"));
		int seconds = clock.getSeconds();
		TapTiles("tile_0-0");
		Do("wait 1");
		Assert.Equal(seconds, clock.getSeconds());
		Assert.Null(Line("tile_0-0/arrow"));
		Do("back", "wait 1.1");
		Assert.Null(Line("PausePopup(Clone)"));
		Assert.True(clock.getSeconds() > seconds);
		Do("back");
		Assert.NotNull(Line("PausePopup(Clone)"));
	}

	[Fact]
	public void Progress_stays_from_one_run_to_the_next()
	{
		OpenLevel1();
		SolveLevel1();
		// quit ends the run, and the next Player reads the same preferences file because Play's
		// environment variable still names it.
		Do("wait 10", "tap puzzlesMenu", "wait 2", "quit");
		int points = Configuration.pointsForPuzzle("puzzle_1");

		player = new Player();
		Assert.Equal(Scenes.PUZZLES_MENU, Configuration.lastScene());
		Assert.True(Configuration.timePurchase() > 10);
		Do("wait 1");
		Assert.Equal(2, Configuration.appLaunchCounter());
		Assert.Contains("\"" + points + "\"", Line("Score/scoreText"));
		ToPuzzlesMenu();
		string menu = Do("look");
		Assert.Equal(3, menu.Split('\n').Count(l => l.Contains("/stars/star")));
		Assert.Contains("\"Level 2\"", menu);
	}

	[Fact]
	public void Language_follows_the_device_and_is_english_for_any_other()
	{
		// A Russian UI culture gives Russian texts, while German falls back to English.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
		player = new Player();
		ToPuzzlesMenu();
		Assert.Contains("\"Выберите уровень\"", Line("PuzzlesMenu/chooseLevel"));
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
		player = new Player();
		ToPuzzlesMenu();
		Assert.Contains("\"Choose level\"", Line("PuzzlesMenu/chooseLevel"));
	}
}
