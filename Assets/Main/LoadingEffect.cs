/*
 * Swings the object around Y between -60 and 60 degrees with iTween. Each two-second eased
 * rotation starts the opposite one when it completes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadingEffect : MonoBehaviour {
 
 public virtual void  Awake (){ 
  rotateLeft ();
 }
 
 private void  rotateLeft (){ 
  Hashtable args = new Boo.Lang.Hash();
  args.Add("y", -60);
  args.Add("time", 2);
  args.Add("easetype", "easeInOutQuad");
  args.Add("onComplete", "onRotateLeft");
  args.Add("onCompleteTarget", gameObject);
  iTween.RotateTo (gameObject, args);
 }
 
 private void  onRotateLeft (){ 
  rotateRight ();
 }
 
 private void  rotateRight (){ 
  Hashtable args = new Boo.Lang.Hash();
  args.Add("y", 60);
  args.Add("time", 2);
  args.Add("easetype", "easeInOutQuad");
  // Completing this rotation calls rotateLeft directly, which keeps the swing going endlessly.
  args.Add("onComplete", "rotateLeft");
  args.Add("onCompleteTarget", gameObject);
  iTween.RotateTo (gameObject, args);
 }
 
 private void  onRotateRight (){ 
  rotateLeft ();
 }
}
