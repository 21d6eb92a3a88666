/*
 * Builds the end-of-level result screen from a result value where lower is better. Awake grades
 * the run against the puzzle's two targets into a star code (100, 110 or 111), shows the stars
 * from the stored code half transparent, and on a win computes points and stores any new best
 * points and code through Configuration. The animations then chain through iTween callbacks named
 * as strings. The points count-up leads to the highscore sign (only for a new best), then to a
 * count-up of all puzzles' stored points, and ends in a firework. Buttons are registered in Awake
 * and removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class EndGamePopup : MonoBehaviour
{
    /// <summary>
    /// Index into PuzzleData.PUZZLES_IDS, shown to the player as puzzleLevel + 1; Awake reads it,
    /// so it must hold its value before Awake runs.
    /// </summary>
    public int puzzleLevel;
    private string puzzleId;
    public EndGamePopupType endGamePopupType;
    /// <summary>
    /// Lower is better: it is compared with the star targets and divides into the points formula.
    /// </summary>
    public float result;
    public GameObject fireworkPrefab;
    public TextMesh puzzleTitle;
    public TextMesh congratText;
    public TextMesh scoreLabel;
    public TextMesh totalLabel;
    public TextMesh scoreText;
    public TextMesh totalText;
    public GameObject replayBtn;
    public GameObject mainMenuBtn;
    public GameObject puzzlesMenuBtn;
    /// <summary>
    /// Stars in order: code 100 uses element 0, code 110 all but the last, and code 111 every
    /// element.
    /// </summary>
    public GameObject[] stars;
    public GameObject highscoreSign;
    public AudioClip winSound;
    public AudioClip applause;
    private Hashtable puzzleData;
    /// <summary>
    /// Stays 0 unless the popup type is Win.
    /// </summary>
    private int pointsToGive;
    /// <summary>
    /// Set only when this run's points beat the stored best; onPointAnimEnd reads it to show the
    /// highscore sign.
    /// </summary>
    private bool haveHighscore;
    /// <summary>
    /// Once set it is never cleared, so the two menu buttons act once per popup.
    /// </summary>
    private bool pressed;
    
    public void Awake()
    {
        puzzleId = PuzzleData.PUZZLES_IDS[puzzleLevel];
        puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];
        puzzleTitle.font = FontLocalizer.getFont(FontType.Special);
        puzzleTitle.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        puzzleTitle.text = Localizer.getString("resultScreen_levelLabel", new UnityScript.Lang.Array(new string[] { (puzzleLevel + 1).ToString() }));
        scoreLabel.font = FontLocalizer.getFont(FontType.Special);
        scoreLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        scoreLabel.text = Localizer.getString("resultScreen_score");
        totalLabel.font = FontLocalizer.getFont(FontType.Special);
        totalLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        totalLabel.text = Localizer.getString("resultScreen_total");
        float difMultiplier = Convert.ToSingle(puzzleData["difMultiplier"]);
        float starMultiplier = 0;
        int prevResult = Configuration.resultForPuzzle(puzzleId);
        int newResult = 0;
        int targetScore2Star = Convert.ToInt32(puzzleData["target2Stars"]);
        int targetScore3Star = Convert.ToInt32(puzzleData["target3Stars"]);
        // Grading example with target3Stars 60 and target2Stars 90: a result of 50 gives 111
        // (gold), 75 gives 110 (silver), and 120 gives 100 (bronze).
        if (result <= targetScore3Star)
        {
            newResult = 111;
            starMultiplier = Configuration.STARS_MULTIPLIER_GOLD;
        }
        else if (result > targetScore3Star && result <= targetScore2Star)
        {
            newResult = 110;
            starMultiplier = Configuration.STARS_MULTIPLIER_SILVER;
        }
        else
        {
            newResult = 100;
            starMultiplier = Configuration.STARS_MULTIPLIER_BRONZE;
        }

        // Only Win is handled here, so other popup types play no sound and give no points.
        switch (endGamePopupType)
        {
            case EndGamePopupType.Win:
                audio.PlayOneShot(winSound, Mathf.Min(AudioListener.volume, audio.volume));
                audio.PlayOneShot(applause, Mathf.Min(AudioListener.volume, audio.volume));
                congratText.font = FontLocalizer.getFont(FontType.Special);
                congratText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.Yellow);
                congratText.text = Localizer.getString("endGameCongrats");
                // Points are (starMultiplier × COEF_1 + (COEF_2 / result) × difMultiplier) ×
                // COEF_3, truncated to int, so a smaller result raises the second term.
                pointsToGive = (int) (((starMultiplier * Configuration.POINTS_COEF_1) + ((Configuration.POINTS_COEF_2 / result) * difMultiplier)) * Configuration.POINTS_COEF_3);
                // Stores the points only when they exceed this puzzle's saved best, and flags the
                // highscore.
                if (pointsToGive > Configuration.pointsForPuzzle(puzzleId))
                {
                    Configuration.pointsForPuzzle(puzzleId, pointsToGive);
                    haveHighscore = true;
                }
                break;
        }

        // With no animated points the score is set to 0 directly; because the total count-up and
        // highscore sign hang off the points animation's completion, they do not run in this case
        // either.
        if (pointsToGive != 0 && endGamePopupType == EndGamePopupType.Win)
            StartCoroutine(startPointsAnim());
        else
            scoreText.text = "0";

        // Stars already earned are made visible at alpha 0.5; animateStars uses that exact alpha
        // to choose a fade-in over a fly-in. Any other stored value leaves all stars hidden.
        switch (prevResult)
        {
            case 100:
                stars[0].renderer.enabled = true;
                float alpha1 = 0.5f;
                Color c1 = stars[0].renderer.material.color;
                stars[0].renderer.material.color = new Color(c1.r, c1.g, c1.b, alpha1);
                break;
            case 110:
                for (int idx2 = 0; idx2 < stars.Length - 1; idx2++)
                {
                    stars[idx2].renderer.enabled = true;
                    float alpha2 = 0.5f;
                    Color c2 = stars[idx2].renderer.material.color;
                    stars[idx2].renderer.material.color = new Color(c2.r, c2.g, c2.b, alpha2);
                }
                break;
            case 111:
                for (int idx3 = 0; idx3 < stars.Length; idx3++)
                {
                    stars[idx3].renderer.enabled = true;
                    float alpha3 = 0.5f;
                    Color c3 = stars[idx3].renderer.material.color;
                    stars[idx3].renderer.material.color = new Color(c3.r, c3.g, c3.b, alpha3);
                }
                break;
        }

        // Codes order as 100 < 110 < 111, so the stored code only ever rises: stored 100 and new
        // 111 gives 11 and is saved, while stored 111 and new 110 gives -1 and is kept.
        float gainedStars = (newResult - prevResult);
        if (endGamePopupType == EndGamePopupType.Win)
        {
            if (gainedStars > 0)
                Configuration.resultForPuzzle(puzzleId, newResult);
            // Animates only up to this run's code, so better stars from an earlier run stay half
            // transparent. For example, stored 111 and new 100 brightens star 0 and leaves stars 1
            // and 2 at alpha 0.5.
            StartCoroutine(animateStars(newResult));
        }

        // Handlers are looked up by these method names, so renaming a handler breaks its button;
        // clicks are tested against the HudCam camera.
        InteractionUtils.addObject(replayBtn, "onReplayPressed", gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(mainMenuBtn, "onMainMenuBtnPressed", gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(puzzlesMenuBtn, "onPuzzlesMenuBtnPressed", gameObject, Utils.getCamera("HudCam"));
    }

    public IEnumerator onMainMenuBtnPressed()
    {
        if (!pressed)
        {
            pressed = true;
            if (mainMenuBtn.audio)
                mainMenuBtn.audio.Play();
            // Waits for the fade to finish before clearing popups and loading the scene.
            yield return StartCoroutine(BlackFader.instance.fadeIn());
            PopupManager.instance.clearMessages();
            Application.LoadLevel(Scenes.MAIN_MENU);
        }
    }

    public IEnumerator onPuzzlesMenuBtnPressed()
    {
        if (!pressed)
        {
            pressed = true;
            if (puzzlesMenuBtn.audio)
                puzzlesMenuBtn.audio.Play();
            yield return StartCoroutine(BlackFader.instance.fadeIn());
            PopupManager.instance.clearMessages();
            Application.LoadLevel(Scenes.PUZZLE_MENU_PRELOADER);
        }
    }

    /// <summary>
    /// Waits 3 seconds for the star animations, then tweens 0 to pointsToGive over 2 seconds,
    /// calling onPointsUpdate as it goes and onPointAnimEnd at the end.
    /// </summary>
    private IEnumerator startPointsAnim()
    {
        yield return new WaitForSeconds(3);
        scoreText.audio.Play();
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", 0,
                "to", pointsToGive,
                "time", 2,
                "easetype", "easeInQuad",
                "onupdate", "onPointsUpdate",
                "oncomplete", "onPointAnimEnd",
                "onCompleteTarget", gameObject
            )
        );
    }

    private void onPointsUpdate(int newPointsVal)
    {
        scoreText.text = newPointsVal.ToString();
    }

    /// <summary>
    /// Runs after the points count-up; the total count-up starts whether or not a highscore was
    /// set.
    /// </summary>
    private void onPointAnimEnd()
    {
        if (haveHighscore)
            startHighscoreSignAnim();
        startTotalAnim();
    }

    /// <summary>
    /// The sign starts at x -4, y 15 and 5× scale, then settles into its placed position and scale
    /// over 0.5 seconds.
    /// </summary>
    private void startHighscoreSignAnim()
    {
        highscoreSign.renderer.enabled = true;
        iTween.MoveFrom(highscoreSign,
            iTween.Hash(
                "x", -4,
                "y", 15,
                "time", 0.5f,
                "easetype", "easeInQuint"
            )
        );

        iTween.ScaleFrom(highscoreSign,
            iTween.Hash(
                "x", 5,
                "y", 5,
                "time", 0.5f,
                "easetype", "easeInQuint"
            )
        );
    }

    /// <summary>
    /// Starts one star every 0.3 seconds in array order; code 100 animates the single star with no
    /// wait.
    /// </summary>
    private IEnumerator animateStars(int starsNow)
    {
        switch (starsNow)
        {
            case 100:
                if (stars[0].renderer.material.color.a == 0.5f)
                    beginStarFadeAnim(stars[0]);
                else
                    StartCoroutine(beginNewStarAnim(stars[0]));
                break;
            case 110:
                for(int idx1 = 0; idx1 < stars.Length - 1; idx1++)
                {
                    if (stars[idx1].renderer.material.color.a == 0.5f)
                        beginStarFadeAnim(stars[idx1]);
                    else
                        StartCoroutine(beginNewStarAnim(stars[idx1]));
                    yield return new WaitForSeconds(0.3f);
                }
                break;
            case 111:
                for(int idx = 0; idx < stars.Length; idx++)
                {
                    if (stars[idx].renderer.material.color.a == 0.5f)
                        beginStarFadeAnim(stars[idx]);
                    else
                        StartCoroutine(beginNewStarAnim(stars[idx]));
                    yield return new WaitForSeconds(0.3f);
                }
                break;
        }
    }

    /// <summary>
    /// Fades the star to full alpha over 1 second, then onStarFadedIn and onStarScaledUp pulse it
    /// to 1.2× and back.
    /// </summary>
    private void beginStarFadeAnim(GameObject star)
    {
        iTween.FadeTo(star,
            iTween.Hash(
                "alpha", 1,
                "time", 1,
                "easetype", "easeInQuint",
                "oncomplete", "onStarFadedIn",
                "oncompleteparams", star,
                "onCompleteTarget", gameObject
            )
        );
    }

    private void onStarFadedIn(GameObject star)
    {
        iTween.ScaleTo(star,
            iTween.Hash(
                "x", star.transform.localScale.x * 1.2f,
                "y", star.transform.localScale.y * 1.2f,
                "time", 0.3f,
                "easetype", "linear",
                "oncomplete", "onStarScaledUp",
                "oncompleteparams", star,
                "onCompleteTarget", gameObject
            )
        );
    }

    /// <summary>
    /// Dividing by 1.2 undoes the scale-up that has just finished, returning the star to its scale
    /// from before the pulse.
    /// </summary>
    private void onStarScaledUp(GameObject star)
    {
        iTween.ScaleTo(star,
            iTween.Hash(
                "x", star.transform.localScale.x / 1.2f,
                "y", star.transform.localScale.y / 1.2f,
                "time", 0.3f,
                "easetype", "linear"
            )
        );
    }

    /// <summary>
    /// A newly earned star is made visible and opaque, then flies in over 2 seconds from (0, 18,
    /// -13), rotated and at 5× scale. The HudCam shake is delayed 2 seconds to match the landing,
    /// which is also when the sound plays and a firework spawns one unit further along z.
    /// </summary>
    private IEnumerator beginNewStarAnim(GameObject star)
    {
        star.renderer.enabled = true;
        float alpha = 1;
        Color c1 = star.renderer.material.color;
        star.renderer.material.color = new Color(c1.r, c1.g, c1.b, alpha);
        iTween.MoveFrom(star,
            iTween.Hash(
                "x", 0,
                "y", 18,
                "z", -13,
                "time", 2,
                "easetype", "easeInQuint"
            )
        );

        iTween.RotateFrom(star,
            iTween.Hash(
                "x", 0,
                "y", 180,
                "z", 180,
                "time", 2,
                "easetype", "easeInQuint"
            )
        );

        iTween.ScaleFrom(star,
           iTween.Hash(
               "x", 5,
               "y", 5,
               "time", 2,
               "easetype", "easeInQuint"
           )
        );

        iTween.ShakePosition(Utils.getCamera("HudCam").gameObject,
            iTween.Hash(
                "time", 0.1f,
                "x", 0.3f,
                "y", 0.5f,
                "delay", 2
            )
        );

        yield return new WaitForSeconds(2);
        star.audio.Play();
        Instantiate(fireworkPrefab, new Vector3(star.transform.position.x, star.transform.position.y, star.transform.position.z + 1), Quaternion.identity);
    }

    /// <summary>
    /// Sums the stored best points of every puzzle, including any best just saved in Awake.
    /// </summary>
    private void startTotalAnim()
    {
        int totalPoints = 0;
        foreach (string id in PuzzleData.PUZZLES_IDS)
        {
            totalPoints += Configuration.pointsForPuzzle(id);
        }

        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", 0,
                "to", totalPoints,
                "time", 2,
                "easetype", "easeInQuad",
                "onupdate", "onTotalUpdate",
                "onCompleteTarget", gameObject,
                "oncomplete", "onTotalComplete"
            )
        );
    }

    private void onTotalUpdate(int newTotalVal)
    {
        totalText.text = newTotalVal.ToString();
    }

    private void onTotalComplete()
    {
        Instantiate(fireworkPrefab, new Vector3(totalText.transform.position.x, totalText.transform.position.y, totalText.transform.position.z - 1), Quaternion.identity);
    }

    /// <summary>
    /// Unlike the menu handlers it does not check or set pressed; it reloads the puzzle scene after
    /// the fade.
    /// </summary>
    private IEnumerator onReplayPressed()
    {
        replayBtn.audio.Play();
        yield return StartCoroutine(BlackFader.instance.fadeIn());
        PopupManager.instance.clearMessages();
        Application.LoadLevel(Scenes.PUZZLE_SCENE);
    }

    /// <summary>
    /// Undoes the three registrations made in Awake.
    /// </summary>
    public void OnDestroy()
    {
        InteractionUtils.removeObject(replayBtn);
        InteractionUtils.removeObject(mainMenuBtn);
        InteractionUtils.removeObject(puzzlesMenuBtn);
    }
}
