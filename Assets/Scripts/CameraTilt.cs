/*
 * Eases the camera each frame toward a point offset from initialPos by the device tilt, and keeps
 * it aimed at initialLook. The tilt is scaled separately on each side by min and max. The plane it
 * moves in depends on TiltUtils.cameraLook().
 */
using System;

[Serializable]
public class CameraTilt : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 initialPos;

	public UnityEngine.Vector3 initialLook;

	public UnityEngine.Vector2 min;

	public UnityEngine.Vector2 max;

	public bool enable;

	private UnityEngine.Vector3 dir;

	public CameraTilt()
	{
		initialPos = new UnityEngine.Vector3(0, 0, -10);
		initialLook = new UnityEngine.Vector3(0, 0, 0);
		min = new UnityEngine.Vector2(-1, -1);
		max = new UnityEngine.Vector2(1, 1);
		enable = true;
	}

	public virtual void Update()
	{
		if (enable)
		{
			dir = TiltUtils.tiltDirection();
			if (TiltUtils.cameraLook() == CameraLook.XZ)
			{
				// A negative tilt is scaled by -min and a positive one by max. For example, with
				// min.x = -2 a tilt of -0.5 gives -0.5 * 2 = -1.0, so min is expected to hold
				// negative values.
				if (!(dir.x >= 0))
					dir.x = dir.x * -min.x;
				else
					dir.x = dir.x * max.x;
				if (!(dir.z >= 0))
					dir.z = dir.z * -min.y;
				else
					dir.z = dir.z * max.y;
				dir.x = dir.x + initialPos.x;
				// The axis outside the plane keeps the camera's current value.
				dir.y = transform.position.y;
				dir.z = dir.z + initialPos.z;
			}
			else if (TiltUtils.cameraLook() == CameraLook.XY)
			{
				if (!(dir.x >= 0))
					dir.x = dir.x * -min.x;
				else
					dir.x = dir.x * max.x;
				if (!(dir.y >= 0))
					dir.y = dir.y * -min.y;
				else
					dir.y = dir.y * max.y;
				dir.x = dir.x + initialPos.x;
				dir.y = dir.y + initialPos.y;
				dir.z = transform.position.z;
			}
			// Each frame the camera covers 10% of the remaining distance, so it eases in toward
			// the target.
			transform.position = UnityEngine.Vector3.Lerp(transform.position, dir, 0.1f);
			if (TiltUtils.cameraLook() == CameraLook.XZ)
				transform.LookAt(initialLook, UnityEngine.Vector3.forward);
			else if (TiltUtils.cameraLook() == CameraLook.XY)
				transform.LookAt(initialLook, UnityEngine.Vector3.up);
		}
	}
}
