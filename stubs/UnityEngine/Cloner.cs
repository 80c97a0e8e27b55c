// Stand-in for Unity's Instantiate copy (Unity engine): copies an object tree with its components' serialized fields,
// pointing references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = original.CopyOf();
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var pairs = new List<(Component src, Component dst)>();
			var root = CopyTree(srcGo, map, pairs);
			foreach (var (src, dst) in pairs) CopyFields(src, dst, map, 0);
			root.name = srcGo.name + "(Clone)";
			root.transform.SetParent(parent, false);
			if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
			else if (parent != null && worldStays) { root.transform.position = srcGo.transform.position; root.transform.rotation = srcGo.transform.rotation; }
			var before = EngineLoop.ActivityOf(root);
			root.active = srcGo.active;
			EngineLoop.ApplyActivity(before);
			return (Object)map[original];
		}

		// the objects of the copy, all inactive until the whole tree stands
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var st = src.transform;
			var g = new GameObject(src.name, false, st is RectTransform) { active = false, layer = src.layer, tag = src.tag, placeholder = src.placeholder };
			var t = g.transform;
			t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
			if (st is RectTransform sr && t is RectTransform r)
			{
				r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.pivot = sr.pivot; r.sizeDelta = sr.sizeDelta;
			}
			map[src] = g;
			map[st] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				g.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in st.children)
			{
				var cg = CopyTree(child.gameObject, map, pairs);
				cg.active = child.gameObject.active;
				EngineLoop.roots.Remove(cg.transform);
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static bool Engine(Type t) => t.Assembly == typeof(Object).Assembly;

		// the engine's own base types keep their state in the cloner's hands
		static bool Skipped(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(ScriptableObject) || t == typeof(object);

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (var t = src.GetType(); t != null && !Skipped(t); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsLiteral) continue;
					bool engine = Engine(t);
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return Engine(t) || t.IsDefined(typeof(SerializableAttribute));
		}

		static object Copy(object v, Type declared, Dictionary<object, object> map, int depth)
		{
			// listeners added by code are not part of the copy
			if (v is Delegate) return null;
			if (v == null || v is string || v is Type) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var type = v.GetType();
			if (type.IsPrimitive || type.IsEnum || depth > 8) return v;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), type.GetElementType(), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var elem = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				if (!typeof(Delegate).IsAssignableFrom(elem))
					foreach (var e in (IList)v) list.Add(Copy(e, elem, map, depth + 1));
				return list;
			}
			if (type.IsValueType && Engine(type) || type.Assembly == typeof(object).Assembly || !(type.IsDefined(typeof(SerializableAttribute)) || Engine(type))) return v;
			if (map.TryGetValue(v, out var done)) return done;
			var clone = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
				? RuntimeHelpers.GetUninitializedObject(type)
				: Activator.CreateInstance(type, true);
			map[v] = clone;
			CopyFields(v, clone, map, depth + 1);
			return clone;
		}
	}
}
