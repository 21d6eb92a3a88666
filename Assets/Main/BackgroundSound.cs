/*
 * Keeps one music player that survives scene loads and is reached through the static instance, so
 * other scripts can start or stop the attached audio source.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundSound : MonoBehaviour {
 [NonSerialized]
 public static BackgroundSound instance;
 
 public virtual void  Awake (){ 
  DontDestroyOnLoad (gameObject);
  if (BackgroundSound.instance){
   print ("Only one instance of the BackgroundSound script in a scene is allowed");
  }
  else {
   BackgroundSound.instance = this;
  }
 }
 
 public virtual void  startMusic (){ 
  // The check means repeated calls leave a playing track running instead of restarting it.
  if (!audio.isPlaying){
   audio.Play ();
  }
 }
 
 public virtual void  stopMusic (){ 
  audio.Stop ();
 }
}
