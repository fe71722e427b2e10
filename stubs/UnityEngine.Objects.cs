/*
 * Stand-in for the Unity engine (not Unity itself): scene objects, components and their lifecycle,
 * as far as the game's scripts use them. Engine.cs runs the frame loop that the host drives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.persistent = true;
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

		public static Object FindObjectOfType(Type type) => Engine.Components(true).FirstOrDefault(type.IsInstanceOfType);
		internal Object CloneRaw() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		/// <summary>Typing RectTransform among the components makes the object's transform a RectTransform.</summary>
		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.roots.Add(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// SetActive here only stores the flag and calls no script code, whereas Unity runs
		/// OnEnable or OnDisable on the object's scripts during the call.
		/// </summary>
		public void SetActive(bool value) => active = value;

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			if (!Engine.loading && Engine.InScene(this) && activeInHierarchy && component is MonoBehaviour behaviour)
				Engine.Awake(behaviour);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Engine.Objects(true).FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects(true).FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named coroutine method of this script, private ones too, up to its first yield.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo method = Engine.Method(GetType(), methodName);
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, args));
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentTransform;
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		/// <summary>
		/// Positions here combine only the parents' positions and scales, because this stub has no
		/// rotation, unlike Unity, where a parent's rotation also turns its children's positions.
		/// </summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set => localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale);
		}

		public Vector3 InverseTransformPoint(Vector3 point) => Vector3.Divide(point - position, lossyScale);

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Engine.roots.Add(gameObject);
			if (worldPositionStays)
			{
				position = worldPosition;
				localScale = newParent == null ? worldScale : Vector3.Divide(worldScale, newParent.lossyScale);
			}
		}

		/// <summary>Finds a child by name, or by a path of names such as "Mask/Avatar"; inactive ones too.</summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
		public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) => this.text = text;
		public override string ToString() => text;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main => Engine.Components(true).OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unitsPerPixel = orthographicSize * 2f / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * unitsPerPixel,
				centre.y + (point.y - Screen.height / 2f) * unitsPerPixel, centre.z + point.z);
		}
	}

	public class Renderer : Component
	{
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds => new Bounds(transform.position, sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale));
	}

	public sealed class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the size of a PNG image; other data leaves the texture as it is and answers false.</summary>
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		internal Vector3 size => new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);

		/// <summary>
		/// The pivot is ignored, so a sprite's bounds stay centred on its transform, whereas in
		/// Unity the pivot moves the sprite relative to its transform.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = "" };
	}

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
	}

	public sealed class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
