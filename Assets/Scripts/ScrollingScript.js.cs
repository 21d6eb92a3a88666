/*
 * Scrolls this object horizontally by drag, with inertia after release, and keeps its rendered
 * extent within limits. Start measures the combined renderer bounds and turns minBound and
 * maxBound into world x limits at the screen edges. LateUpdate drags in the DownNoChange state,
 * takes a fling velocity on Up, decays it during UpNoChange, then pushes the object back inside
 * the limits. Input is ignored while a popup is active.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollingScript : MonoBehaviour
{
	private float SCROLL_SPEED = 0.01f;
	private float INERTIA_DURATION = 2.0f;
	private int MIN_DELTA_POSITION = 5;
	private int MIN_DELTA_POS_AUTOSCROLL = 10;
	public float minBound = (-10);
	public float maxBound = 10;
	private bool moved;
	private int scrollVelocity;
	private int timeTouchPhaseEnded;
	private Bounds bounds;

	public virtual void Start ()
	{
		bounds = new Bounds(transform.position, Vector3.zero);
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		int i = 0;
		int length = renderers.Length;
		while (i < length)
		{
			bounds.Encapsulate(renderers[i].bounds);
			i++;
		}
		// Example: if the screen spans world x -5 to 5 at this depth, the defaults give minBound
		// -5 + (-10) = -15 and maxBound 5 - 10 = -5.
		minBound = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject))).x + minBound;
		maxBound = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject))).x - maxBound;
	}

	public virtual bool isMoved ()
	{
		return moved;
	}

	public virtual void LateUpdate ()
	{
		if (CursorUtils.hitState() == HitState.DownNoChange && (!PopupManager.isPopupActive()))
		{
			// An x delta under 5 is ignored, so small jitter neither scrolls nor sets moved.
			if (!(Mathf.Abs(CursorUtils.deltaPosition().x) < MIN_DELTA_POSITION))
			{
				moved = true;
				float newX = transform.position.x + CursorUtils.deltaPosition().x * SCROLL_SPEED;
				Vector3 pos = transform.position;
				pos.x = newX;
				transform.position = pos;
			}
		}
		if (CursorUtils.hitState() == HitState.Up && (!PopupManager.isPopupActive()))
		{
			if (!(Mathf.Abs(CursorUtils.deltaPosition().x) < MIN_DELTA_POS_AUTOSCROLL))
			{
				// Velocity is the delta divided by the delta time, converted to int: a delta of 20
				// over 0.02 s gives 1000.
				scrollVelocity = UnityBuiltins.parseInt(CursorUtils.deltaPosition().x / CursorUtils.deltaTime());
			}
			else
			{
				scrollVelocity = 0;
			}
			// The release time is stored as whole seconds, so t below is measured from the start
			// of the release second.
			timeTouchPhaseEnded = ((int)Time.time);
		}
		if (CursorUtils.hitState() == HitState.UpNoChange && (!PopupManager.isPopupActive()))
		{
			moved = false;
			if (scrollVelocity != 0)
			{
				float t = (Time.time - timeTouchPhaseEnded) / INERTIA_DURATION;
				// Lerp clamps t to 1, so the velocity falls linearly to 0 over 2 seconds.
				// scrollVelocity itself is reset only once t reaches 2, four seconds after the
				// stored time.
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				float newX = transform.position.x + frameVelocity * Time.deltaTime * SCROLL_SPEED;
				Vector3 pos = transform.position;
				pos.x = newX;
				transform.position = pos;
				if (!(t < INERTIA_DURATION))
				{
					scrollVelocity = 0;
				}
			}
		}
		// If the transformed left edge has moved right of minBound, the object shifts back so the
		// edge sits on minBound and inertia stops. The next check does the same for the right edge
		// and maxBound.
		if (!(transform.TransformPoint(bounds.min).x <= minBound))
		{
			float diff = transform.TransformPoint(bounds.min).x - minBound;
			float newX = transform.position.x - diff;
			Vector3 pos = transform.position;
			pos.x = newX;
			transform.position = pos;
			scrollVelocity = 0;
		}
		if (!(transform.TransformPoint(bounds.max).x >= maxBound))
		{
			float diff = maxBound - transform.TransformPoint(bounds.max).x;
			float newX = transform.position.x + diff;
			Vector3 pos = transform.position;
			pos.x = newX;
			transform.position = pos;
			scrollVelocity = 0;
		}
	}

	public virtual void Main ()
	{
	}
}
