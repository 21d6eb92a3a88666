/*
 * Supplies a tilt direction through the static instance. Each FixedUpdate rebuilds dir, from the
 * Horizontal and Vertical axes in the editor or web player and otherwise from a low-pass filtered
 * accelerometer. camLook decides whether the second component goes on z or y, and any other
 * camLook leaves dir zero.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TiltUtils : MonoBehaviour
{
	[NonSerialized]
	public static TiltUtils instance;

	public CameraLook camLook = CameraLook.XZ;
	public float sensitivity = 0.1f;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 dir;

	public virtual void Awake ()
	{
		if (instance)
		{
			print("Only one instance of the TiltUtils script in a scene is allowed");
		}
		else
		{
			instance = this;
		}
	}

	public virtual void Start ()
	{
		lowPassValue = Input.acceleration;
	}

	public virtual void FixedUpdate ()
	{
		dir = Vector3.zero;
		if (Application.isEditor || Application.isWebPlayer)
		{
			if (camLook == CameraLook.XZ)
			{
				dir.x = Input.GetAxis("Horizontal");
				dir.z = Input.GetAxis("Vertical");
			}
			else if (camLook == CameraLook.XY)
			{
				dir.x = Input.GetAxis("Horizontal");
				dir.y = Input.GetAxis("Vertical");
			}
		}
		else if (camLook == CameraLook.XZ)
		{
			// The filter is stepped on every call, so it advances twice per FixedUpdate, with y
			// read after one step and x after the next.
			dir.x = -LowPassFilterAccelerometer().y;
			dir.z = LowPassFilterAccelerometer().x;
		}
		else if (camLook == CameraLook.XY)
		{
			dir.x = -LowPassFilterAccelerometer().y;
			dir.y = LowPassFilterAccelerometer().x;
		}
	}

	public static CameraLook cameraLook ()
	{
		return instance.camLook;
	}

	public static Vector3 tiltDirection ()
	{
		return tiltDirection(true);
	}

	public static Vector3 tiltDirection ( bool normalized )
	{
		// The vector is normalized only when asked and when its length exceeds 1: (0.3, 0, 0.4) is
		// returned as is, and (3, 0, 4) becomes (0.6, 0, 0.8).
		return (!(normalized && !(instance.dir.sqrMagnitude <= 1)) ? instance.dir : instance.dir.normalized);
	}

	private Vector3 LowPassFilterAccelerometer ()
	{
		// With sensitivity 0.1, each call moves the filtered value a tenth of the way toward the
		// current reading.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, sensitivity);
		return lowPassValue;
	}

	public virtual void Main ()
	{
	}
}
