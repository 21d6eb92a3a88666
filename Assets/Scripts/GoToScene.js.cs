/*
 * Turns a clickable object into a scene-change button. Start registers it with InteractionUtils so
 * that a click calls onButtonPressed, which can shake the object, plays the AudioSource, waits for
 * the BlackFader fade and then loads the scene that Scenes.getScene maps from levelToLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[UnityEngine.RequireComponent(typeof(AudioSource))]
public class GoToScene : MonoBehaviour
{
	public ScenesList levelToLoad;
	public Camera cam;
	public bool haveEffect;

	private bool pressed;

	public virtual void Start ()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, cam);
	}

	public virtual void setCam ( Camera c  )
	{
		cam = c;
		// Removing the entry first keeps the old camera's registration from staying beside the new
		// one.
		InteractionUtils.removeObject(gameObject);
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, cam);
	}

	public virtual IEnumerator onButtonPressed ()
	{
		if (haveEffect)
		{
			iTween.ShakePosition(gameObject, new Boo.Lang.Hash{
				{"time", 0.3f},
				{"x", 0.1f}
			});
		}
		// The pressed latch is never cleared, so later clicks can still shake the object but only
		// the first one fades and loads.
		if (!pressed)
		{
			pressed = true;
			if (audio)
			{
				audio.Play();
			}
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			Application.LoadLevel(Scenes.getScene(levelToLoad));
		}
	}

	public virtual void OnDestroy ()
	{
		InteractionUtils.removeObject(gameObject);
	}

	public virtual void Main ()
	{
	}
}
