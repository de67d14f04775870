// Stand-in for Unity's engine, not Unity itself: objects, components and the transform
// hierarchy, with only the members the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Takes effect at once, where Unity destroys at the end of the frame. A destroyed
		/// GameObject's children are left in place here, while Unity destroys them too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				Engine.objects.Remove(gameObject);
				gameObject.destroyed = true;
				foreach (var c in gameObject.components)
					c.destroyed = true;
			}
		}

		/// <summary>Copies a GameObject and its components (not its children) to a new place.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			foreach (var c in source.components)
			{
				if (c is Transform)
					continue;
				// A shallow copy, so reference fields of the clone still point at the original's
				// objects; Unity's Instantiate remaps references that point inside the copied
				// object to the copy.
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		/// <summary>Active when it and every parent are active.</summary>
		public bool active { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		// Unity 4's shortcuts to the object's other components.
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method once, after the delay in scaled game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.invokes.Exists(i => i.target == this && i.method == methodName);
		}
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var p = position;
				var r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				var local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				var s = parent.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}
}
