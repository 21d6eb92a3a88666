/*
 * Maps ScenesList values to scene-name strings, which callers such as GoToScene pass to
 * Application.LoadLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class Scenes : MonoBehaviour
{
	/// <summary>
	/// The name fields are public static and not readonly, so assigning one changes what getScene
	/// returns.
	/// </summary>
	[NonSerialized]
	public static string THE_FIRST = "TheFirst";

	[NonSerialized]
	public static string MAIN_MENU = "MainMenuScene";

	[NonSerialized]
	public static string PUZZLES_MENU = "PuzzlesMenu";

	[NonSerialized]
	public static string PUZZLE_MENU_PRELOADER = "PuzzleMenuPreloader";

	[NonSerialized]
	public static string PUZZLE_SCENE = "FallingFloor";

	public static string getScene ( ScenesList type )
	{
		string scene = null;
		// A value with no matching case leaves scene null, and null is returned.
		switch (type)
		{
			case ScenesList.THE_FIRST:
			{
				scene = THE_FIRST;
				break;
			}
			case ScenesList.MAIN_MENU:
			{
				scene = MAIN_MENU;
				break;
			}
			case ScenesList.PUZZLES_MENU:
			{
				scene = PUZZLES_MENU;
				break;
			}
			case ScenesList.PUZZLE_MENU_PRELOADER:
			{
				scene = PUZZLE_MENU_PRELOADER;
				break;
			}
			case ScenesList.PUZZLE_SCENE:
			{
				scene = PUZZLE_SCENE;
				break;
			}
		}
		return scene;
	}

	public virtual void Main ()
	{
	}
}
