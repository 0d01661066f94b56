// Stands in for Unity's prefab serialization: copies serialized fields on Instantiate and fills missing prefabs with blanks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	static class Placeholder
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly List<Type> s_filling = new List<Type>();
		const int BLANK_ENTRIES = 8;

		static bool IsStandIn(Type t)
		{
			return t.Assembly == typeof(Placeholder).Assembly;
		}

		// Unity keeps public and [SerializeField] fields of serializable types; the stand-in's own fields are all kept.
		static bool IsSerialized(FieldInfo f)
		{
			if (IsStandIn(f.DeclaringType))
				return true;
			if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
				return false;
			return IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t))
				return true;
			// Arrays and lists of arrays or lists count as serializable here, while Unity does not
			// serialize such nested collections.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType)
				return false;
			// Any struct counts as serializable here, while Unity needs [Serializable] on a struct
			// of the program's own.
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (IsSerialized(f))
						yield return f;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			if (v is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is UnityEngine.Events.UnityEventBase e)
				return e.Copy();
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map, depth));
				return copy;
			}
			if (v.GetType().IsValueType || depth > 8 || !v.GetType().IsDefined(typeof(SerializableAttribute), false))
				return v;
			object clone = s_memberwiseClone.Invoke(v, null);
			CopyFields(v, clone, map, depth + 1);
			return clone;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		// Copies the hierarchy under source (not yet in the scene and without life cycle calls).
		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<MonoBehaviour> behaviours)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneNode(source, map, pairs, behaviours);
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map, 0);
			return root;
		}

		static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, List<MonoBehaviour> behaviours)
		{
			var go = new GameObject(src.name, true);
			go.m_asset = false;
			go.m_activeSelf = src.m_activeSelf;
			go.m_placeholder = src.m_placeholder;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			if (st is RectTransform sr && dt is RectTransform dr)
			{
				dr.anchorMin = sr.anchorMin;
				dr.anchorMax = sr.anchorMax;
				dr.pivot = sr.pivot;
				dr.sizeDelta = sr.sizeDelta;
			}
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				if (c is Behaviour b)
					((Behaviour)copy).m_enabled = b.m_enabled;
				go.m_components.Add(copy);
				if (copy is MonoBehaviour mb)
					behaviours.Add(mb);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.m_children)
			{
				GameObject cc = CloneNode(child.gameObject, map, pairs, behaviours);
				cc.transform.m_parent = dt;
				dt.m_children.Add(cc.transform);
			}
			return go;
		}

		// A component made on an object whose prefab is missing: the references the prefab would have
		// filled get blank objects (child objects for components), so the code that uses them runs.
		internal static void Fill(Component comp)
		{
			Type type = comp.GetType();
			if (IsStandIn(type) || s_filling.Count > 6 || s_filling.Contains(type))
				return;
			s_filling.Add(type);
			try
			{
				foreach (FieldInfo f in SerializedFields(type))
				{
					if (IsStandIn(f.DeclaringType) || f.GetValue(comp) != null)
						continue;
					object value = Blank(f.FieldType, f.Name, comp.gameObject);
					if (value != null)
						f.SetValue(comp, value);
				}
			}
			finally
			{
				s_filling.Remove(type);
			}
		}

		internal static GameObject Child(GameObject owner, string name)
		{
			var child = new GameObject(name, true) { m_placeholder = true };
			child.m_asset = owner.m_asset;
			child.transform.m_parent = owner.transform;
			owner.transform.m_children.Add(child.transform);
			return child;
		}

		static object Blank(Type t, string name, GameObject owner)
		{
			if (t == typeof(string))
				return "";
			// A prefab's list holds the entries its users index, often by a small enum: eight blanks cover them.
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var blanks = new List<object>();
				for (int i = 0; i < BLANK_ENTRIES; i++)
					blanks.Add(element.IsValueType ? Activator.CreateInstance(element) : Blank(element, name + i, owner));
				if (blanks.Contains(null))
					blanks.Clear();
				IList list = t.IsArray ? (IList)Array.CreateInstance(element, blanks.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < blanks.Count; i++)
				{
					if (t.IsArray)
						list[i] = blanks[i];
					else
						list.Add(blanks[i]);
				}
				return list;
			}
			if (t.IsGenericType)
				return Activator.CreateInstance(t);
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (t.IsAbstract || (t != typeof(GameObject) && s_filling.Contains(t)))
					return null;
				GameObject child = Child(owner, name);
				if (t == typeof(GameObject))
					return child;
				return child.GetComponent(t);
			}
			if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				var o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			if (!t.IsValueType && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(t);
			return null;
		}
	}
}
