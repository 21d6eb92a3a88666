/*
 * Sums the saved points of all puzzles once in Start and writes the total to both the score text
 * and its shadow.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreText : MonoBehaviour {
 public TextMesh scoreText;
 public TextMesh scoreTextShadow;
 
 public virtual void  Start (){ 
  int sumScore = 0;
  foreach (string puzzleId in PuzzleData.PUZZLES_IDS)
  {
   sumScore += Configuration.pointsForPuzzle(puzzleId);
  }
  scoreText.text = sumScore.ToString();
  scoreTextShadow.text = sumScore.ToString();
 }
}
