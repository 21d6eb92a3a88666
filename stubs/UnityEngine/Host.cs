// Stand-in for Unity's engine (UnityEngine), not Unity itself: the part of the player that runs the scripts.
// The host (the example) registers a builder for each scene, then runs frames of a fixed time step; scripts get
// Awake, Start, FixedUpdate, Update, LateUpdate, OnDestroy and OnApplicationQuit as in Unity, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 1f / 32;
		public static readonly List<Exception> errors = new List<Exception>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Component> live = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static List<Behaviour> waking;
		internal static string nextScene;
		static int frame;

		public static string scene { get; private set; }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// a fresh start: no objects, time at zero, the preferences read again from their file
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			coroutines.Clear();
			destroying.Clear();
			errors.Clear();
			nextScene = null;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.touches = new Touch[0];
			Input.keyDown = KeyCode.None;
			Input.acceleration = Vector3.zero;
			// The seed is reset to 0 on every Reset here, whereas Unity picks a varying seed at
			// launch.
			Random.seed = 0;
			PlayerPrefs.Load();
		}

		// every object that is not kept is destroyed, then the scene is built and woken
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.Where(o => !Root(o).kept).ToArray())
				Remove(go);
			scene = name;
			if (scenes.ContainsKey(name))
				Build(scenes[name]);
			else
				Debug.LogError("Level '" + name + "' couldn't be loaded");
		}

		// objects made by the builder get Awake once all of them are made and wired
		internal static void Build(Action build)
		{
			List<Behaviour> outer = waking;
			waking = new List<Behaviour>();
			build();
			List<Behaviour> woken = waking;
			waking = outer;
			foreach (Behaviour behaviour in woken.Where(b => b.gameObject.inScene && !b.destroyed))
			{
				if (outer != null)
					outer.Add(behaviour);
				else
					Call(behaviour, "Awake", null);
			}
		}

		// a prefab is out of the scene: no Awake, no Update, and scene loads leave it alone
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			live.RemoveAll(c => c.gameObject == go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = step;
			Time.time += step;
			foreach (Behaviour behaviour in Active().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or several
			// times per frame, depending on the fixed timestep.
			Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.frame == frame || c.waitFor != null && !c.waitFor.done || Time.time < c.until)
					continue;
				if (c.owner)
					Step(c);
				if (c.done || !c.owner)
					coroutines.Remove(c);
			}
			Each("LateUpdate");
			while (destroying.Count > 0)
			{
				Object[] list = destroying.ToArray();
				destroying.Clear();
				foreach (Object o in list.Where(o => o))
				{
					if (o is GameObject)
						Remove((GameObject)o);
					else
						Remove((Component)o);
				}
			}
			if (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				LoadScene(name);
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += step)
				Frame();
		}

		// as the phone quits: OnApplicationQuit, then the preferences are saved
		public static void Quit()
		{
			foreach (Behaviour behaviour in Active())
				Call(behaviour, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static IEnumerable<T> Live<T>() where T : Component
		{
			return live.OfType<T>().Where(c => !c.destroyed && c.gameObject.inScene);
		}

		internal static void Added(Component component)
		{
			live.Add(component);
			if (!(component is Behaviour))
				return;
			if (waking != null)
				waking.Add((Behaviour)component);
			else
				Call(component, "Awake", null);
		}

		static Behaviour[] Active()
		{
			return live.OfType<Behaviour>().Where(b => b.enabled && !b.destroyed).ToArray();
		}

		static void Each(string message)
		{
			foreach (Behaviour behaviour in Active().Where(b => b.started))
			{
				if (behaviour.enabled && !behaviour.destroyed)
					Call(behaviour, message, null);
			}
		}

		static GameObject Root(GameObject go)
		{
			return go.transform.parent ? Root(go.transform.parent.gameObject) : go;
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			foreach (Component component in go.components.ToArray())
				Remove(component);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Remove(Component component)
		{
			if (component.destroyed)
				return;
			if (component is Behaviour && live.Contains(component))
				Call(component, "OnDestroy", null);
			component.destroyed = true;
			live.Remove(component);
			if (!(component is Transform))
				component.gameObject.components.Remove(component);
		}

		// methods are found by name whatever their access; one taking a parameter gets the value
		internal static void Call(Component target, string name, object value)
		{
			string key = target.GetType().FullName + "." + name;
			if (!methods.ContainsKey(key))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
					found.AddRange(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found.ToArray();
			}
			MethodInfo[] candidates = methods[key];
			MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == (value != null ? 1 : 0)) ?? candidates.FirstOrDefault();
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator)
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (Exception e)
			{
				Fail(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static void Fail(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			Step(c);
			if (!c.done)
				coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				c.done = true;
				Fail(e);
			}
			if (c.done)
				return;
			object current = c.routine.Current;
			c.frame = frame;
			c.waitFor = current as Coroutine;
			c.until = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
		}

		// copies a GameObject with its children and components; references into the copy point at the copies
		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			bool top = map == null;
			if (top)
				map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = new GameObject(original.name + (top ? "(Clone)" : string.Empty));
			copy.tag = original.tag;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Skip(1))
				map[component] = copy.AddComponent((Component)Activator.CreateInstance(component.GetType()));
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.Attach(copy.transform);
			if (top)
			{
				foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				{
					// Only public, writable, non-NonSerialized fields are copied. Unity's
					// Instantiate also copies private fields marked SerializeField, which here
					// keep the defaults of the new instance.
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsNotSerialized && !f.IsInitOnly))
						field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
				}
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			if (!(value is Array))
				return value;
			Array copy = (Array)((Array)value).Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
