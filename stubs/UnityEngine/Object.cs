// Stands in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity's object graph. Every Object gets an id and a destroyed flag that makes it
	/// compare equal to null. A GameObject owns its components, with its Transform attached first
	/// by the constructor, and passes creation, activation and messages to Engine.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied: a component throws InvalidCastException here,
			// whereas Unity copies the component's whole object and returns the copy's component.
			return Engine.Copy((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);

		/// <summary>Takes effect at the end of the frame once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroys.Add((obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject owner = target as GameObject ?? ((Component)target).gameObject;
			owner.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true;
		internal bool kept;
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.Register(this);
		}

		public Transform transform => (Transform)components[0];

		/// <summary>The object's own flag: a parent's flag does not switch its children.</summary>
		public bool active
		{
			get => isActive;
			set => Engine.SetActive(this, value);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Collider collider => GetComponent<Collider>();
		public Light light => GetComponent<Light>();
		public Camera camera => GetComponent<Camera>();

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = Attach((Component)Activator.CreateInstance(type));
			Engine.Awaken(this);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, false, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(this, methodName, true, value, options);

		/// <summary>The first active object of that name, in creation order.</summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.isActive && o.name == name);

		/// <summary>
		/// An undefined tag gives an empty array here, while Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.isActive && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Collider collider => gameObject.collider;
		public Light light => gameObject.light;
		public Camera camera => gameObject.camera;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	/// <summary>Thrown when a script uses an object that has been destroyed.</summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal long resumeFrame;
		internal double resumeTime;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
