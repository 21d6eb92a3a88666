/*
 * Defines the two ad placement values, main menu and puzzle menu.
 */
using System;
[Serializable]
public enum AdPlacement {
 MainMenu,
 PuzzleMenu
}
