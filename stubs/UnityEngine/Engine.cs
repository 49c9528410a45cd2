// Stands in for the Unity engine: the player loop. The host registers its scenes in build order, starts
// the first one and steps frames; the engine sends the scripts Unity's messages, runs their coroutines,
// destroys objects and loads scenes at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the player loop that the host drives. Each Step advances time by frameTime times
	/// timeScale, sends Start to scripts not yet started, then sends Update and resumes due
	/// coroutines. It then advances animations, sends LateUpdate, moves rigidbodies and calls
	/// Physics.Triggers. Last, it removes destroyed objects whose time has come and loads queued
	/// scenes. Scripts get their messages by reflection through Message, which caches its method
	/// lookups per type and name. Objects built while a scene loads are held in building and get
	/// Awake only once the whole scene exists.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object target, double time)> destroys = new List<(Object, double)>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static List<(int index, bool additive)> loads = new List<(int, bool)>();
		static List<GameObject> building;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static double time;
		internal static float deltaTime;
		internal static float timeScale = 1;
		static long frame;

		/// <summary>Seconds of game time in one frame, before the time scale.</summary>
		public static float frameTime = 1 / 60f;

		/// <summary>The live objects of the loaded scenes, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>A fresh engine: no scenes, objects, saved settings or page calls; time at 0.</summary>
		public static void Reset(int seed = 0)
		{
			objects = new List<GameObject>();
			destroys.Clear();
			scenes.Clear();
			loads.Clear();
			coroutines = new List<Coroutine>();
			building = null;
			time = 0;
			deltaTime = 0;
			timeScale = 1;
			frame = 0;
			frameTime = 1 / 60f;
			Random.source = new System.Random(seed);
			Input.ResetInputAxes();
			Input.mouse = new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2, 0);
			AudioListener.volume = 1;
			AudioListener.pause = false;
			QualitySettings.currentLevel = QualityLevel.Good;
			PlayerPrefs.values = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Page.calls.Clear();
			Page.handler = null;
			Physics.touching.Clear();
		}

		/// <summary>Registers a scene in build order: its index is the order.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Loads scene 0.</summary>
		public static void Start() => Load(0, false);

		/// <summary>Keeps an object and its children out of the scene: it gets no messages and Instantiate copies it.</summary>
		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			objects.Remove(root);
			building?.Remove(root);
			foreach (Transform child in root.transform)
				Prefab(child.gameObject);
			return root;
		}

		/// <summary>Clicks an object as the mouse would.</summary>
		public static void Click(GameObject target)
		{
			foreach (string message in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" })
				Send(target, message, false, null, SendMessageOptions.DontRequireReceiver);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++)
				Step();
		}

		public static void Step()
		{
			frame++;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (!script.started && Ready(script))
				{
					script.started = true;
					Message(script, "Start", false, null);
				}
			Each("Update");
			foreach (Coroutine routine in coroutines.ToArray())
				if (routine.owner.destroyed || !routine.owner.gameObject.isActive)
					routine.routine = null;
				else if (routine.routine != null && frame >= routine.resumeFrame && time + 1e-9 >= routine.resumeTime)
					Resume(routine);
			coroutines.RemoveAll(routine => routine.routine == null);
			foreach (Animation animation in Live<Animation>())
				animation.Advance(deltaTime);
			Each("LateUpdate");
			// Rigidbodies move once per frame here, after LateUpdate and by the frame's delta
			// time, whereas Unity steps physics on its own fixed timestep before Update.
			foreach (Rigidbody body in Live<Rigidbody>())
				body.Advance(deltaTime);
			Physics.Triggers();
			foreach (var due in destroys.FindAll(d => d.time <= time + 1e-9))
			{
				destroys.Remove(due);
				Remove(due.target);
			}
			while (loads.Count > 0)
			{
				var (index, additive) = loads[0];
				loads.RemoveAt(0);
				Load(index, additive);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.started && Ready(script))
					Message(script, message, false, null);
		}

		static bool Ready(MonoBehaviour script) => !script.destroyed && script.awoken && script.enabled && script.gameObject.isActive;

		internal static List<T> Live<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject o in objects)
				if (o.isActive)
					foreach (Component component in o.components)
						if (component is T match)
							found.Add(match);
			return found;
		}

		internal static void Register(GameObject created)
		{
			objects.Add(created);
			building?.Add(created);
		}

		/// <summary>Sends Awake to an active object's scripts that have not had it; a scene's objects wait until it is built.</summary>
		internal static void Awaken(GameObject target)
		{
			if (building != null || target.prefab || target.destroyed || !target.isActive)
				return;
			foreach (Component component in target.components.ToArray())
				if (component is MonoBehaviour script && !script.awoken)
				{
					script.awoken = true;
					Message(script, "Awake", false, null);
				}
		}

		internal static void SetActive(GameObject target, bool value)
		{
			target.isActive = value;
			if (value)
				Awaken(target);
			else
				foreach (Coroutine routine in coroutines)
					if (routine.owner.gameObject == target)
						routine.routine = null;
		}

		static void Load(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject o in objects.ToArray())
					if (!o.transform.root.gameObject.kept)
						Remove(o);
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].name;
			}
			List<GameObject> made = building = new List<GameObject>();
			scenes[index].build();
			building = null;
			foreach (GameObject o in made)
				Awaken(o);
			if (!additive)
				foreach (MonoBehaviour script in Live<MonoBehaviour>())
					if (script.awoken)
						Message(script, "OnLevelWasLoaded", true, index);
		}

		/// <summary>
		/// Removal sends no OnDisable or OnDestroy to the removed scripts, unlike Unity, which
		/// calls both when an object is destroyed.
		/// </summary>
		static void Remove(Object target)
		{
			if (target.destroyed)
				return;
			target.destroyed = true;
			if (target is GameObject o)
			{
				foreach (Transform child in o.transform)
					Remove(child.gameObject);
				o.transform.parentTransform?.children.Remove(o.transform);
				foreach (Component component in o.components)
					component.destroyed = true;
				objects.Remove(o);
			}
			else if (target is Component component)
				component.gameObject.components.Remove(component);
		}

		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation.normalized;
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			foreach (var pair in map)
				if (pair.Value is GameObject made)
					Awaken(made);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, isActive = original.isActive };
			Transform from = original.transform, to = copy.transform;
			map[original] = copy;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component component in original.components)
				if (!(component is Transform))
					map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (Transform child in from)
				CopyTree(child.gameObject, map).transform.SetParent(to);
			return copy;
		}

		/// <summary>Public and [SerializeField] fields; references inside the copied hierarchy point at their copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
						field.SetValue(to, Remap(field.GetValue(from), map));
		}

		/// <summary>
		/// Only Unity objects and arrays are remapped. Any other reference, such as a List, stays
		/// shared between original and copy in this stub, whereas Unity's Instantiate gives the
		/// copy its own serialized list.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : value;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < array.Length; i++)
						copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.destroyed)
				throw new MissingReferenceException("The object of type '" + owner.GetType().Name + "' has been destroyed but you are still trying to access it.");
			if (!owner.gameObject.isActive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine started = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(started);
			Resume(started);
			return started;
		}

		static void Resume(Coroutine routine)
		{
			bool more;
			try
			{
				more = routine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				routine.routine = null;
				return;
			}
			routine.resumeFrame = frame + 1;
			routine.resumeTime = routine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		internal static void Send(GameObject target, string name, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			if (target.isActive && !target.destroyed)
				foreach (Component component in target.components.ToArray())
					if (component is MonoBehaviour script && Message(script, name, hasValue, value))
						received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>
		/// Calls the script's method of that name that takes no parameter, or one whose type accepts the value
		/// as it is; a method that returns IEnumerator runs as a coroutine. False when it has no such method.
		/// </summary>
		static bool Message(MonoBehaviour script, string name, bool hasValue, object value)
		{
			MethodInfo[] found = Methods(script.GetType(), name);
			MethodInfo call = Array.Find(found, m => m.GetParameters().Length == 1 && hasValue
				&& (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? Array.Find(found, m => m.GetParameters().Length == 0);
			if (call == null)
			{
				if (found.Length > 0)
					Debug.LogError("Failed to call " + script.GetType().Name + "." + name + " with " + (hasValue ? value ?? "null" : "no value"));
				return found.Length > 0;
			}
			try
			{
				object result = call.Invoke(script, call.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
					StartCoroutine(script, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(other => other.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}
	}
}
