/*
 * Declares shared enumerations for arrow directions, camera planes, easing, end-game popups, font
 * styling, alignment, hit states and scene identifiers, each marked Serializable so Unity can
 * store their values.
 */
using UnityEngine;

#region Enums


[System.Serializable]
public enum ArrowDirection
{
    /// <summary>
    /// NONE is the zero member, so any unset ArrowDirection defaults to it.
    /// </summary>
    NONE,
    UP,
    RIGHT,
    DOWN,
    LEFT
}

[System.Serializable]
public enum CameraLook
{
    XZ,
    XY
}

[System.Serializable]
public enum EaseType
{
    None,
    In,
    Out,
    InOut
}

[System.Serializable]
public enum EndGamePopupType
{
    /// <summary>
    /// Win is the sole member, so the default value is Win.
    /// </summary>
    Win
}

[System.Serializable]
public enum FontColor {
    White,
    Grey,
    Yellow,
    Black,
    Red
}

[System.Serializable]
public enum FontType {
    Normal,
    Special
}

[System.Serializable]
public enum HAlign {
    Left,
    Right,
    Center
}

[System.Serializable]
public enum HitState
{
    Up,
    Down,
    UpNoChange,
    DownNoChange
}

[System.Serializable]
public enum ScenesList
{
    THE_FIRST,
    MAIN_MENU,
    PUZZLES_MENU,
    PUZZLE_MENU_PRELOADER,
    PUZZLE_SCENE
}

[System.Serializable]
public enum VAlign {
    Top,
    Bottom,
    Center
}

#endregion
