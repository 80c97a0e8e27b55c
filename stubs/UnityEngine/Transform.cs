// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform (Unity engine): the hierarchy and local/world placement.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.TransformPoint(localPos);
			set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		internal Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

		internal Vector3 TransformPoint(Vector3 p)
		{
			var v = localRot * Vector3.Scale(localScl, p) + localPos;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = parentT == null ? p : parentT.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRot) * (v - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (var a = p; a != null; a = a.parentT)
				if (a == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			var before = EngineLoop.ActivityOf(go);
			if (parentT != null) parentT.children.Remove(this);
			else EngineLoop.roots.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (!go.isAsset) EngineLoop.roots.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (p != null && p.go.dontDestroyOnLoad) go.dontDestroyOnLoad = true;
			EngineLoop.ApplyActivity(before);
		}

		// a child by name, or a path of names "a/b/c"
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				Transform next = null;
				if (part == "..") next = t.parentT;
				else foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
				if (next == null && t.go.placeholder && part != "..")
				{
					// a placeholder prefab holds what is asked of it
					next = new GameObject(part, t.go.isAsset, t is RectTransform) { placeholder = true }.transform;
					next.SetParent(t, false);
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetSiblingIndex(int index)
		{
			var s = parentT != null ? parentT.children : EngineLoop.roots;
			s.Remove(this);
			s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get => new Vector2(localPos.x, localPos.y); set => localPos = new Vector3(value.x, value.y, localPos.z); }
		// the parent's size stretched by the anchors, plus sizeDelta
		public Rect rect
		{
			get
			{
				var parentSize = parentT is RectTransform p ? p.rect.size : Vector2.zero;
				var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentSize);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
