// Stand-in for the Unity engine's object model: objects, game objects, components, transforms,
// scripts and their messages. Plain C#; the frame that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		internal bool kept;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o) => Engine.destroying.Add(o);

		public static void DontDestroyOnLoad(Object o) => o.kept = true;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, whose Instantiate copies the whole object with its components and
			// children, this stub makes a bare GameObject with only a Transform, copying just the
			// name plus "(Clone)", the tag, position and rotation, and requires the original to be
			// a Component.
			GameObject source = ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.transform;
		}

		internal virtual void Destroyed() => this.destroyed = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public bool active = true;

		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (this.GetComponent(required.type) == null)
					this.AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

		public Component GetComponent(Type type) => this.components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)this.GetComponent(typeof(T));

		public void SetActiveRecursively(bool state)
		{
			this.active = state;
			foreach (Transform child in this.transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);

		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		/// <summary>Calls every method of that name on the object's scripts, with the value where it takes one parameter.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!this || !this.active)
				return;
			// Unity's SendMessage also reaches non-public methods and by default logs an error
			// when no script has the method; this stub only finds public methods and does nothing
			// when none match.
			foreach (MonoBehaviour script in this.components.OfType<MonoBehaviour>().ToList())
				foreach (MethodInfo method in script.GetType().GetMethods().Where(m => m.Name == methodName).ToList())
					method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null);
		}

		public void BroadcastMessage(string methodName)
		{
			this.SendMessage(methodName);
			foreach (Transform child in this.transform.children.ToList())
				child.gameObject.BroadcastMessage(methodName);
		}

		internal override void Destroyed()
		{
			base.Destroyed();
			this.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in this.transform.children.ToList())
				child.gameObject.Destroyed();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public new string name => this.gameObject.name;

		public Transform transform => this.gameObject.transform;

		public Animation animation => this.GetComponent<Animation>();

		public AudioSource audio => this.GetComponent<AudioSource>();

		public Component GetComponent(Type type) => this.gameObject.GetComponent(type);

		public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();

		public Component GetComponentInChildren(Type type) =>
			this.GetComponent(type) ?? this.transform.children.Select(c => c.GetComponentInChildren(type)).FirstOrDefault(c => c != null);

		public void SendMessage(string methodName, object value = null) => this.gameObject.SendMessage(methodName, value);

		public void BroadcastMessage(string methodName) => this.gameObject.BroadcastMessage(methodName);
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		private Vector3 localPosition;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Unlike Unity, the parent's rotation does not affect a child here: world position is
			// just the parent's position plus the local offset.
			get => this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition;
			set => this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position;
		}

		/// <summary>Children follow their parent's position; setting a parent keeps the world position.</summary>
		public Transform parent
		{
			get => this.parentTransform;
			set
			{
				Vector3 world = this.position;
				this.parentTransform?.children.Remove(this);
				this.parentTransform = value;
				value?.children.Add(this);
				this.position = world;
			}
		}

		public Transform root => this.parentTransform == null ? this : this.parentTransform.root;

		public void Translate(Vector3 translation) => this.position += this.rotation * translation;
	}

	public class MonoBehaviour : Component
	{
		public bool useGUILayout = true;

		internal bool awoken;

		internal bool started;

		public void StartCoroutine_Auto(IEnumerator routine) => Engine.Resume(this, routine);

		public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { script = this, method = methodName, due = Time.time + time });

		internal void Call(string methodName) => this.GetType().GetMethod(methodName, Type.EmptyTypes)?.Invoke(this, null);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type requiredComponent) => this.type = requiredComponent;
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
