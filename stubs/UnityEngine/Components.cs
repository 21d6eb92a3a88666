// Stand-in for Unity's engine (UnityEngine), not Unity itself: the components and assets the game's scripts use,
// as plain data holders (no drawing, no sound), with the camera maths, raycasts and animation clocks the game relies on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		internal Material Copy()
		{
			// The copy keeps the original name in this stub, whereas Unity appends " (Instance)"
			// to a renderer's own material.
			return (Material)MemberwiseClone();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Vector3 size;	// the extent the host gives what it shows
		bool ownMaterial;

		// as in Unity, reading the material gives this renderer its own copy of the shared one
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial)
					sharedMaterial = sharedMaterial.Copy();
				ownMaterial = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}

		public Bounds bounds
		{
			get { return new Bounds(transform.position, size); }
		}
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.black;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public AudioClip lastPlayed;
		bool playing;

		public bool isPlaying { get { return playing; } }

		// a clip that does not loop ends at once: there is no sound to wait for
		public void Play()
		{
			playing = loop;
			lastPlayed = clip;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastPlayed = clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		public float length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		public AnimationClip[] clips = new AnimationClip[0];
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
				{
					// An unknown clip name throws here because First finds no match, whereas
					// Unity's indexer returns null.
					AnimationClip clip = clips.First(c => c.name == name);
					states[name] = new AnimationState { name = name, length = clip.length };
				}
				return states[name];
			}
		}

		// plays the first clip
		public void Play()
		{
			this[clips[0].name].playing = true;
		}

		public IEnumerable<AnimationState> shown
		{
			get { return states.Values.Where(s => s.playing || s.time > 0); }
		}

		void Update()
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing))
			{
				state.time += state.speed * Time.deltaTime;
				if (state.time >= state.length || state.time <= 0)
				{
					state.time = Mathf.Clamp(state.time, 0, state.length);
					state.playing = false;
				}
			}
		}
	}

	// a box centred on its object, of the size the host gives it
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		public static Camera[] allCameras
		{
			get { return Host.Live<Camera>().Where(c => c.enabled).ToArray(); }
		}

		float HalfHeight(float distance)
		{
			return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * distance;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z), aspect = (float)Screen.width / Screen.height;
			return new Vector3((p.x / (h * aspect) + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), aspect = (float)Screen.width / Screen.height;
			Vector3 p = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * p;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}
	}

	public static class Physics
	{
		// the nearest collider along the ray, within the distance
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = distance;
			foreach (Collider collider in Host.Live<Collider>())
			{
				// Boxes stay aligned with the world axes here, ignoring the object's rotation and
				// scale, and a ray starting inside a box hits it at distance 0. In Unity, box
				// colliders turn and scale with their object, and raycasts skip colliders the ray
				// starts inside.
				float t = Enter(ray, collider.transform.position - collider.size / 2, collider.transform.position + collider.size / 2);
				if (t >= 0 && t <= nearest)
				{
					nearest = t;
					hit = new RaycastHit { collider = collider, rigidbody = collider.rigidbody, transform = collider.transform };
				}
			}
			return hit.collider;
		}

		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float enter = 0, exit = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit ? enter : -1;
		}
	}
}
