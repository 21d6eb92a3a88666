// Plays a player's part on the stand-in of Unity: typed commands become touches, the back key, tilt and time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Player
{
	/// <summary>
	/// A drag is split into this many Moved frames, each moving dx / DRAG_FRAMES pixels. For
	/// example, "drag 100" gives five frames of 20 pixels each.
	/// </summary>
	const int DRAG_FRAMES = 5;
	/// <summary>
	/// This list holds the objects numbered by the last look, with number n at index n - 1. Only
	/// Look refills it, so "tap N" always refers to that last listing, even after the scene has
	/// changed.
	/// </summary>
	readonly List<GameObject> seen = new List<GameObject>();

	// a fresh run of the game from its first scene, with the preferences read from their file
	public Player()
	{
		// Reset runs first, so a second Player starts with no objects and zero time. Scenes are
		// registered before LoadScene, which would otherwise log that the level couldn't be
		// loaded.
		Host.Reset();
		SceneBuilder.RegisterAll();
		Host.LoadScene(SceneBuilder.FIRST_SCENE);
	}

	/// <summary>
	/// Only look, tap and unknown commands return text; every other command returns an empty
	/// string. Every command except look and tap-with-no-target advances at least one frame.
	/// </summary>
	public string Do(string command)
	{
		// Empty entries are dropped, so extra spaces are ignored and a blank line returns at once
		// without running a frame.
		string[] words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		switch (words[0])
		{
			case "look":
				return Look();
			case "tap":
				// The remaining words are joined back with single spaces, so names containing a
				// space can be matched, though runs of spaces collapse to one.
				return Tap(string.Join(" ", words.Skip(1)));
			case "drag":
				// A missing argument throws IndexOutOfRangeException here, and a non-number throws
				// FormatException from Number; neither is caught in Do.
				Drag(Number(words[1]));
				break;
			case "tilt":
				// The tilt stays in Input.acceleration until the next tilt command; the single
				// frame lets scripts read it at once.
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
				Host.Frame();
				break;
			case "back":
				// Escape is held for exactly one frame and then cleared, so later frames do not
				// see the key again.
				Input.keyDown = KeyCode.Escape;
				Host.Frame();
				Input.keyDown = KeyCode.None;
				break;
			case "wait":
				// Host.Run advances in steps of 1/32 s. For example, "wait 1" runs 32 frames and
				// "wait 0.5" runs 16.
				Host.Run(Number(words[1]));
				break;
			case "quit":
				Host.Quit();
				break;
			default:
				// Unknown commands return this help text, but a known command with bad arguments
				// throws instead.
				return "commands: look, tap NAME|N, drag DX, tilt X Y, back, wait SECONDS, quit\n";
		}
		return string.Empty;
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// each object that a camera sees, numbered, with what shows on it; then the overlays and the sounds playing
	string Look()
	{
		// Numbering restarts at 1 on each look, in the order Host.Live yields the renderers.
		seen.Clear();
		StringBuilder text = new StringBuilder();
		foreach (Renderer renderer in Host.Live<Renderer>().Where(r => r.enabled && Seer(r.gameObject)))
		{
			seen.Add(renderer.gameObject);
			text.Append(seen.Count + " " + PathOf(renderer.transform) + " " + renderer.transform.position);
			TextMesh mesh = renderer.gameObject.GetComponent<TextMesh>();
			Material material = renderer.sharedMaterial;
			if (mesh && mesh.text != null)
				text.Append(" \"" + mesh.text + "\"");
			if (material && material.mainTexture)
				text.Append(" texture " + material.mainTexture.name);
			// The offset is printed only when it is not zero, with two decimals.
			if (material && (material.mainTextureOffset.x != 0 || material.mainTextureOffset.y != 0))
				text.AppendFormat(CultureInfo.InvariantCulture, " offset ({0:F2}, {1:F2})", material.mainTextureOffset.x, material.mainTextureOffset.y);
			// The colour is printed only when it differs from white, the Material default.
			if (material && material.color != Color.white)
				text.Append(" color " + material.color);
			Animation animation = renderer.gameObject.animation;
			if (animation)
			{
				// This lists states that are playing or whose time is past zero, so a finished
				// clip still shows at its end time.
				foreach (AnimationState state in animation.shown)
					text.AppendFormat(CultureInfo.InvariantCulture, " {0} {1:F2}/{2:F2}", state.name, state.time, state.length);
			}
			text.AppendLine();
		}
		// Overlays are listed without the camera test that renderers need.
		foreach (GUITexture overlay in Host.Live<GUITexture>().Where(g => g.enabled))
			text.AppendFormat(CultureInfo.InvariantCulture, "overlay {0} alpha {1:F2}\n", overlay.name, overlay.color.a);
		// Sources need a clip to be listed; a source without one is never reported.
		foreach (AudioSource source in Host.Live<AudioSource>().Where(s => s.isPlaying && s.clip))
			text.AppendLine("playing " + source.clip.name);
		return text.ToString();
	}

	/// <summary>
	/// This returns the first enabled camera that has the object's position in front of it and
	/// inside the screen, inclusive of the edges. Only the centre point is tested, so an object
	/// whose centre is off screen is not seen.
	/// </summary>
	static Camera Seer(GameObject go)
	{
		return Camera.allCameras.FirstOrDefault(c =>
		{
			Vector3 p = c.WorldToScreenPoint(go.transform.position);
			return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		});
	}

	static string PathOf(Transform t)
	{
		// The path is built from names up to the root, for example "Hud/pause".
		return t.parent ? PathOf(t.parent) + "/" + t.name : t.name;
	}

	// touches the screen where the object shows, through the camera that sees it; the finger lifts on the next frame
	string Tap(string what)
	{
		int number;
		GameObject target;
		// A name made only of digits is taken as a number. Zero, or a number larger than the last
		// look's count, gives no target.
		if (int.TryParse(what, out number))
			target = number > 0 && number <= seen.Count ? seen[number - 1] : null;
		else
			target = Host.Live<Renderer>().Where(r => r.enabled && Seer(r.gameObject)).Select(r => r.gameObject).FirstOrDefault(go => PathOf(go.transform) == what || go.name == what);
		// The visibility check is repeated because a numbered object may have moved or gone since
		// the look.
		if (!target || !Seer(target))
			return "nothing called " + what + " shows\n";
		Vector3 point = Seer(target).WorldToScreenPoint(target.transform.position);
		// Began and Ended each run their own frame, so a tap spans two frames.
		Touch(new Vector2(point.x, point.y), Vector2.zero, TouchPhase.Began);
		Touch(new Vector2(point.x, point.y), Vector2.zero, TouchPhase.Ended);
		// Touches are cleared so that later frames, such as those from wait, see no finger.
		Input.touches = new Touch[0];
		return string.Empty;
	}

	// swipes from the middle of the screen by dx pixels
	void Drag(float dx)
	{
		// The halving uses integer division, so an odd screen width drops half a pixel.
		Vector2 position = new Vector2(Screen.width / 2, Screen.height / 2);
		// For example, "drag -100" gives a delta of -20 per frame and seven frames in all: Began,
		// five Moved and Ended.
		Vector2 delta = new Vector2(dx / DRAG_FRAMES, 0);
		Touch(position, Vector2.zero, TouchPhase.Began);
		for (int i = 0; i < DRAG_FRAMES; i++)
		{
			position = position + delta;
			Touch(position, delta, TouchPhase.Moved);
		}
		Touch(position, Vector2.zero, TouchPhase.Ended);
		Input.touches = new Touch[0];
	}

	static void Touch(Vector2 position, Vector2 delta, TouchPhase phase)
	{
		// deltaTime is the host step, so a script dividing 20 pixels by 1/32 s gets 640 pixels per
		// second.
		Input.touches = new[] { new Touch { position = position, deltaPosition = delta, deltaTime = Host.step, phase = phase } };
		Host.Frame();
	}
}
