/*
 * Locks screen orientation at start by turning off auto-rotation for all four orientations, and
 * can also keep the device awake.
 */
using UnityEngine;

public class RotationFix : MonoBehaviour
{
    /// <summary>True: disable rotation only. False: disable rotation and prevent sleep.</summary>
    public bool canSleep = true;

    private void Start()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        // When canSleep is true, the current sleep timeout is left unchanged.
        if (!canSleep)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        useGUILayout = false;
    }
}
