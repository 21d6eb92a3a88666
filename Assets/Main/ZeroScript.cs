/*
 * Prints a start message and begins loading the THE_FIRST scene asynchronously.
 */
using System;
using UnityEngine;

[Serializable]
public class ZeroScript : MonoBehaviour {
 
 public virtual void  Start (){ 
  print ("ZERO START!!!");
  Application.LoadLevelAsync (Scenes.THE_FIRST);
 }
}
