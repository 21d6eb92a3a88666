/*
 * Runs the in-game HUD: it shows the localized level label with a shadow copy and opens the pause
 * popup from the pause button or Escape. Each frame it pauses the Clock on the same GameObject
 * while any popup is active; otherwise it resumes the Clock unless the puzzle is passed.
 * setPuzzleId supplies the id passed to the pause popup.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameHudScript : MonoBehaviour
{
    public GameObject pauseBtn;
    public TextMesh levelText;
    public TextMesh levelTextShadow;
    private string puzzleId;
    private Hashtable puzzleData;
    private Clock clock;
    /// <summary>
    /// While true, pausing is ignored and the clock is never resumed.
    /// </summary>
    private bool puzzlePassed;
    private bool isPaused;
    
    public void Awake()
    {
        clock = (Clock) gameObject.GetComponent("Clock");
        InteractionUtils.addObject(pauseBtn, "onPausePressed", gameObject, Utils.getCamera("HudCam"));
    }

    public void setPuzzleId(string pid)
    {
        puzzleId = pid;
        puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];
        levelText.font = FontLocalizer.getFont(FontType.Special);
        levelText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        // The level number comes from lastPlayedPuzzleIndex + 1, not from pid.
        levelText.text = Localizer.getString("resultScreen_levelLabel", new UnityScript.Lang.Array(new string[] { (Configuration.lastPlayedPuzzleIndex() + 1).ToString() }));
        levelTextShadow.font = FontLocalizer.getFont(FontType.Special);
        levelTextShadow.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.Grey);
        levelTextShadow.text = Localizer.getString("resultScreen_levelLabel", new UnityScript.Lang.Array(new string[] { (Configuration.lastPlayedPuzzleIndex() + 1).ToString() }));
    }

    public void setPuzzlePassed(bool status)
    {
        puzzlePassed = status;
    }

    public void onPausePressed()
    {
        if (!puzzlePassed)
        {
            pauseBtn.audio.Play();
            isPaused = true;
            // The hud camera is given to PopupManager before the popup is shown.
            PopupManager.instance.hudCam = Utils.getCamera("HudCam");
            PopupManager.instance.showPausePopup(puzzleId);
        }
    }

    public void Update()
    {
        // The first Escape opens the pause popup; while paused, Escape clears popups instead.
        if (Input.GetKeyDown(KeyCode.Escape) && !isPaused)
            onPausePressed();
        else if (Input.GetKeyDown(KeyCode.Escape) && isPaused)
            PopupManager.instance.clearMessages();

        if (PopupManager.isPopupActive())
            clock.pauseClock();
        else
        {
            // Clearing isPaused once no popup is active lets the next Escape open the pause popup
            // again.
            if (isPaused)
                isPaused = false;
            if (!puzzlePassed)
                clock.resumeClock();
        }
    }

    public void OnDestroy()
    {
        InteractionUtils.removeObject(pauseBtn);
    }
}
