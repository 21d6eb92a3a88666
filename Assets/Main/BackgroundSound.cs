using System;
using UnityEngine;

[Serializable]
public class BackgroundSound : MonoBehaviour {
 [NonSerialized]
 public static BackgroundSound instance;
 
 public virtual void  Awake (){ 
  DontDestroyOnLoad (((Component)this).gameObject);
  if (((bool)BackgroundSound.instance)){
   print ("Only one instance of the BackgroundSound script in a scene is allowed");
  }
  else {
   BackgroundSound.instance = this;
  }
 }
 
 public virtual void  startMusic (){ 
  if (!((Component)this).audio.isPlaying){
   ((Component)this).audio.Play ();
  }
 }
 
 public virtual void  stopMusic (){ 
  ((Component)this).audio.Stop ();
 }
}
