// Stand-in for iTween (an outside tweening library for Unity): a small working replacement with only the calls the
// game makes. Each tween is a component on the object it moves; at its end it sends "oncomplete".
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GUITexture cameraFade;
	Hashtable args;
	string kind;
	float time, delay, elapsed;
	Vector3 from, to, origin;
	Vector3[] path;
	bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotate", true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", true); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition", false); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shakerotation", false); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade", false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", false); }

	// a full-screen black overlay, made once
	public static void CameraFadeAdd()
	{
		if (cameraFade)
			return;
		cameraFade = new GameObject("iTween Camera Fade").AddComponent<GUITexture>();
		cameraFade.color = new Color(0, 0, 0, 0);
	}

	public static void CameraFadeTo(Hashtable args)
	{
		if (cameraFade)
			Launch(cameraFade.gameObject, args, "camerafade", false);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>().Where(t => t.gameObject == target))
		{
			tween.done = true;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable raw, string kind, bool reverse)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable();
		foreach (DictionaryEntry entry in raw)
			tween.args[((string)entry.Key).ToLowerInvariant()] = entry.Value;
		// Only the keys this stub reads (time, delay, x, y, z, from, to, alpha, amount, path,
		// easetype and the callbacks) have effect; real iTween also honours others such as
		// looptype and a Vector3 position.
		tween.time = tween.Number("time", 1);
		tween.delay = tween.Number("delay", 0);
		tween.origin = tween.Get();
		Vector3 other = tween.kind.StartsWith("shake") ? Vector3.zero : tween.origin;
		other = new Vector3(tween.Number("x", other.x), tween.Number("y", other.y), tween.Number("z", other.z));
		if (kind == "rotate")
			other = tween.origin + new Vector3(Mathf.DeltaAngle(tween.origin.x, other.x), Mathf.DeltaAngle(tween.origin.y, other.y), Mathf.DeltaAngle(tween.origin.z, other.z));
		tween.from = reverse ? other : tween.origin;
		tween.to = reverse ? tween.origin : other;
		if (kind == "value")
		{
			tween.from = new Vector3(tween.Number("from", 0), 0, 0);
			tween.to = new Vector3(tween.Number("to", 0), 0, 0);
		}
		else if (kind == "fade" || kind == "camerafade")
			tween.to = new Vector3(tween.Number(kind == "fade" ? "alpha" : "amount", 0), 0, 0);
		tween.path = tween.args["path"] as Vector3[];
		if (reverse)
			tween.Set(tween.from);
	}

	float Number(string name, float otherwise)
	{
		return args.ContainsKey(name) ? System.Convert.ToSingle(args[name]) : otherwise;
	}

	Vector3 Get()
	{
		switch (kind)
		{
			case "move": case "shakeposition": return transform.position;
			case "rotate": case "shakerotation": return transform.eulerAngles;
			case "scale": return transform.localScale;
			case "fade": return new Vector3(renderer.material.color.a, 0, 0);
			case "camerafade": return new Vector3(cameraFade.color.a, 0, 0);
			default: return Vector3.zero;
		}
	}

	void Set(Vector3 value)
	{
		switch (kind)
		{
			case "move": case "shakeposition": transform.position = value; break;
			case "rotate": case "shakerotation": transform.eulerAngles = value; break;
			case "scale": transform.localScale = value; break;
			case "fade": Color c = renderer.material.color; c.a = value.x; renderer.material.color = c; break;
			case "camerafade": Color f = cameraFade.color; f.a = value.x; cameraFade.color = f; break;
		}
	}

	static float Ease(string type, float t)
	{
		switch (type)
		{
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2 - t);
			case "easeinoutquad": return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case "easeinquint": return t * t * t * t * t;
			default: return t;
		}
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		// A tween with no easetype runs linearly here, while real iTween defaults to easeOutExpo;
		// names other than the four in Ease also fall back to linear.
		float e = Ease(((string)args["easetype"] ?? "linear").ToLowerInvariant(), t);
		if (kind.StartsWith("shake"))
			Set(t < 1 ? origin + Vector3.Scale(to, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - t) : origin);
		else if (path != null)
		{
			// Moves in straight lines between nodes, where real iTween follows a Catmull-Rom curve
			// through them.
			float along = e * (path.Length - 1);
			int node = System.Math.Max(0, System.Math.Min(path.Length - 2, (int)along));
			Set(path.Length == 1 ? path[0] : Vector3.Lerp(path[node], path[node + 1], along - node));
		}
		else if (kind == "value")
		{
			float value = Mathf.Lerp(from.x, to.x, e);
			object sent = args["from"] is int && args["to"] is int ? (object)(int)System.Math.Round(value) : value;
			Send("onupdate", sent);
		}
		else
			Set(Vector3.Lerp(from, to, e));
		if (t < 1)
			return;
		done = true;
		Destroy(this);
		Send("oncomplete", args["oncompleteparams"]);
	}

	void Send(string callback, object value)
	{
		if (!args.ContainsKey(callback))
			return;
		GameObject target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage((string)args[callback], value, SendMessageOptions.DontRequireReceiver);
	}
}
