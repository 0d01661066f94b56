// Stands in for Unity's PlayerPrefs (a file) and Resources (the resources folder beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		// GAME_PREFS names the file; by default it lives in .prefs/ under the current directory.
		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_PREFS");
				return string.IsNullOrEmpty(path) ? Path.Combine(".prefs", "playerprefs.txt") : path;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return s_values;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Every change is written to the file at once, while Unity keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Reload()
		{
			s_values = null;
		}
	}

	public static class Resources
	{
		static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// Text files come back as TextAsset; anything else (art, prefabs) is a blank placeholder.
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			if (s_cache.TryGetValue(key, out Object cached) && cached)
				return cached;
			Object result = null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in s_textExtensions)
				{
					string file = Path.Combine(Folder, path + ext);
					if (File.Exists(file))
					{
						result = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
						break;
					}
				}
			if (result == null && type != typeof(TextAsset))
				result = Placeholder(path, type);
			if (result != null)
				s_cache[key] = result;
			return result;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var prefab = new GameObject(name, true) { m_placeholder = true };
				// A prefab named for a behaviour class carried that behaviour.
				Type carried = Behaviour(name);
				if (carried != null)
					prefab.AddComponent(carried);
				View(prefab, path);
				return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
			}
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		// A prefab's view file (<path>.prefab.json) names, by part ("" for the prefab itself), the behaviours
		// a part carries and the parts their fields point at: {"Part": {"Behaviour": {"field": "Child/Part"}}}.
		// The parts it does not name stay blank. {"Part": {"GameObject": {"m_IsActive": "0"}}} keeps a part hidden until shown.
		static void View(GameObject prefab, string path)
		{
			string file = Path.Combine(Folder, path + ".prefab.json");
			if (!File.Exists(file))
				return;
			foreach (var part in JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(File.ReadAllText(file)))
			{
				Transform at = part.Key.Length == 0 ? prefab.transform : prefab.transform.Find(part.Key);
				foreach (var behaviour in part.Value)
				{
					if (behaviour.Key == "GameObject")
					{
						at.gameObject.SetActive(behaviour.Value["m_IsActive"] != "0");
						continue;
					}
					Component comp = at.GetComponent(Behaviour(behaviour.Key));
					foreach (var link in behaviour.Value)
					{
						FieldInfo field = StandIn.Placeholder.SerializedFields(comp.GetType()).First(f => f.Name == link.Key);
						GameObject linked = prefab.transform.Find(link.Value).gameObject;
						field.SetValue(comp, field.FieldType == typeof(GameObject) ? linked : (object)linked.GetComponent(field.FieldType));
					}
				}
			}
		}

		static Type Behaviour(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);
		}

		/// <summary>
		/// Does nothing here, while Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Already finished when returned, while Unity's operation finishes only after the
			// unload has run.
			return new AsyncOperation { m_done = true };
		}

		internal static void ClearCache()
		{
			s_cache.Clear();
		}
	}
}
