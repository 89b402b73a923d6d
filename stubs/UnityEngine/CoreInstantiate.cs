// Stand-in for Unity's Object.Instantiate (engine stand-in): copies an object, its children and components with their
// field values, re-pointing references inside the copy, the way Unity's serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static Object Instantiate(Object original, Action<Transform> place = null)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return original.Copy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			building++;
			try
			{
				copy = Clone(source, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform))
					{
						CopyFields(c, pair.Value, c.GetType(), typeof(MonoBehaviour), map);
						if (c is Behaviour b)
							((Behaviour)pair.Value).enabled = b.enabled;
					}
				place?.Invoke(copy.transform);
			}
			finally
			{
				building--;
			}
			SyncTree(copy);
			return (Object)map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			map[source] = go;
			foreach (Component c in source.components)
				if (c is Transform t)
				{
					t.CopyTo(go.transform);
					map[t] = go.transform;
				}
				else
					map[c] = AddInternal(go, c.GetType());
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		// Copies the instance fields declared from type down to (not including) stop.
		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && Copyable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Copyable(Type t)
		{
			return t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || t == typeof(object)
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsEvent(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."));
		}
		static bool IsEvent(Type t) { return t != null && (t.Namespace == "UnityEngine.Events" || IsEvent(t.BaseType)); }

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (map.TryGetValue(v, out object mapped))
				return mapped;
			if (v is Object)
				return v;
			if (v is Delegate d)
				return d.Target is Object target && map.TryGetValue(target, out object t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d;
			Type type = v.GetType();
			if (!Copyable(type))
				return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			object c = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			map[v] = c;
			if (v is IList list && !(v is Array))
				foreach (object item in list)
					((IList)c).Add(CopyValue(item, map));
			else
				CopyFields(v, c, type, typeof(object), map);
			return c;
		}
	}
}
