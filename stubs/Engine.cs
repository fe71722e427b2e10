/*
 * Stand-in for the Unity engine's player loop (not Unity itself). The host builds a scene through
 * SceneManager.sceneLoader and calls Engine.Frame once a frame; time is simulated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static (string name, AsyncOperation operation)? pendingScene;
		internal static bool loading;

		/// <summary>Set by Application.Quit: the host ends its loop.</summary>
		public static bool quit { get; internal set; }
		/// <summary>Exceptions that scripts threw; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>The scene's objects, depth first; prefabs that are not in the scene are left out.</summary>
		public static IEnumerable<GameObject> Objects(bool activeOnly)
		{
			var stack = new Stack<Transform>(roots.ToList().Select(r => r.transform).Reverse());
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (t.gameObject.destroyed || (activeOnly && !t.gameObject.activeSelf)) continue;
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		/// <summary>Keeps an object out of the scene, as a prefab asset: it does not run, and Instantiate puts copies of it in the scene.</summary>
		public static GameObject AsPrefab(GameObject template)
		{
			roots.Remove(template);
			return template;
		}

		internal static IEnumerable<Component> Components(bool activeOnly) => Objects(activeOnly).SelectMany(o => o.components.ToList());
		internal static bool InScene(GameObject o) => roots.Contains(o.transform.root.gameObject);

		/// <summary>Unloads the scene but its DontDestroyOnLoad objects, builds the named one, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject root in roots.Where(r => !r.persistent).ToList()) DestroyNow(root);
			loading = true;
			try { SceneManager.sceneLoader(name); }
			finally { loading = false; }
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) Awake(b);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => Components(true).OfType<MonoBehaviour>().ToList();

		internal static void Awake(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}

		/// <summary>One frame: Awake and Start where due, FixedUpdate, Update, invokes, coroutines, tweens, destroys, scene loads.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) Awake(b);
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (string step in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) Call(b, step);
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.owner) Call(due.owner, due.method);
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.owner) coroutines.Remove(c);
				else if (c.ready()) Step(c);
			DG.Tweening.DOTween.Update(Time.deltaTime * Time.timeScale);
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene is (string name, AsyncOperation operation))
			{
				pendingScene = null;
				LoadScene(name);
				operation.isDone = true;
			}
			Input.EndFrame();
		}

		/// <summary>Runs the frames of that many seconds, or fewer if a script quits.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime) && !quit; i++) Frame();
		}

		/// <summary>Ends a run: saves PlayerPrefs, as Unity does on quitting.</summary>
		public static void Shutdown() => PlayerPrefs.Save();

		/// <summary>Forgets every object, timer and setting held in memory, as a new start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToList()) DestroyNow(root);
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			exceptions.Clear();
			pendingScene = null;
			quit = false;
			Time.time = 0f;
			Time.frameCount = 0;
			Resources.assets.Clear();
			PlayerPrefs.Forget();
			Input.SetTouches();
			DG.Tweening.DOTween.Clear();
		}

		internal static void RequestScene(string name, AsyncOperation operation) => pendingScene = (name, operation);

		static void DestroyNow(Object o)
		{
			if (o is Transform) return;
			if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			var stack = new Stack<Transform>(new[] { go.transform });
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				t.gameObject.destroyed = true;
				foreach (Component component in t.gameObject.components) component.destroyed = true;
				foreach (Transform child in t.children) stack.Push(child);
			}
		}

		/// <summary>Copies an object's whole hierarchy; references inside it that pointed into the original point at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(component, mapped);
						else if (value is Events.UnityEventBase e) field.SetValue(component, e.CloneWith(map));
					}
			if (!loading && copy.activeInHierarchy)
				foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy)) Awake(b);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.CloneRaw();
				if (clone is MonoBehaviour b) b.awoken = b.started = false;
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[(type, name)] = method;
			}
			return method;
		}

		static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Method(behaviour.GetType(), name);
			if (method == null) return;
			try { method.Invoke(behaviour, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			Step(coroutine);
			if (coroutine.ready != null) coroutines.Add(coroutine);
			return coroutine;
		}

		/// <summary>Runs a coroutine to its next yield, and sets what it waits for; at its end it is dropped.</summary>
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				c.ready = null;
				coroutines.Remove(c);
				return;
			}
			object current = c.routine.Current;
			int frame = Time.frameCount;
			float until = current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			c.ready = current switch
			{
				WaitForSeconds _ => () => Time.time >= until - 0.0001f,
				AsyncOperation op => () => op.isDone,
				WWW www => () => www.isDone,
				_ => () => Time.frameCount > frame,
			};
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Func<bool> ready;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds a scene by name; handed in by the host.</summary>
		public static Action<string> sceneLoader = name => throw new InvalidOperationException("no scene loader for " + name);

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Console.WriteLine("scene: " + sceneName);
			var operation = new AsyncOperation();
			Engine.RequestScene(sceneName, operation);
			return operation;
		}
	}
}
