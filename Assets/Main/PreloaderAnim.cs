/*
 * Runs an endless loading animation over a ring of tiles. One coroutine drops each tile in turn
 * and highlights the next. A second coroutine, started at the same moment, raises the tiles back
 * up on the same 0.3 second beat. Each coroutine restarts itself after a pass.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PreloaderAnim : MonoBehaviour {
 public FallingFloorTile[] tiles;
 public TextMesh loadingLabel;
 
 public virtual void  Awake (){ 
  StartCoroutine (startAnim ());
  StartCoroutine (startAnim2 ());
  // The label is optional; the tiles animate without it.
  if (loadingLabel != null)
  {
   loadingLabel.font = FontLocalizer.getFont (FontType.Normal);
   loadingLabel.renderer.material = FontLocalizer.getFontColor (FontType.Normal, FontColor.White);
   loadingLabel.text = Localizer.getString ("loading");
  }
 }
 
 private IEnumerator startAnim (){ 
  FallingFloorTile tileScript = null;
  FallingFloorTile tileScript1 = null;
  for (int i = 0; (i) < (tiles.Length); i++){
   tileScript = tiles [i];
   tileScript.enlite (false, Color.green);
   tileScript.collapse (true);
   int j;
   // Wraps around so the last tile highlights the first.
   if ((i + 1) >= (tiles.Length)) j = 0;
   else j = i + 1;
   tileScript1 = tiles [j];
   tileScript1.enlite (true, Color.green);
   yield return new WaitForSeconds (0.3f)
   ;
  } // for
  StartCoroutine (startAnim ());
 }
 
 private IEnumerator startAnim2 (){ 
  FallingFloorTile tileScript = null;
  for (int i = 0; (i) < (tiles.Length); i++){
   // Waiting before restoring makes each tile rise about 0.3 seconds after it fell.
   yield return new WaitForSeconds (0.3f)
   ;
   tileScript = tiles [i];
   tileScript.collapse (false);
  } // for
  StartCoroutine (startAnim2 ());
 }
}
