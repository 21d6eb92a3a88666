/*
 * Turns on star renderers for one puzzle according to its saved result code. Any code other than
 * 100, 110 or 111 leaves the stars as they were.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StarsIcons : MonoBehaviour {
 public String puzzleId;
 public GameObject[] stars;
 private Hashtable puzzleData;
 
 public virtual void  Start (){ 
  puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA [puzzleId];
  int puzzleResult = Configuration.resultForPuzzle(puzzleId);
  // With three stars, 100 lights star 0, 110 lights stars 0 and 1, and 111 lights all three.
  switch (puzzleResult) {
   case 100:
    stars [0].renderer.enabled = true;
    break;
   
   case 110:
    for (int i = 0; i < stars.Length - 1; i++){
     stars [i].renderer.enabled = true;
    }
    break;
   
   case 111:
    for (int i = 0; i < stars.Length; i++){
     stars [i].renderer.enabled = true;
    }
    break;
  }
 }
}
