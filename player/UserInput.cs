// The user's part of the engine host: one line of standard input is a tap, typing, a key press or a look at
// the screen (the texts of the shown windows), carried out between frames.
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class UserInput
{
	// A line it cannot carry out is logged with why, and nothing else happens.
	public static void Perform(string line)
	{
		line = line.Trim();
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Debug.Log("[player] > " + line);
		string why;
		if (words[0] == "tap" && words.Length > 1)
			why = Tap(words[1], words.Length > 2 ? words[2] : null);
		else if (words[0] == "type" && words.Length > 1)
			why = TypeText(words[1], words.Length > 2 ? words[2] : "");
		else if (words[0] == "key" && words.Length == 2)
			why = Key(words[1]);
		else if (words[0] == "touch" && words.Length == 2)
			why = Touch(words[1]);
		else if (words[0] == "look" && words.Length <= 2)
			why = Look(words.Length > 1 ? words[1] : null);
		else
			why = "the lines are: tap Class.Method [argument], type Class.member text, key KeyName, touch Class[#N], look [Class]";
		if (why != null)
			Debug.LogWarning("[player] cannot carry out '" + line + "': " + why);
	}

	// A public method of the active object, called as a button's tap calls it; an int, long, bool or string argument.
	// A member holding a tab group (a UIComponent_ToggleGroup) and an index taps that tab.
	static string Tap(string target, string argument)
	{
		string why = Find(target, out Component c, out string name);
		if (why != null)
			return why;
		foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			ParameterInfo[] p = m.GetParameters();
			if (m.Name != name || p.Length != (argument == null ? 0 : 1))
				continue;
			object value = argument == null ? null : Parse(argument, p[0].ParameterType);
			if (argument == null || value != null)
				return Call(() => m.Invoke(c, argument == null ? new object[0] : new[] { value }));
		}
		if (Member(c, name) is UIComponent_ToggleGroup group && int.TryParse(argument, out int tab))
		{
			if (tab < 0 || tab >= group.toggleArray.Length)
				return target + " has the tabs 0 to " + (group.toggleArray.Length - 1);
			// The prefab links each toggle's change event to the group's OnClickToggle(index).
			return Call(() => { group.SetToggleOn(tab); group.OnClickToggle(tab); });
		}
		return c.GetType().Name + " has no public method " + name + (argument == null ? " without an argument" : " taking '" + argument + "'");
	}

	static object Parse(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type == typeof(int) && int.TryParse(text, out int i))
			return i;
		if (type == typeof(long) && long.TryParse(text, out long l))
			return l;
		if (type == typeof(bool) && bool.TryParse(text, out bool b))
			return b;
		return null;
	}

	// An InputField member gets the text as typing leaves it (its change and end-edit events run). Where the
	// prefab hands a field's text to a method (a Text or a string), that method is called with the text typed.
	static string TypeText(string target, string text)
	{
		string why = Find(target, out Component c, out string name);
		if (why != null)
			return why;
		if (Member(c, name) is InputField input)
		{
			if (!input.isActiveAndEnabled || !input.interactable)
				return target + " is not shown";
			input.Select();
			input.EndEdit(text);
			return null;
		}
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == name
			&& x.GetParameters().Length == 1 && (x.GetParameters()[0].ParameterType == typeof(Text) || x.GetParameters()[0].ParameterType == typeof(string)));
		if (m == null)
			return c.GetType().Name + " has no InputField " + name + " nor a method taking a field's text";
		object typed = text;
		if (m.GetParameters()[0].ParameterType == typeof(Text))
		{
			var field = (Text)Activator.CreateInstance(typeof(Text), true);
			field.text = text;
			typed = field;
		}
		return Call(() => m.Invoke(c, new[] { typed }));
	}

	// A field or property of the game's class (public or not), as the prefab's links reach it.
	static object Member(Component c, string name)
	{
		const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		object value = null;
		for (Type t = c.GetType(); value == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			value = t.GetField(name, members)?.GetValue(c) ?? t.GetProperty(name, members)?.GetValue(c);
		return value;
	}

	static string Key(string name)
	{
		if (int.TryParse(name, out _) || !Enum.TryParse(name, true, out KeyCode key))
			return "no key named " + name;
		Engine.PressKey(key);
		return null;
	}

	// A touch on an object of the board (a square, named as look names it), released on it.
	static string Touch(string target)
	{
		string why = Find(target, out Component c);
		if (why == null)
			Engine.Touch(c.gameObject);
		return why;
	}

	static string Call(Action handler)
	{
		try
		{
			handler();
		}
		catch (Exception e)
		{
			// As in Unity, a handler's exception is logged and the frames go on.
			Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
		}
		return null;
	}

	// The texts under each shown window (less those of a shown window inside it), or under one class's active
	// objects, each with the shown window that holds it; each text is named by the nearest object of the game's
	// classes above it, as tap and type name it.
	static string Look(string target)
	{
		Component[] objects;
		if (target != null)
		{
			string why = Find(target, out Component c);
			if (why != null)
				return why;
			// Every object of the class named (BlockBase: every square), or the one object Class#N names.
			Type type = c.GetType();
			while (!target.Contains('#') && type.Name != target && type.FullName != target)
				type = type.BaseType;
			objects = target.Contains('#') ? new[] { c } : Object.FindObjectsOfType(type).Cast<Component>().ToArray();
		}
		else
		{
			objects = Object.FindObjectsOfType<MonoBehaviour>().Where(IsScreen).ToArray();
			// The patch window stays behind the lobby's windows once they are up.
			if (objects.Any(o => o is WindowBase))
				objects = objects.Where(o => !(o is UIWindow_Patch)).ToArray();
			if (objects.Length == 0)
				return "no window is shown";
		}
		foreach (Component o in objects)
		{
			Component window = Window(o.transform);
			Debug.Log("[look] " + Name(o) + (window != null && window != o ? " in " + Name(window) : "") + Square(o));
			foreach (Text text in o.GetComponentsInChildren<Text>())
			{
				if (text.text.Length == 0 || (target == null && Window(text.transform) != o))
					continue;
				string path = text.name;
				Transform t = text.transform.parent;
				for (; t != o.transform && Owner(t) == null; t = t.parent)
					path = t.name + "/" + path;
				Debug.Log("[look]   " + Name(t == o.transform ? o : Owner(t)) + " " + path + ": " + text.text);
			}
		}
		return null;
	}

	// A square of the board shows its number, dimmed where a step does not offer it.
	static string Square(Component o)
	{
		if (!(o is BlockBase block))
			return "";
		SpriteRenderer sprite = block.GetComponent<SpriteRenderer>();
		return " square " + block.BlockID + (sprite != null && sprite.color != Color.white ? " dimmed" : "");
	}

	static Component Window(Transform t)
	{
		for (; t != null; t = t.parent)
			foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
				if (IsScreen(b))
					return b;
		return null;
	}

	// A shown window, the common popup (an error, restart or quit box) or the patch window.
	static bool IsScreen(MonoBehaviour b)
	{
		return b is WindowBase w ? w.IsShown : b is UICommon_Popup || b is UIWindow_Patch;
	}

	static MonoBehaviour Owner(Transform t)
	{
		return t.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().Assembly == typeof(WindowBase).Assembly);
	}

	// Class, or Class#N where there are several.
	static string Name(Component c)
	{
		Object[] all = Object.FindObjectsOfType(c.GetType());
		return c.GetType().Name + (all.Length > 1 ? "#" + (Array.IndexOf(all, c) + 1) : "");
	}

	static string Find(string target, out Component found, out string member)
	{
		int dot = target.LastIndexOf('.');
		member = dot < 0 ? "" : target.Substring(dot + 1);
		found = null;
		if (dot <= 0 || member.Length == 0)
			return "'" + target + "' is not Class.member";
		return Find(target.Substring(0, dot), out found);
	}

	// Class, or Class#N for the N-th active object of the class in hierarchy order.
	static string Find(string name, out Component found)
	{
		found = null;
		int n = 1, hash = name.IndexOf('#');
		if (hash >= 0 && (!int.TryParse(name.Substring(hash + 1), out n) || n < 1))
			return "'" + name + "' is not Class#N";
		if (hash >= 0)
			name = name.Substring(0, hash);
		Type type = typeof(WindowBase).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())
			.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
		if (type == null)
			return "no component class " + name;
		Object[] active = Object.FindObjectsOfType(type);
		if (active.Length < n)
			return active.Length == 0 ? "no active " + name : "only " + active.Length + " active " + name;
		found = (Component)active[n - 1];
		return null;
	}
}
