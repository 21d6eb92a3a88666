using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class StarsIcons : MonoBehaviour {
 public String puzzleId;
 public GameObject[] stars;
 private Hashtable puzzleData;
 
 public virtual void  Start (){ 
  object puzzleEntry = PuzzleData.PUZZLE_DATA [puzzleId]; // as Hashtable
  if (!(puzzleEntry is Hashtable)) puzzleEntry = RuntimeServices.Coerce(puzzleEntry, typeof(Hashtable));
  puzzleData = ((Hashtable)puzzleEntry);
  int puzzleResult = Configuration.resultForPuzzle(puzzleId);
  switch (puzzleResult) {
   case 100:
    stars [0].renderer.enabled = true;
    break;
   
   case 110:
    for (int i = 0; (i) < ((UnityScript.Lang.Extensions.get_length (stars)) - 1); i++){
     stars [i].renderer.enabled = true;
    }
    break;
   
   case 111:
    for (int i = 0; (i) < (UnityScript.Lang.Extensions.get_length (stars)); i++){
     stars [i].renderer.enabled = true;
    }
    break;
  }
 }
}
