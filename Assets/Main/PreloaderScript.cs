/*
 * Fades from black, waits half a second, then starts loading the configured scene asynchronously
 * and keeps the operation in async.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PreloaderScript : MonoBehaviour {
 public ScenesList levelToLoad;
 public AsyncOperation async;
 
 public virtual void  Awake (){ 
  StartCoroutine (loadNextLevel ());
 }
 
 private IEnumerator loadNextLevel (){ 
  // The fade is not awaited, so the wait overlaps it.
  StartCoroutine(BlackFader.instance.fadeOut(true)) ;
  yield return new WaitForSeconds (0.5f)
  ;
  async = Application.LoadLevelAsync (Scenes.getScene (
   levelToLoad
   ));
 }
}
