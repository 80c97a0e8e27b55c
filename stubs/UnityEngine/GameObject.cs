// Stand-in for UnityEngine.GameObject (Unity engine): components, activity, hierarchy search, tags and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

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
			foreach (var t in components) AddComponent(t);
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
		public bool isStatic { get; set; }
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
		public SceneManagement.Scene scene => new SceneManagement.Scene(dontDestroyOnLoad ? "DontDestroyOnLoad" : SceneManagement.SceneManager.activeSceneName);

		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = EngineLoop.ActivityOf(this);
			active = value;
			EngineLoop.ApplyActivity(before);
		}
		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => EngineLoop.AddComponent(this, componentType, 0);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			if (placeholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type);
			return null;
		}
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(components.OfType<T>()); }

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var found = Descend(includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
			if (found == null && placeholder) return GetComponent(type);
			return found;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Descend(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
		public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren<T>(false, results);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Descend(includeInactive).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
		public Component GetComponentInParent(Type type) => Ascend().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
		public T[] GetComponentsInParent<T>(bool includeInactive) => Ascend().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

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
		IEnumerable<GameObject> Ascend()
		{
			for (var t = transform; t != null; t = t.parent) yield return t.gameObject;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.TrimStart('/');
				foreach (var root in EngineLoop.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
				{
					int cut = parts.IndexOf('/');
					if (root.name != parts.Substring(0, cut)) continue;
					var t = root.transform.Find(parts.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return EngineLoop.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				received |= EngineLoop.Message(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (var g in Descend(false).ToArray())
				foreach (var c in g.components.ToArray())
					received |= EngineLoop.Message(c, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var g in Ascend().ToArray())
				foreach (var c in g.components.ToArray())
					received |= EngineLoop.Message(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
