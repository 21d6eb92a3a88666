/*
 * Boot object that persists across scenes and counts app launches. It loads puzzle data, then
 * localisation, before opening the main menu. On quit it adds the session's real time to a stored
 * total.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TheFirst : MonoBehaviour {

 public virtual void  Awake (){ 
  DontDestroyOnLoad (gameObject);
  Configuration.appLaunchCounter (Configuration.appLaunchCounter() + 1);
  StartCoroutine (loadAndContinue ());
 }
 
 public virtual IEnumerator loadAndContinue (){ 
  PuzzleData puzzleData = (PuzzleData) GetComponent (typeof(PuzzleData)) ;
  puzzleData.loadPuzzleDataXML ();
  Localizer localizer = (Localizer) GetComponent (typeof(Localizer)) ;
  // Waits for the localisation coroutine so strings are loaded before the menu scene starts.
  yield return    StartCoroutine(localizer.loadLocalisationXML()) ;
  Application.LoadLevel (Scenes.MAIN_MENU);
 }
 
 public virtual void  OnApplicationQuit (){ 
  Configuration.timePurchase (Configuration.timePurchase () + Time.realtimeSinceStartup);
 }
}
