// Stand-in for UnityEngine.GameObject (Unity engine): components, activity, hierarchy search and tags.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroyOnLoad;
		// an asset (Resources placeholder): outside the scene, never runs
		internal bool isAsset;
		// made from a placeholder: answers GetComponent<T> with a new T, as the real prefab held it
		internal bool placeholder;

		public GameObject() : this("GameObject") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) EngineLoop.AddComponent(this, t, 0);
		}
		internal GameObject(string name, bool asAsset, bool rect = false)
		{
			this.name = name;
			isAsset = asAsset;
			var tr = rect ? new RectTransform() : new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asAsset) EngineLoop.Register(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				var p = transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = EngineLoop.ActivityOf(this);
			active = value;
			EngineLoop.ApplyActivity(before);
		}

		public T AddComponent<T>() where T : Component => (T)EngineLoop.AddComponent(this, typeof(T), 0);
		public Component AddComponent(Type componentType) => EngineLoop.AddComponent(this, componentType, 0);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		internal Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			if (placeholder && !destroyed && typeof(Component).IsAssignableFrom(type))
			{
				// a prefab holds a concrete class: the class the prefab table gives for its name where it is one, else the asked
				// class itself, and for an abstract one the only one there is, else the one named most like a component above it,
				// of its namespace (an XxxScrollView's items are XxxScrollItemViews)
				var held = EngineLoop.PrefabTable.TryGetValue(name.Replace("(Clone)", ""), out var t) && type.IsAssignableFrom(t) ? t : !type.IsAbstract ? type : ConcreteHeld(type);
				if (held != null) return EngineLoop.AddComponent(this, held, 0);
			}
			return null;
		}
		static readonly Dictionary<Type, Type[]> concrete = new Dictionary<Type, Type[]>();
		Type ConcreteHeld(Type type)
		{
			if (!concrete.TryGetValue(type, out var all))
				concrete[type] = all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && !t.ContainsGenericParameters && type.IsAssignableFrom(t)).ToArray();
			if (all.Length == 1) return all[0];
			Func<string, string, int> common = (a, b) => a.Zip(b, (x, y) => x == y).TakeWhile(same => same).Count();
			for (var up = transform.parentT; up != null; up = up.parentT)
				foreach (var c in up.go.components)
				{
					var best = all.Where(t => t.Namespace == c.GetType().Namespace).OrderByDescending(t => common(t.Name, c.GetType().Name)).FirstOrDefault();
					if (best != null) return best;
				}
			return null;
		}
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>()
		{
			var found = Descend(false).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
			return found == null && placeholder ? GetComponent<T>() : found;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Descend(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components)
						if (c is T found) return found;
			return default(T);
		}

		// this object and its descendants, depth first; inactive subtrees only when asked
		internal IEnumerable<GameObject> Descend(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !isAsset && !placeholder) yield break;
			yield return this;
			foreach (var child in transform.children.ToArray())
			{
				if (!includeInactive && !child.gameObject.active) continue;
				foreach (var g in child.gameObject.Descend(includeInactive)) yield return g;
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.TrimStart('/');
				int cut = parts.IndexOf('/');
				foreach (var root in EngineLoop.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts.Substring(0, cut)))
				{
					var t = root.transform.Find(parts.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineLoop.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
