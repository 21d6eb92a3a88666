/*
 * Holds a scene-wide lookup from texture name to texture, filled in Awake from the inspector list
 * and read through the static instance.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameIcons : MonoBehaviour {
 public Texture[] ICONS_LIST;
 public Hashtable ICONS;
 [NonSerialized]
 public static GameIcons instance;
 
 public GameIcons (){ 
  ICONS = new Boo.Lang.Hash();
 }
 
 public virtual void  Awake (){ 
  if (GameIcons.instance){
   print ("Only one instance of the GameIcons script in a scene is allowed");
  }
  else {
   GameIcons.instance = this;
   for (int i = 0; i < ICONS_LIST.Length; i++){
    Texture icon = ICONS_LIST [i];
    // If two textures share a name, the later one replaces the earlier.
    ICONS [icon.name] = icon;
   }
  }
 }
}
