/*
 * Stand-in for the Unity engine's built-in components and assets (Camera, Renderer, Material,
 * textures, meshes, TextMesh, audio, BoxCollider) and its script attributes and yield types.
 * Nothing is drawn and no sound is played: a renderer only has bounds from its transform (a unit
 * square), and an AudioSource prints the clip it plays unless muted.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera looking down z, with no rotation.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Pixels, with the origin at the bottom left of the screen.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3((position.x - eye.x) / halfWidth * Screen.width / 2 + Screen.width / 2,
				(position.y - eye.y) / halfHeight * Screen.height / 2 + Screen.height / 2, position.z - eye.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material ownMaterial;

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}

		public Bounds bounds { get { return Host.BoxBounds(transform); } }

		internal override void CopyFrom(Component original)
		{
			enabled = ((Renderer)original).enabled;
			ownMaterial = new Material();
			ownMaterial.properties = new Dictionary<string, object>(((Renderer)original).material.properties);
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		internal Dictionary<string, object> properties = new Dictionary<string, object>();

		public Texture mainTexture
		{
			get { object value; return properties.TryGetValue("_MainTex", out value) ? (Texture)value : null; }
			set { properties["_MainTex"] = value; }
		}

		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
	}

	public class Texture : Object { }

	/// <summary>
	/// A blank, named placeholder for the game's art.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	/// <summary>
	/// A silent, named placeholder for the game's sound.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;

		public void Play()
		{
			if (!mute)
			{
				Debug.Log("[sound] " + (clip == null ? "nothing" : clip.name));
			}
		}
	}

	public class Collider : Component { }

	/// <summary>
	/// A box of the object's size (a unit square, scaled and turned by its transform).
	/// </summary>
	public class BoxCollider : Collider
	{
		public bool isTrigger;

		public Bounds bounds { get { return Host.BoxBounds(transform); } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class YieldInstruction { }

	/// <summary>
	/// Waits for that many seconds of game time.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object waitingFor;
		internal int yieldFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
