/*
 * The player's input, as the scene's buttons, toggles, fields, keys and touches would give it, and
 * the scene as the player sees it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Runs one line of input: OBJECT Component.Member [ARG], key NAME, touch [X,Y ...], wait SECONDS or show.</summary>
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "show": Console.Write(Show()); return;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); return;
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
			case "touch":
				Input.SetTouches(words.Skip(1).Select(w => w.Split(','))
					.Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToArray());
				return;
		}
		int at = Array.FindIndex(words, 1, w => Regex.IsMatch(w, @"^[A-Za-z_]\w*\.[A-Za-z_]\w*$"));
		if (at < 1) throw new ArgumentException("expected: OBJECT Component.Member [ARG]");
		string objectName = string.Join(" ", words.Take(at));
		string[] member = words[at].Split('.');
		string arg = words.Length > at + 1 ? string.Join(" ", words.Skip(at + 1)) : null;
		GameObject go = GameObject.Find(objectName) ?? throw new ArgumentException("no active object named " + objectName);
		Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == member[0])
			?? throw new ArgumentException(objectName + " has no " + member[0]);
		Type type = component.GetType();
		MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == member[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
		PropertyInfo property = type.GetProperty(member[1]);
		FieldInfo field = type.GetField(member[1]);
		if (method != null)
		{
			object result = method.Invoke(component, arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) });
			if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
		}
		else if (property != null) property.SetValue(component, Convert(arg, property.PropertyType));
		else if (field != null) field.SetValue(component, Convert(arg, field.FieldType));
		else throw new MissingMemberException(type.Name, member[1]);
	}

	/// <summary>ARG as the type wanted: the GameObject of that name (or its Image's sprite), an enum, a bool, a number or a string.</summary>
	static object Convert(string arg, Type type)
	{
		GameObject named = GameObject.Find(arg);
		if (type == typeof(GameObject)) return named;
		if (type == typeof(Sprite)) return named?.GetComponent<Image>()?.sprite;
		if (type.IsEnum) return Enum.Parse(type, arg, true);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Each active object by its path, with its Text, Toggle, InputField or Image; what a closed panel holds is not shown.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		foreach (GameObject go in Engine.Objects(true))
		{
			var path = new StringBuilder(go.name);
			bool hidden = false;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				hidden |= t.GetComponent<EMOpenCloseMotion>() is EMOpenCloseMotion motion && !motion.isOpen;
				if (t != go.transform) path.Insert(0, t.name + "/");
			}
			if (hidden) continue;
			text.Append(path);
			if (go.GetComponent<Toggle>() is Toggle toggle) text.Append(toggle.isOn ? " [x]" : " [ ]");
			if (go.GetComponent<Text>() is Text label) text.Append(" \"" + label.text + "\"");
			if (go.GetComponent<InputField>() is InputField input) text.Append(" <" + input.text + ">");
			if (go.GetComponent<Image>() is Image image) text.Append(" (" + image.sprite?.name + ")");
			text.AppendLine();
		}
		return text.ToString();
	}
}
