/*
 * Animates a GUI texture's alpha from start to end over a given time as a coroutine, one step per
 * frame, shaped by an easing curve.
 */
using System;
using System.Collections;

[Serializable]
public class Fade : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static Fade use;

	public virtual void Awake()
	{
		if (use)
		{
			print("Only one instance of the Fade script in a scene is allowed");
		}
		else
		{
			use = this;
		}
	}

	public virtual System.Collections.IEnumerator Alpha(UnityEngine.GUITexture guiTex, float start, float end, float time, EaseType easeType)
	{
		float t = 0;
		while (t < 1)
		{
			// Clamping lands the last frame exactly on end; with a time of 0.5 and 0.1 s frames it
			// takes five steps.
			t = UnityEngine.Mathf.Clamp01(t + UnityEngine.Time.deltaTime / time);
			UnityEngine.Color color = guiTex.color;
			color.a = UnityEngine.Mathf.Lerp(start, end, ease(t, easeType));
			guiTex.color = color;
			yield return null;
		}
	}

	private float ease(float t, EaseType easeType)
	{
		// At t 0.5, In gives 0.25, Out 0.75 and InOut 0.5; any other EaseType stays linear.
		if (easeType == EaseType.In)
			return t * t;
		else if (easeType == EaseType.Out)
			return t * (2 - t);
		else if (easeType == EaseType.InOut)
			return t * t * (3 - 2 * t);
		return t;
	}
}
