/*
 * Fades the screen to and from black in two ways: coroutines that animate the alpha of an assigned
 * GUITexture through Fade.use.Alpha, and iTween camera fades that can forward a completion message
 * to another object. The first instance survives scene loads and is published in the static
 * instance field for callers. Coroutine callers should yield on fadeIn or fadeOut to wait for the
 * fade to end. The tweener methods return at once and report completion through onFadedIn or
 * onFadedOut.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BlackFader : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static BlackFader instance;

	public UnityEngine.GUITexture guiTex;

	public virtual void Awake()
	{
		// The object persists across scene loads. Only the first Awake claims instance and hides
		// the texture; later ones only print a message.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		if (instance)
		{
			print("Only one instance of the BlackFader script in a scene is allowed");
		}
		else
		{
			instance = this;
			guiTex.enabled = false;
		}
	}

	public virtual System.Collections.IEnumerator fadeIn()
	{
		guiTex.enabled = true;
		// Alpha is forced to 0 before fading, so the fade always starts fully transparent whatever
		// an earlier fade left behind.
		UnityEngine.Color color = guiTex.color;
		color.a = 0;
		guiTex.color = color;
		// Yielding on the inner coroutine makes whoever yields on fadeIn wait until the fade has
		// finished.
		yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 0f, 1f, 0.5f, EaseType.In));
	}

	public virtual System.Collections.IEnumerator fadeIn(bool instant)
	{
		guiTex.enabled = true;
		// When instant is true the texture is shown at full alpha at once and no fade runs.
		if (instant)
		{
			UnityEngine.Color color = guiTex.color;
			color.a = 1f;
			guiTex.color = color;
		}
		else
		{
			UnityEngine.Color color = guiTex.color;
			color.a = 0;
			guiTex.color = color;
			yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 0f, 1f, 0.5f, EaseType.In));
		}
	}

	public virtual System.Collections.IEnumerator fadeOut()
	{
		guiTex.enabled = true;
		UnityEngine.Color color = guiTex.color;
		color.a = 1f;
		guiTex.color = color;
		yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 1f, 0f, 0.5f, EaseType.Out));
		// The texture is disabled only after the fade has run to the end, so a fully transparent
		// overlay is not left enabled.
		guiTex.enabled = false;
	}

	public virtual System.Collections.IEnumerator fadeOut(bool instant)
	{
		// When instant is true the fade is skipped and the texture is simply disabled.
		if (!instant)
		{
			guiTex.enabled = true;
			UnityEngine.Color color = guiTex.color;
			color.a = 1f;
			guiTex.color = color;
			yield return StartCoroutine_Auto(Fade.use.Alpha(guiTex, 1f, 0f, 0.5f, EaseType.Out));
		}
		guiTex.enabled = false;
	}

	public virtual void fadeOutTweener(float speed)
	{
		// Tweens the camera fade amount to 0 with linear easing. The completion table is empty, so
		// onFadedOut finds neither key and forwards nothing.
		System.Collections.Hashtable args = new Boo.Lang.Hash();
		args.Add("amount", 0);
		args.Add("time", speed);
		args.Add("easetype", "linear");
		args.Add("oncomplete", "onFadedOut");
		args.Add("oncompleteparams", new Boo.Lang.Hash());
		args.Add("oncompletetarget", transform.gameObject);
		iTween.CameraFadeTo(args);
	}

	public virtual void fadeOutTweener(float speed, string onCompleteFunction, UnityEngine.GameObject onCompleteTarget)
	{
		System.Collections.Hashtable args = new Boo.Lang.Hash();
		args.Add("amount", 0);
		args.Add("time", speed);
		args.Add("oncomplete", "onFadedOut");
		// The callback name and target travel in the completion table, and the completion handler
		// reads them back under these exact keys.
		Boo.Lang.Hash completeParams = new Boo.Lang.Hash();
		completeParams.Add("onCompleteFunction", onCompleteFunction);
		completeParams.Add("onCompleteTarget", onCompleteTarget);
		args.Add("oncompleteparams", completeParams);
		args.Add("oncompletetarget", transform.gameObject);
		iTween.CameraFadeTo(args);
	}

	/// <summary>
	/// Receives the oncompleteparams table from iTween and relays the message with SendMessage.
	/// Because of DontRequireReceiver, a target that lacks the method is ignored without error.
	/// </summary>
	private void onFadedOut(System.Collections.Hashtable @params)
	{
		if (@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			UnityEngine.GameObject target = (UnityEngine.GameObject)@params["onCompleteTarget"];
			string functionName = (string)@params["onCompleteFunction"];
			target.SendMessage(functionName, null, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void fadeInTweener(float speed)
	{
		// Adds the camera fade overlay before tweening its amount up to 1.
		iTween.CameraFadeAdd();
		System.Collections.Hashtable args = new Boo.Lang.Hash();
		args.Add("amount", 1);
		args.Add("time", speed);
		args.Add("easetype", "linear");
		args.Add("oncomplete", "onFadedIn");
		args.Add("oncompleteparams", new Boo.Lang.Hash());
		args.Add("oncompletetarget", transform.gameObject);
		iTween.CameraFadeTo(args);
	}

	public virtual void fadeInTweener(float speed, string onCompleteFunction, UnityEngine.GameObject onCompleteTarget)
	{
		iTween.CameraFadeAdd();
		System.Collections.Hashtable args = new Boo.Lang.Hash();
		args.Add("amount", 1);
		args.Add("time", speed);
		args.Add("oncomplete", "onFadedIn");
		Boo.Lang.Hash completeParams = new Boo.Lang.Hash();
		completeParams.Add("onCompleteFunction", onCompleteFunction);
		completeParams.Add("onCompleteTarget", onCompleteTarget);
		args.Add("oncompleteparams", completeParams);
		args.Add("oncompletetarget", transform.gameObject);
		iTween.CameraFadeTo(args);
	}

	private void onFadedIn(System.Collections.Hashtable @params)
	{
		if (@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			UnityEngine.GameObject target = (UnityEngine.GameObject)@params["onCompleteTarget"];
			string functionName = (string)@params["onCompleteFunction"];
			target.SendMessage(functionName, null, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}
