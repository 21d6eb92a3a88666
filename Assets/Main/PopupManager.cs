/*
 * Keeps at most one popup open in front of the HUD camera: each show call destroys the current
 * popup, then instantiates a prefab, and isPopupActive reports whether one is open.
 */
using System;
using UnityEngine;

[Serializable]
public class PopupManager : MonoBehaviour {
 [NonSerialized]
 public static PopupManager instance;
 public Camera hudCam;
 public GameObject pausePopupPrefab;
 public GameObject endGamePopupPrefab;
 float POPUP_DISTANCE = 5;
 private GameObject currentPopup;
 
 public virtual void  Awake (){ 
  // This runs before the singleton check, so every copy of this object, the registered one
  // included, survives scene loads.
  DontDestroyOnLoad (gameObject);
  if (PopupManager.instance){
   print ("Only one instance of the PopupManager script in a scene is allowed");
  }
  else {
   PopupManager.instance = this;
  }
 }
 
 public static bool isPopupActive (){ 
  return instance && instance.currentPopup;
 }
 
 public virtual void  clearMessages (){ 
  if (currentPopup){
   Destroy (currentPopup);
  }
  currentPopup = null;
 }
 
 public virtual void  showPausePopup (string puzzleId){ 
  showPopup (pausePopupPrefab);
 }
 
 public virtual void  showEndGamePopup (int level, EndGamePopupType type, float result){ 
  // The fields are written on the prefab's own component, so the copy Instantiate makes carries
  // them, and the prefab keeps them for later calls.
  EndGamePopup popupScript = (EndGamePopup) endGamePopupPrefab.GetComponent (typeof(EndGamePopup));
  popupScript.puzzleLevel = level;
  popupScript.endGamePopupType = type;
  popupScript.result = result;
  showPopup (endGamePopupPrefab);
 }
 
 private void  showPopup (GameObject popupPrefab){ 
  clearMessages ();
  currentPopup = (GameObject) Instantiate (popupPrefab, hudCam.transform.TransformPoint (new Vector3(0, 0, POPUP_DISTANCE)), hudCam.transform.rotation);
 }
}
