// Stand-in for the Unity engine, which can't be had here: the objects, components and assets that the
// game's scripts use, written from their calls. It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.alive;

		public static Object Instantiate(Object original)
		{
			Transform transform = ((GameObject)original).transform;
			return Instantiate(original, transform.position, transform.rotation);
		}

		/// <summary>
		/// Copies the object with its components, arrays included; references to the original, its
		/// Transform or its components are pointed at the clone's.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = (GameObject)source.MemberwiseClone();
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { { source, clone } };
			clone.name += "(Clone)";
			clone.components = source.components.ConvertAll(c => (Component)(copies[c] = c.MemberwiseClone()));
			foreach (Component c in clone.components)
				for (Type type = c.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(c, Repoint(field.GetValue(c), copies));
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.scene.Add(clone);
			Host.Awake();
			return clone;
		}

		static object Repoint(object value, Dictionary<object, object> copies)
		{
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Repoint(array.GetValue(i), copies), i);
				return array;
			}
			return value != null && copies.TryGetValue(value, out object copy) ? copy : value;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Host.destroying.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>
		/// A prefab stays out of the scene: it gets no messages and is only copied.
		/// </summary>
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			AddComponent<Transform>();
			if (!prefab)
				Host.scene.Add(this);
		}

		public Transform transform => (Transform)GetComponent(typeof(Transform));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public static GameObject FindGameObjectWithTag(string tag) => Host.scene.Find(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal override bool alive => gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public bool CompareTag(string tag) => gameObject.tag == tag;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine at once up to its first yield; the frame resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Coroutine { owner = this, routine = routine });
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localEulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public class Collider : Component
	{
		/// <summary>
		/// Every collider is a trigger sphere of this radius round its object's position.
		/// </summary>
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) => transform.position = transform.position + motion;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => (Camera)GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent(typeof(Camera));

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((pos.x - Screen.width / 2f) * unitsPerPixel, (pos.y - Screen.height / 2f) * unitsPerPixel, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material { name = "Default" };
		public bool enabled = true;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);

		public void SetColor(string name, Color color) => this.color = color;
	}

	public class AudioSource : Component
	{
		public float volume = 1;

		/// <summary>
		/// Stands in for the sound device with a line.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name + " at volume " + volume);
	}

	public class AudioClip : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum KeyCode
	{
		Space, Mouse0, M
	}
}
