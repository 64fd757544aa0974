/*
 * Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
 * MonoBehaviour, Transform). Objects live in the Host's scene list; a destroyed object compares
 * equal to null and converts to false, as in the engine. Transforms are 2D: rotation is about z.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = a, aliveB = b;
			return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares only references, so a destroyed object does not equal null here, unlike Unity,
		/// whose Equals goes by the same null rule as ==.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here: a component throws an InvalidCastException,
			// while Unity clones its GameObject and returns the matching component.
			return (T)(Object)Host.Instantiate((GameObject)(Object)original);
		}

		/// <summary>
		/// Destroys the object, with its children, at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Walks up to the root and keeps that, while Unity keeps only root objects and leaves
			// a child object's root alone.
			while (go.transform.parent != null)
			{
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, template;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.Created(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			Host.SetActive(this, value);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Host.AddComponent(this, typeof(T));
		}

		/// <summary>
		/// The first active object of that name in the scene.
		/// </summary>
		public static GameObject Find(string name)
		{
			// A name with slashes is matched as a whole name here, unlike Unity, which reads it as
			// a path through the hierarchy.
			return Host.FindObject(go => go.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Host.FindObject(go => go.tag == tag);
		}

		public void SendMessage(string methodName)
		{
			Host.SendToAll(this, methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			Host.SendToAll(this, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>
		/// Copies the engine's own serialized state when the object is instantiated.
		/// </summary>
		internal virtual void CopyFrom(Component original) { }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awake && gameObject.activeInHierarchy)
				{
					Host.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal override void CopyFrom(Component original)
		{
			isEnabled = ((Behaviour)original).isEnabled;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Host.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvoke(this, methodName);
		}
	}

	/// <summary>
	/// Position, rotation about z and scale, each relative to the parent.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the local values (the stand-in's plain form of SetParent).
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			get { return TransformPoint(Vector3.zero); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		/// <summary>
		/// The object's x axis in the world.
		/// </summary>
		public Vector3 right { get { return Rotate(new Vector3(1, 0, 0), WorldAngle()); } }

		/// <summary>
		/// Moves the object along its own axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + Rotate(translation, WorldAngle());
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// A point of the object's own space in the world.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 scale = localScale;
			Vector3 local = Rotate(new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z), localEulerAngles.z) + localPosition;
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		private Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Rotate((parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPosition, -localEulerAngles.z);
			Vector3 scale = localScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		private float WorldAngle()
		{
			return localEulerAngles.z + (parentTransform == null ? 0 : parentTransform.WorldAngle());
		}

		private static Vector3 Rotate(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		internal override void CopyFrom(Component original)
		{
			Transform source = (Transform)original;
			localPosition = source.localPosition;
			localEulerAngles = source.localEulerAngles;
			localScale = source.localScale;
		}
	}
}
