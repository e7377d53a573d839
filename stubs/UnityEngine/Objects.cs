// Stand-in for the game engine (a host that is not rebuilt): the scene's objects and their parts,
// with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the object and its components with their public fields (arrays and materials
		/// copied, not shared), places it and makes it live.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component part in source.components)
			{
				Component made = copy.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = field.GetValue(part);
					if (value is Array array) value = array.Clone();
					if (value is Material material) value = new Material { mainTexture = material.mainTexture };
					field.SetValue(made, value);
				}
			}
			return copy;
		}

		/// <summary>Takes an object out of the scene.</summary>
		public static void Destroy(Object target)
		{
			GameObject gone = (GameObject)target;
			gone.live = false;
			Host.objects.Remove(gone);
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		internal bool live = true;

		/// <summary>A new object is live in the scene; the host takes prefabs out of it.</summary>
		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component part in components)
				if (part is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component part = (Component)Activator.CreateInstance(type);
			part.owner = this;
			components.Add(part);
			return part;
		}

		/// <summary>Finds a live object by name; prefabs and destroyed objects are never found.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject item in Host.objects)
				if (item.name == name) return item;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject item in Host.objects)
				if (item.tag == tag) return item;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public Collider collider { get { return owner.collider; } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal Action[] calls;
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Collider : Component
	{
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public TextureWrapMode wrapMode;
	}

	public enum TextureWrapMode { Repeat, Clamp }

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>A sound: a looping one plays until stopped, any other for a second.</summary>
	public class AudioSource : Component
	{
		public bool mute;
		public bool loop;
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play()
		{
			end = loop ? float.MaxValue : Time.time + 1;
		}

		public void Stop()
		{
			end = -1;
		}
	}

	/// <summary>
	/// An orthographic camera looking along +z at a 600 x 1024 pixel screen, 64 pixels to a world
	/// unit, screen y up from the bottom.
	/// </summary>
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 at = transform.position;
			return new Ray(new Vector3(at.x + (point.x - 300) / 64, at.y + (point.y - 512) / 64, at.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3((point.x - at.x) * 64 + 300, (point.y - at.y) * 64 + 512, point.z - at.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest live object in front of the ray whose collider box (position and
		/// scale) holds the ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject item in Host.objects)
			{
				Collider box = item.collider;
				Vector3 at = item.transform.position, size = item.transform.localScale;
				float distance = at.z - ray.origin.z;
				if (box != null && Math.Abs(ray.origin.x - at.x) <= size.x / 2 && Math.Abs(ray.origin.y - at.y) <= size.y / 2 && distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
