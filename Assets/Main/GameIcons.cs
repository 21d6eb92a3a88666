using System;
using System.Collections;
using UnityScript.Lang;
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
  if (((bool)GameIcons.instance)){
   print ("Only one instance of the GameIcons script in a scene is allowed");
  }
  else {
   GameIcons.instance = this;
   Texture icon = null;
   for (int i = 0; (i) < (Extensions.get_length (ICONS_LIST)); i++){
    icon = ICONS_LIST [i];
    ICONS [((UnityEngine.Object)icon).name] = icon;
   }
  }
 }
}
