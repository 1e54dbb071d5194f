// Stand-in for the Unity engine: objects, components and scripts. Objects live in the scene of the
// current Host; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		/// <summary>
		/// No == operator is defined, so, unlike Unity, comparing a destroyed object with null
		/// gives false; only the bool conversion sees destruction.
		/// </summary>
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

		/// <summary>A copy of the whole GameObject; for a component original, the copy's matching component.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component ? component.gameObject : (GameObject)original;
			// The copy starts active even when the source is inactive, unlike Unity, whose clone
			// keeps the source's active state. Components are memberwise copies, so their
			// references to the source's objects are not redirected to the copy as Unity does.
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component part in source.components.Skip(1))
				copy.Attach(part.Copy());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return component ? copy.components[source.components.IndexOf(component)] : copy;
		}

		/// <summary>Takes effect at the end of the frame in which the scaled delay has passed.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj)
				Host.current.destroys.Add(new KeyValuePair<Object, double>(obj, Time.elapsed + t));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Host.current.Active().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		internal virtual void Remove()
		{
			destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.current.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;

		public void SetActive(bool value)
		{
			// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity, and the same
			// holds for a Behaviour's enabled field.
			active = value;
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Host.current.Active().FirstOrDefault(o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.current.Active().Where(o => o.tag == tag).ToArray();

		internal override void Remove()
		{
			base.Remove();
			foreach (Component component in components)
				component.destroyed = true;
			Host.current.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		/// <summary>The copy that Instantiate puts on the new object.</summary>
		internal virtual Component Copy() => (Component)MemberwiseClone();

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		internal override Component Copy()
		{
			Behaviour copy = (Behaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method once the scaled delay has passed.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.current.invokes.Add(new Host.Call { target = this, method = methodName, due = Time.elapsed + time, order = Host.current.invokeCount++ });
		}

		public bool IsInvoking(string methodName) => Host.current.invokes.Any(c => c.target == this && c.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Transform : Component
	{
		Quaternion rotationValue = Quaternion.identity;

		public Vector3 position;

		/// <summary>Objects have no parents here, so the local position is the position.</summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }

		public Quaternion rotation { get { return rotationValue; } set { rotationValue = value.normalized; } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }
}
