/*
 * Drives the level select screen. It localises the title and its grey shadow, scrolls the icon
 * strip to the last played puzzle, and fades in. Escape returns to the main menu unless a popup is
 * open.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PuzzlesMenuMain : MonoBehaviour {
 public GameObject scrollable;
 public TextMesh chooseLvlLabel;
 public TextMesh chooseLvlLabelShadow;
 private bool pressed;
 
 public virtual void  Awake (){ 
  chooseLvlLabel.font = FontLocalizer.getFont (
    FontType.Special
    );
  chooseLvlLabel.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
  chooseLvlLabel.text = Localizer.getString (
    "puzzleMenu_chooseLevel"
    );
  chooseLvlLabelShadow.font = FontLocalizer.getFont (
    FontType.Special
    );
  chooseLvlLabelShadow.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.Grey);
  chooseLvlLabelShadow.text = Localizer.getString ("puzzleMenu_chooseLevel");
 }
 
 public virtual void  Start (){ 
  // The strip is moved left by one column past the last played puzzle's column. For example, index
  // 5 gives 5/2+1 = 3 columns times 3.72, so x is -11.16.
  float lastX = (Configuration.lastPlayedPuzzleIndex() / 2 + 1) * (GameIconsController.ICON_WIDTH+GameIconsController.H_SPACING) * -1;
  scrollable.transform.position = new Vector3(lastX, scrollable.transform.position.y, scrollable.transform.position.z);
  StartCoroutine(BlackFader.instance.fadeOut()) ;
 }
 
 public virtual void  Update (){ 
  if (Input.GetKeyDown (KeyCode.Escape) && !PopupManager.isPopupActive()){
   StartCoroutine (backPressed ());
  }
 }
 
 public virtual IEnumerator backPressed (){ 
  // pressed stops repeated Escape presses during the fade from starting more scene loads.
  if (pressed == false){
   pressed = true;
   yield return    StartCoroutine(BlackFader.instance.fadeIn()) ;
   Application.LoadLevel (Scenes.MAIN_MENU);
  }
 }
}
