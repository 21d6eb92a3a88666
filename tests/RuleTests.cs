/*
 * Checks the rules under the jobs: where slides stop, that puzzle_2 and puzzle_3 can be won, star
 * and point thresholds, popup buttons, menu icons built from saved results, Japanese texts with an
 * unknown key, and clock formatting. OpenPuzzle skips the menus by saving a level index and
 * loading the puzzle scene directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Play
{
	void OpenPuzzle(int index)
	{
		Do("wait 2");
		// The index is zero-based, so 1 opens puzzle_2 and 2 opens puzzle_3.
		Configuration.lastPlayedPuzzleIndex(index);
		Application.LoadLevel(Scenes.PUZZLE_SCENE);
		Do("wait 1");
	}

	[Fact]
	public void Slides_stop_at_the_edge_at_a_fallen_tile_and_at_a_column_and_every_level_can_be_won()
	{
		OpenPuzzle(1);
		TapTiles("tile_0-0", "tile_2-2", "tile_1-1");
		Assert.Contains("color (0.67, 0.97, 0.66, 1.00)", Line("tile_0-0"));
		Assert.Null(Line("tile_2-2/arrow"));
		TapTiles("tile_1-0", "tile_2-1", "tile_1-2", "tile_0-1");
		Assert.Contains("TileFall", Line("tile_2-0"));
		Assert.Contains("color (0.67, 0.97, 0.66, 1.00)", Line("tile_0-1"));
		Do("wait 2");
		Assert.NotNull(Find<EndGamePopup>());
		// Winning puzzle_2 unlocks puzzle_3.
		Assert.False(Configuration.isPuzzleLocked("puzzle_3"));

		OpenPuzzle(2);
		TapTiles("tile_1-3", "tile_0-3", "tile_0-2", "tile_1-0", "tile_1-1");
		// In puzzle_3, tiles 1-1 and 1-2 never fall during this winning sequence.
		Assert.DoesNotContain("TileFall", Line("tile_1-1"));
		Assert.DoesNotContain("TileFall", Line("tile_1-2"));
		Do("wait 2");
		Assert.NotNull(Find<EndGamePopup>());
	}

	[Fact]
	public void Stars_go_by_time_earlier_ones_fade_in_and_points_are_kept_only_when_higher()
	{
		OpenLevel1();
		// The manager outlives scene loads, so it is given this scene's HudCam before popups are
		// shown directly.
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		// A time of 30.5 saves result 100, 30 saves 110, and 15 saves 111.
		PopupManager.instance.showEndGamePopup(0, EndGamePopupType.Win, 30.5f);
		Assert.Equal(100, Configuration.resultForPuzzle("puzzle_1"));
		Assert.Equal((int)((3.3f * 116 + 10000 / 30.5f * 1) * 10), Configuration.pointsForPuzzle("puzzle_1"));

		PopupManager.instance.showEndGamePopup(0, EndGamePopupType.Win, 30);
		EndGamePopup popup = Host.Live<EndGamePopup>().Last();
		Assert.Equal(110, Configuration.resultForPuzzle("puzzle_1"));
		// With 110, the earlier star starts at half alpha and reaches full by 2 s, the second
		// shows by 0.5 s, and the third stays hidden.
		Assert.Equal(0.5f, popup.stars[0].renderer.material.color.a);
		Do("wait 0.5");
		Assert.True(popup.stars[1].renderer.enabled);
		Assert.False(popup.stars[2].renderer.enabled);
		Do("wait 1.5");
		Assert.Equal(1, popup.stars[0].renderer.material.color.a);

		PopupManager.instance.showEndGamePopup(0, EndGamePopupType.Win, 15);
		Assert.Equal(111, Configuration.resultForPuzzle("puzzle_1"));
		int best = Configuration.pointsForPuzzle("puzzle_1");
		// A time of 15.5 scores below the 15 s best because 10000/15.5 is smaller, so neither
		// saved value changes and the highscore sign stays hidden.
		PopupManager.instance.showEndGamePopup(0, EndGamePopupType.Win, 15.5f);
		Do("wait 9");
		Assert.Equal(111, Configuration.resultForPuzzle("puzzle_1"));
		Assert.Equal(best, Configuration.pointsForPuzzle("puzzle_1"));
		Assert.False(Find<EndGamePopup>().highscoreSign.renderer.enabled);
	}

	[Fact]
	public void Popup_buttons_replay_the_level_and_return_to_the_main_menu()
	{
		OpenLevel1();
		SolveLevel1();
		// Replay reloads the puzzle scene with no popup and a standing board, while main menu
		// removes the overlay and restarts the music.
		Do("wait 2", "tap replay", "wait 1");
		Assert.Equal(Scenes.PUZZLE_SCENE, Host.scene);
		Assert.False(PopupManager.isPopupActive());
		Assert.DoesNotContain("TileFall", Do("look"));
		SolveLevel1();
		Do("wait 2", "tap mainMenu", "wait 1.5");
		Assert.Equal(Scenes.MAIN_MENU, Host.scene);
		Assert.DoesNotContain("overlay", Do("look"));
		Assert.True(BackgroundSound.instance.audio.isPlaying);
	}

	[Fact]
	public void Icons_show_their_stars_points_and_lock_from_the_saved_results()
	{
		Do("wait 1");
		// With puzzle_1 at 110 and 500 points and puzzle_2 unlocked at 100, the menu shows three
		// stars in all, one points label and one hidden frame.
		Configuration.resultForPuzzle("puzzle_1", 110);
		Configuration.pointsForPuzzle("puzzle_1", 500);
		Configuration.isPuzzleLocked("puzzle_2", false);
		Configuration.resultForPuzzle("puzzle_2", 100);
		ToPuzzlesMenu();
		string menu = Do("look");
		Assert.Equal(3, menu.Split('\n').Count(l => l.Contains("/stars/star")));
		Assert.Contains("Scrollable/GameIcon(Clone)/stars/star1 (-3.72, 2.86, -0.10)", menu);
		Assert.Contains("Scrollable/GameIcon(Clone)/stars/star0 (-4.72, -1.40, -0.10)", menu);
		Assert.Single(menu.Split('\n'), l => l.Contains("/points"));
		Assert.Contains("\"Level 2\"", menu);
		Assert.Single(menu.Split('\n'), l => l.Contains("choose_hidden_frame"));
	}

	[Fact]
	public void Japanese_texts_load_and_a_missing_key_logs_an_error()
	{
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ja-JP");
		player = new Player();
		Do("wait 1");
		Assert.Equal("レベル 3", Localizer.getString("levelIcon_levelLabel", new UnityScript.Lang.Array("3")));
		// Console output is captured only during the lookup and restored before any assert, so a
		// failure cannot leave it redirected.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		string missing = Localizer.getString("noSuchKey");
		Console.SetOut(console);
		Assert.Null(missing);
		Assert.Contains("Error: STRING DOESN'T EXIST: ( noSuchKey ) FOR LANG - Japanese", log.ToString());
	}

	[Fact]
	public void Clock_time_reads_minutes_and_seconds()
	{
		// Negative times read as 00:00, and 61 seconds reads 01:01.
		Assert.Equal("00:00", Clock.getTime(-5));
		Assert.Equal("00:00", Clock.getTime(0));
		Assert.Equal("00:09", Clock.getTime(9));
		Assert.Equal("01:01", Clock.getTime(61));
		Assert.Equal("10:00", Clock.getTime(600));
	}
}
