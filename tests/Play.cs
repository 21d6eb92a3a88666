using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example, as a player types it, on a fresh preferences file.
public abstract class Play
{
	/// <summary>
	/// The Guid gives each test its own prefs file, so saved progress never passes between tests.
	/// </summary>
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "snakewalk-" + Guid.NewGuid() + ".txt");
	protected Player player;

	protected Play()
	{
		// This is set before the Player is built so that it reads this file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		// The UI language is pinned to English so the text assertions hold whatever the machine's
		// culture.
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		player = new Player();
	}

	// no script may throw while the commands play
	protected string Do(params string[] commands)
	{
		string output = string.Concat(commands.Select(c => player.Do(c)));
		Assert.Empty(Host.errors);
		return output;
	}

	// the look line of the first object whose path is the name, or that shows the text
	protected string Line(string nameOrText)
	{
		string[] lines = Do("look").Split('\n');
		// An exact match on the path, the second field, is tried first. Only then does any line
		// containing the text count. No match gives null.
		return lines.FirstOrDefault(l => l.Split(' ').ElementAtOrDefault(1) == nameOrText) ?? lines.FirstOrDefault(l => l.Contains(nameOrText));
	}

	protected void TapLine(string nameOrText)
	{
		// The first field of the line is what tap takes. A missing line throws here.
		Do("tap " + Line(nameOrText).Split(' ')[0]);
	}

	protected void ToPuzzlesMenu()
	{
		Do("wait 2", "tap Play", "wait 2");
		Assert.Equal(Scenes.PUZZLES_MENU, Host.scene);
	}

	protected void OpenLevel1()
	{
		ToPuzzlesMenu();
		TapLine("\"Level 1\"");
		Do("wait 1");
		Assert.Equal(Scenes.PUZZLE_SCENE, Host.scene);
	}

	// taps each tile in turn, letting each slide end
	protected void TapTiles(params string[] tiles)
	{
		foreach (string tile in tiles)
			Do("tap " + tile, "wait 0.5");
	}

	protected void SolveLevel1()
	{
		TapTiles("tile_0-0", "tile_1-0", "tile_1-1", "tile_0-2", "tile_0-1");
	}

	protected static T Find<T>() where T : Component
	{
		return Host.Live<T>().FirstOrDefault();
	}
}
