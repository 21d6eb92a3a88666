using UnityEngine;

public class RotationFix : MonoBehaviour
{
    /// <when value="true">Disable rotation only.</when>
    /// <when value="false">Disable rotation and prevent sleep.</when>
    public bool canSleep = true;

    private void Start()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        if (!canSleep)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        useGUILayout = false;
    }
}
