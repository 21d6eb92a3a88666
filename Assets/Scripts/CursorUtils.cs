/*
 * Turns mouse input in the editor or web player, and touch input elsewhere, into one static cursor
 * state that any script can query. That state holds a screen position, a four-way press state and
 * the last touch movement delta. Update refreshes the statics once per frame. The static helpers
 * then read them, build a camera ray while the cursor is pressed, or project the cursor into the
 * world. The statics are shared by every instance, so a single active instance should drive them.
 */
using System;
using UnityEngine;

[Serializable]
public class CursorUtils : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	private static HitState cursorState = HitState.UpNoChange;

	[System.NonSerialized]
	private static UnityEngine.Vector3 cursorPosition = UnityEngine.Vector3.zero;

	[System.NonSerialized]
	private static object mRay;

	[System.NonSerialized]
	private static UnityEngine.Vector2 deltaPos;

	[System.NonSerialized]
	private static float deltaT;

	private int lastTouchId;

	public CursorUtils()
	{
	}

	public virtual void Update()
	{
		if (UnityEngine.Application.isEditor || UnityEngine.Application.isWebPlayer)
		{
			cursorPosition = UnityEngine.Input.mousePosition;
			// Down and Up last only for the frame of the press or release. On the next frame they
			// become DownNoChange or UpNoChange.
			if (UnityEngine.Input.GetButtonDown("Fire1"))
				cursorState = HitState.Down;
			else if (UnityEngine.Input.GetButtonUp("Fire1"))
				cursorState = HitState.Up;
			else if (cursorState == HitState.Down)
				cursorState = HitState.DownNoChange;
			else if (cursorState == HitState.Up)
				cursorState = HitState.UpNoChange;
		}
		else if (UnityEngine.Input.touchCount > 0)
		{
			UnityEngine.Touch touch = default(UnityEngine.Touch);
			// Follows the finger that was tracked last frame. If that finger is gone, the loop
			// ends holding the first touch, so another finger takes over.
			for (int i = 0; i < UnityEngine.Input.touches.Length; i++)
			{
				UnityEngine.Touch candidate = UnityEngine.Input.touches[i];
				if (candidate.fingerId == lastTouchId)
				{
					touch = candidate;
					break;
				}
				touch = UnityEngine.Input.GetTouch(0);
			}
			lastTouchId = touch.fingerId;
			cursorPosition = new UnityEngine.Vector3(touch.position.x, touch.position.y, 0);
			if (touch.phase == UnityEngine.TouchPhase.Began)
			{
				cursorState = HitState.Down;
			}
			else if (touch.phase == UnityEngine.TouchPhase.Moved)
			{
				if (cursorState == HitState.Down)
					cursorState = HitState.DownNoChange;
				else if (cursorState == HitState.Up)
					cursorState = HitState.UpNoChange;
				// The deltas change only on Moved frames. They keep their last value until the
				// first frame with no touches after a release clears them.
				deltaPos = touch.deltaPosition;
				deltaT = touch.deltaTime;
			}
			else if (touch.phase == UnityEngine.TouchPhase.Stationary)
			{
				if (cursorState == HitState.Down)
					cursorState = HitState.DownNoChange;
				else if (cursorState == HitState.Up)
					cursorState = HitState.UpNoChange;
			}
			else if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled)
				cursorState = HitState.Up;
		}
		else if (cursorState == HitState.Down)
			cursorState = HitState.DownNoChange;
		else if (cursorState == HitState.Up)
		{
			cursorState = HitState.UpNoChange;
			deltaPos = UnityEngine.Vector2.zero;
			deltaT = 0;
		}
	}

	public static UnityEngine.Vector2 deltaPosition()
	{
		return deltaPos;
	}

	public static float deltaTime()
	{
		return deltaT;
	}

	/// <summary>
	/// Returns a boxed Ray while the cursor is pressed and null otherwise, so callers must check
	/// for null before casting. A null camera falls back to Camera.main.
	/// </summary>
	public static object ray(UnityEngine.Camera cam)
	{
		object result;
		if (cursorState == HitState.Down || cursorState == HitState.DownNoChange)
		{
			if (cam == null)
				cam = UnityEngine.Camera.main;
			result = cam.ScreenPointToRay(cursorPosition);
		}
		else
			result = null;
		return result;
	}

	public static object ray()
	{
		return CursorUtils.ray(UnityEngine.Camera.main);
	}

	public static HitState hitState()
	{
		return cursorState;
	}

	public static UnityEngine.Vector3 cursorPositionPx()
	{
		return cursorPosition;
	}

	public static UnityEngine.Vector3 cursorPosition3D(float distFromCam, UnityEngine.Camera cam)
	{
		// The z passed to ScreenToWorldPoint is the distance in front of the camera, so
		// distFromCam sets the depth of the returned point.
		return cam.ScreenToWorldPoint(new UnityEngine.Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
	}

	public static UnityEngine.Vector3 cursorPosition3D(float distFromCam)
	{
		return CursorUtils.cursorPosition3D(distFromCam, UnityEngine.Camera.main);
	}

	public static UnityEngine.Vector3 cursorPosition3D(UnityEngine.GameObject @object, UnityEngine.Camera cam)
	{
		// Uses the straight-line distance from the object to the camera. This equals the view
		// depth only when the object lies on the camera's forward axis.
		return cam.ScreenToWorldPoint(new UnityEngine.Vector3(cursorPosition.x, cursorPosition.y, CursorUtils.distanceFromCam(@object, cam)));
	}

	public static UnityEngine.Vector3 cursorPosition3D(UnityEngine.GameObject @object)
	{
		return CursorUtils.cursorPosition3D(@object, UnityEngine.Camera.main);
	}

	public static float distanceFromCam(UnityEngine.GameObject @object, UnityEngine.Camera cam)
	{
		return UnityEngine.Vector3.Distance(@object.transform.position, cam.transform.position);
	}

	public static float distanceFromCam(UnityEngine.GameObject @object)
	{
		return CursorUtils.distanceFromCam(@object, UnityEngine.Camera.main);
	}
}
