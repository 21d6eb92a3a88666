/*
 * Keeps two clouds drifting back and forth forever and, once a puzzle id is set, moves the sun
 * along a path. goToLeft and goToRight each start 20-second linear moves, and only cloud1's tween
 * has a completion callback that starts the opposite move. That tween therefore drives the loop,
 * while cloud2's tween simply runs alongside it.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameBackgroundEffect : MonoBehaviour
{
    public GameObject cloud1;
    public GameObject cloud2;
    public GameObject sun;
    private string puzzleId;
    private Hashtable puzzleData;
    /// <summary>
    /// Duration in seconds of the sun's journey, set to 240 in the constructor.
    /// </summary>
    private int timeLimit;

    public GameBackgroundEffect()
    {
        timeLimit = 240;
    }
    
    public void Awake()
    {
        goToLeft();
    }

    private void goToLeft()
    {
        // Cloud1 swings between x -7 and x 0, and cloud2 between x 7 and x 2.
        iTween.MoveTo(cloud1,
            iTween.Hash(
                "x", -7,
                "time", 20,
                "easetype", "linear",
                "onComplete", "onGotoLeftDone",
                "onCompleteTarget", gameObject
            )
        );

        iTween.MoveTo(cloud2,
            iTween.Hash(
                "x", 7,
                "time", 20,
                "easetype", "linear"
            )
        );
    }

    private void onGotoLeftDone()
    {
        goToRight();
    }

    private void goToRight()
    {
        iTween.MoveTo(cloud1,
            iTween.Hash(
                "x", 0,
                "time", 20,
                "easetype", "linear",
                "onComplete", "onGotoRightDone",
                "onCompleteTarget", gameObject
            )
        );

        iTween.MoveTo(cloud2,
            iTween.Hash(
                "x", 2,
                "time", 20,
                "easetype", "linear"
            )
        );
    }

    private void onGotoRightDone()
    {
        goToLeft();
    }

    /// <summary>
    /// The sun stays still until this is called.
    /// </summary>
    public void setPuzzleId(string pid)
    {
        puzzleId = pid;
        puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];

        startSunAnim();
    }

    private void startSunAnim()
    {
        // With movetopath false, the sun starts from its current position instead of first being
        // moved to the start of the path.
        iTween.MoveTo(sun,
            iTween.Hash(
                "path", iTweenPath.GetPath("SunAnimPath"),
                "time", timeLimit,
                "easetype", "linear",
                "movetopath", false
            )
        );
    }
}
