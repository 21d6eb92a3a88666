/*
 * Scrolls this renderer's material texture offset each frame along the device tilt direction,
 * scaled by SCROLL_SPEED, so the background drifts with tilt.
 */
using System;

[Serializable]
public class BackgroundEffect : UnityEngine.MonoBehaviour
{
	private float SCROLL_SPEED;

	private UnityEngine.Vector3 dir;

	public BackgroundEffect()
	{
		SCROLL_SPEED = 0.01f;
	}

	public virtual void Update()
	{
		dir = TiltUtils.tiltDirection();
		renderer.material.mainTextureOffset = renderer.material.mainTextureOffset + new UnityEngine.Vector2(dir.x * SCROLL_SPEED, dir.y * SCROLL_SPEED);
	}
}
