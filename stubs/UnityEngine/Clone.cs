// Stand-in for the Unity 4 engine (the host of these scripts, not rebuilt): Object.Instantiate.
// As in Unity, a copy gets fresh components whose serialized fields (public or [SerializeField],
// lists, arrays and [Serializable] classes by value) are copied, and references inside the
// copied hierarchy point at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Clone
	{
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object o = (Object)Fresh(original.GetType());
				CopyFields(original, o, new Dictionary<object, object>());
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = null;
			Engine.Load(() =>
			{
				copy = CopyTree(source, null, map, pairs);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs)
					CopyFields(p.Key, p.Value, map);
				if (position.HasValue)
				{
					copy.transform.localPosition = position.Value;
					copy.transform.localRotation = rotation.Value;
				}
			});
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			if (!source.activeSelf)
				go.SetActive(false);
			go.layer = source.layer;
			go.tag = source.tag;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Fresh(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in source.transform.children.ToList())
				CopyTree(child.gameObject, go.transform, map, pairs);
			foreach (Component n in go.components)
				Engine.Activate(n);
			return go;
		}

		/// <summary>Null serialized fields become what Unity's serializer gives a scene object:
		/// empty strings, arrays and lists, and new [Serializable] class values.</summary>
		internal static void Fill(object o, int depth = 0)
		{
			foreach (FieldInfo f in Serialized(o.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(o) != null || depth > 7)
					continue;
				if (t == typeof(string))
					f.SetValue(o, "");
				else if (t.IsArray)
					f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(AnimationCurve))
					f.SetValue(o, new AnimationCurve());
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(o, Activator.CreateInstance(t));
				else if (t != typeof(object) && t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t))
				{
					object v = Fresh(t);
					Fill(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		static object Fresh(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Serialized(from.GetType()))
				f.SetValue(to, Value(f.GetValue(from), map, 0));
		}

		static object Value(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			object mapped;
			if (v is Object)
				return map.TryGetValue(v, out mapped) ? mapped : v;
			if (depth > 7)
				return null;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(Value(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					n.Add(Value(e, map, depth + 1));
				return n;
			}
			if (v.GetType().IsSerializable && !(v is Delegate) && !(v is AnimationCurve))
			{
				object n = Fresh(v.GetType());
				foreach (FieldInfo f in Serialized(v.GetType()))
					f.SetValue(n, Value(f.GetValue(v), map, depth + 1));
				return n;
			}
			// An AnimationCurve, a delegate or any other reference value not handled above is
			// shared with the copy. Unity gives the copy its own curve. Unity does not serialize
			// delegates, so there the copy keeps what its constructor gave. Curves in this stub
			// cannot change after construction, so sharing one shows no difference.
			return v;
		}
	}
}
