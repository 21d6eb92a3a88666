/*
 * Holds one scene-wide set of fonts and font materials and hands them out by type and color
 * through static getters, which read the instance Awake registers and so work only after that
 * Awake has run.
 */
using System;
using UnityEngine;

[Serializable]
public class FontLocalizer : MonoBehaviour {
 [NonSerialized]
 public static FontLocalizer instance;
 public Font normalFont;
 public Font specialFont;
 public Material[] normalColors; // one for each FontColor
 public Material[] specialColors; // one for each FontColor
 
 public virtual void  Awake (){ 
  if (FontLocalizer.instance){
   print ("Only one instance of the FontLocalizer script in a scene is allowed");
  }
  else {
   FontLocalizer.instance = this;
  }
 }
 
 public static Font getFont (FontType type){ 
  return (type == FontType.Special) ? instance.specialFont : instance.normalFont;
 }
 
 public static Material getFontColor (FontType type, FontColor color){ 
  // The enum's integer value is the index, so each array needs an entry at every FontColor's
  // value.
  return ((type == FontType.Special) ? instance.specialColors : instance.normalColors) [(int)color];
 }
}
