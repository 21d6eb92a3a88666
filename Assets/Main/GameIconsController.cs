/*
 * Builds the level grid in Awake. For each puzzle id it configures the icon prefab and
 * instantiates a copy, placing two icons per column.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameIconsController : MonoBehaviour {
 [NonSerialized]
 public static float ICON_WIDTH = 3.92f;
 [NonSerialized]
 public static float H_SPACING = -0.2f;
 float ICON_HEIGHT = 4.26f;
 float V_OFFSET = 0.1f;
 public GameObject gameIconPrefab;
 public PuzzlesMenuMain mainScript;

 public virtual void  Awake (){ 
  buildGameIcons ();
 }
 
 private void  buildGameIcons (){ 
  int iconCount = PuzzleData.PUZZLES_IDS.Length;
  for (int i = 0; (i) < (iconCount); i++){
   // Even indices go to row 1 (top) and odd ones to row 0. For example, i 0 gives row 1 and column
   // 0, i 1 gives row 0 and column 0, and i 2 gives row 1 and column 1.
   int row = (Mathf.Abs ((i % 2) - 1));
   int column = (i / 2);
   String puzzleId = PuzzleData.PUZZLES_IDS [i];
   Hashtable puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA [puzzleId];
   // Fields are set on the prefab itself just before each Instantiate, so every copy takes the
   // values current at that moment.
   GameIcon gameIconScript = (GameIcon) gameIconPrefab.GetComponent ("GameIcon");
   gameIconScript.scrollerScript = (ScrollingScript) gameObject.GetComponent (typeof(ScrollingScript));
   gameIconScript.mainScript = mainScript;
   gameIconScript.puzzleId = puzzleId;
   gameIconScript.unlockedDefault = RuntimeServices.UnboxBoolean (puzzleData ["unlockedDefault"]);
   gameIconScript.commingSoon = RuntimeServices.UnboxBoolean (puzzleData ["commingSoon"]);
   gameIconScript.level = i;
   // x is column times 3.72 and y is row times 4.26 plus 0.1. For example, column 2 on the top row
   // lands at (7.44, 4.36).
   GameObject go = (GameObject) UnityEngine.Object.Instantiate (gameIconPrefab, new Vector3(column * (ICON_WIDTH + H_SPACING), row * ICON_HEIGHT + V_OFFSET, 0f), Quaternion.identity);
   go.transform.parent = transform;
  }
 }
}
