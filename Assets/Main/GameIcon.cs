/*
 * A level icon on the puzzle menu that picks its texture, level label and points from the lock and
 * coming-soon state and the saved data. Only playable icons register with InteractionUtils, whose
 * callback sets mouseDown. Update waits for the cursor to come up and runs doClick unless the
 * scroller moved. doClick fades to black, clears popups, stops music, stores the level index and
 * loads the puzzle scene.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class GameIcon : MonoBehaviour {
 public ScrollingScript scrollerScript;
 public PuzzlesMenuMain mainScript;
 public String puzzleId;
 public int level;
 public bool unlockedDefault;
 public bool commingSoon;
 /// <summary>
 /// These names are keys into GameIcons.instance.ICONS, which maps texture names to textures.
 /// </summary>
 string iconTexture = "level_icon_512";
 string lockedTexture = "choose_hidden_frame";
 string commingSoonTexture = "comingSoon_Icon";
 public GameObject iconObject;
 public StarsIcons starsIconsScript;
 public TextMesh pointsText;
 public TextMesh levelText;
 private bool mouseDown;
 private bool playPressed;
 
 public virtual void  Start (){ 
  updateIcon ();
  starsIconsScript.puzzleId = puzzleId;
 }
 
 private void  updateIcon (){ 
  if (!commingSoon){
   // A locked puzzle counts as locked only if it is not unlocked by default.
   if ((Configuration.isPuzzleLocked (puzzleId) == true) && (unlockedDefault == false)){
    iconObject.renderer.material.mainTexture = (Texture) GameIcons.instance.ICONS [lockedTexture];
    levelText.renderer.enabled = false;
   }
   else {
    iconObject.renderer.material.mainTexture = (Texture) GameIcons.instance.ICONS [iconTexture];
    levelText.font = FontLocalizer.getFont (FontType.Special);
    levelText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
    // level is zero-based, so level 0 is labelled 1.
    levelText.text = Localizer.getString ("levelIcon_levelLabel", new UnityScript.Lang.Array(new String[]{(level + 1) .ToString ()}));
    levelText.renderer.enabled = true;
    InteractionUtils.addObject (gameObject, "onButtonPressed", gameObject);
   }
  }
  else {
   iconObject.renderer.material.mainTexture = (Texture) GameIcons.instance.ICONS [commingSoonTexture];
   levelText.renderer.enabled = false;
  } // commingSoon
  // Points are shown for any icon with a score above zero, including locked or coming-soon icons.
  if (Configuration.pointsForPuzzle (puzzleId) > 0){
   pointsText.renderer.enabled = true;
   pointsText.text = Configuration.pointsForPuzzle (puzzleId) .ToString ();
  }
  else {
   pointsText.renderer.enabled = false;
  } // puzzleDone  
 }
 
 private void  onButtonPressed (){ 
  mouseDown = true;
 }
 
 public virtual void  Update (){ 
  // A press that turned into a scroll drag is dropped, and mouseDown is cleared either way.
  if ((((CursorUtils.hitState ()) == (HitState.Up)) && (mouseDown == true))){
   if ((scrollerScript.isMoved () == false)){
    StartCoroutine (doClick ());
   } // buttonDone  
   mouseDown = false;
  }
 }
 
 private IEnumerator doClick (){ 
  // playPressed blocks a second click while the fade runs, and nothing here resets it.
  if (playPressed == false){
   playPressed = true;
   if (audio != null){
    audio.Play ();
   }
   yield return    StartCoroutine(BlackFader.instance.fadeIn()) ;
   PopupManager.instance.clearMessages ();
   BackgroundSound.instance.stopMusic ();
   Configuration.lastPlayedPuzzleIndex (level);
   Application.LoadLevel (Scenes.PUZZLE_SCENE);
  }
 }
 
 public virtual void  OnDestroy (){ 
  // Unregisters from InteractionUtils when the icon is destroyed.
  InteractionUtils.removeObject (gameObject);
 }
}
