/*
 * Stand-in for Unity's UI components and events (not Unity itself), as far as the game's scripts and
 * the host's scenes use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CloneWith(IDictionary<Object, Object> map);
	}

	/// <summary>Listeners are code, or persistent calls as a scene wires them: a target, a method name and an optional argument.</summary>
	public class UnityEvent<T> : UnityEventBase
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		readonly List<(Object target, string method, Object argument)> calls = new List<(Object, string, Object)>();

		public void AddListener(Action<T> call) => listeners.Add(call);
		public void AddPersistentListener(Object target, string methodName, Object argument = null) => calls.Add((target, methodName, argument));

		public void Invoke(T value)
		{
			foreach (var (target, method, argument) in calls.ToList())
			{
				MethodInfo m = target.GetType().GetMethod(method);
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument ?? (object)value });
			}
			foreach (Action<T> listener in listeners.ToList()) listener(value);
		}

		internal override UnityEventBase CloneWith(IDictionary<Object, Object> map)
		{
			var copy = (UnityEvent<T>)Activator.CreateInstance(GetType());
			copy.listeners.AddRange(listeners);
			foreach (var (target, method, argument) in calls)
				copy.calls.Add((Mapped(target, map), method, Mapped(argument, map)));
			return copy;
		}

		static Object Mapped(Object o, IDictionary<Object, Object> map) => o is object && map.TryGetValue(o, out Object copy) ? copy : o;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Toggle : Behaviour
	{
		public class ToggleEvent : Events.UnityEvent<bool> { }

		bool on;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;

		/// <summary>Setting a new value fires onValueChanged, as in Unity. Turning one of a group on first turns the others off;
		/// the last one on in a group that allows no switching off stays on.</summary>
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				var others = group == null ? new Toggle[0] : Engine.Components(true).OfType<Toggle>().Where(t => t.group == group && t != this && t.isOn).ToArray();
				if (!value && group != null && !group.allowSwitchOff && others.Length == 0) return;
				on = value;
				foreach (Toggle other in value ? others : new Toggle[0]) other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : Behaviour
	{
		public bool allowSwitchOff;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class ScrollRect : Behaviour
	{
		public bool horizontal = true;
		public bool vertical = true;
		public Vector2 velocity;
		public void StopMovement() => velocity = Vector2.zero;
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}
