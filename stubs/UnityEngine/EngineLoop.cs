// Stand-in for the Unity player loop (Unity engine, headless): frames, lifecycle calls by reflection, coroutines,
// Destroy at frame end, scenes from a table, and blank objects for unset serialized references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// scene name -> the scene's root component type (filled by the player)
		public static Dictionary<string, Type> SceneTable = new Dictionary<string, Type>();
		// prefab name -> the component class its root holds, for a GetComponent of an abstract class on a placeholder prefab
		public static Dictionary<string, Type> PrefabTable = new Dictionary<string, Type>();
		// "Class.field" -> how many slots the scene file held in that serialized list or array (filled by the player)
		public static Dictionary<string, int> SlotTable = new Dictionary<string, int>();
		// "Class.field" -> the field of each slot's component that the scene set to the slot's index
		public static Dictionary<string, string> SlotIndexTable = new Dictionary<string, string>();
		// "Class.field"s whose blank stood under a group of its own in the scene (code reaches its parent); "Class.field>other":
		// it stood under the object of the class's field other (code switches that object)
		public static HashSet<string> GroupTable = new HashSet<string>();
		// "Class.field" -> "Other.field": the scene pointed the field at the object that the nearest Other above holds in its field
		public static Dictionary<string, string> SharedTable = new Dictionary<string, string>();
		// "Class.field"s whose blank the scene held beside the component's object (under its parent), not under it
		public static HashSet<string> BesideTable = new HashSet<string>();
		// "Class.field"s whose blank the scene held inactive (a popup its Open shows: its Awake waits for that)
		public static HashSet<string> InactiveTable = new HashSet<string>();
		// "Class.field" -> the name the scene gave that field's object, where the code finds it by name (filled by the player)
		public static Dictionary<string, string> NameTable = new Dictionary<string, string>();
		// data asset class -> the serialized values (JSON) of the asset the scene files held, set as a bundle's entry sets them (filled by the player)
		public static Dictionary<string, string> AssetTable = new Dictionary<string, string>();
		// how deep unset serialized references get blank objects
		const int WireDepth = 6;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<(string name, AsyncOperation op)> pendingLoads = new List<(string, AsyncOperation)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly object NextFrame = new object(), EndOfFrame = new object(), Timed = new object();
		static bool inEndOfFrame;

		class Invocation { public MonoBehaviour owner; public string method; public float time; }

		public static void Step()
		{
			Time.Advance();
			RunStarts();
			// an asynchronous load lands here: its root's Start comes on the next frame, as LoadScene's
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads)
			{
				LoadScene(load.name);
				load.op.Complete();
			}
			foreach (var co in coroutines.ToArray()) Advance(co);
			foreach (var inv in invokes.ToArray())
			{
				if (!inv.owner || !inv.owner.gameObject.activeInHierarchy) { if (!inv.owner) invokes.Remove(inv); continue; }
				if (Time.time + 1e-4f < inv.time) continue;
				invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
			Broadcast("Update");
			Broadcast("LateUpdate");
			inEndOfFrame = true;
			try { foreach (var co in coroutines.ToArray()) if (co.wait == EndOfFrame) Advance(co); }
			finally { inEndOfFrame = false; }
			coroutines.RemoveAll(c => c.done);
			var doomed = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var d in doomed) DestroyNow(d);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}

		// destroys every object and coroutine; the scene table stays; time back to zero
		public static void Reset()
		{
			foreach (var root in roots.ToArray()) DestroyNow(root.gameObject);
			objects.Clear();
			roots.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			invokes.Clear();
			Time.Reset();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			roots.Add(go.transform);
		}
		internal static GameObject[] AllObjects() => objects.Where(g => !g.destroyed).ToArray();

		// ---- lifecycle ----

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethodDefinition);
			return methods[key] = m;
		}

		internal static object Call(Object target, string name)
		{
			var m = FindMethod(target.GetType(), name, 0);
			if (m == null) return null;
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		internal static void ScheduleStart(Component c)
		{
			if (!c.started && !pendingStart.Contains(c)) pendingStart.Add(c);
		}

		static void RunStarts()
		{
			var list = pendingStart.ToArray();
			pendingStart.Clear();
			foreach (var c in list)
			{
				if (c.started || !c || !c.gameObject.activeInHierarchy || (c is Behaviour b && !b.enabled)) continue;
				c.started = true;
				var r = Call(c, "Start");
				if (r is IEnumerator routine && c is MonoBehaviour mb && mb) StartCoroutine(mb, routine);
			}
		}

		static void Broadcast(string name)
		{
			foreach (var go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (c is Behaviour b && b.started && b.isEnabled && !b.destroyed && go.activeInHierarchy && FindMethod(c.GetType(), name, 0) != null)
						Call(c, name);
			}
		}

		// which objects of a subtree are active in the hierarchy, before a change
		internal static List<(GameObject go, bool active)> ActivityOf(GameObject go) =>
			go.Descend(true).Select(g => (g, g.activeInHierarchy)).ToList();

		internal static void ApplyActivity(List<(GameObject go, bool active)> before)
		{
			foreach (var (go, was) in before)
			{
				bool now = go.activeInHierarchy;
				if (now == was || go.destroyed) continue;
				foreach (var c in go.components.ToArray())
				{
					if (now) Activate(c);
					else if (c.awoken && c is Behaviour b && b.isEnabled)
					{
						Call(c, "OnDisable");
						if (c is MonoBehaviour mb) StopCoroutines(mb);
					}
				}
			}
		}

		static void Activate(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (c is Behaviour b && b.isEnabled) { Call(c, "OnEnable"); ScheduleStart(c); }
		}

		internal static Component AddComponent(GameObject go, Type type, int depth)
		{
			if (!go) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (type == typeof(Transform)) return go.transform;
			if (type == typeof(RectTransform)) return ToRect(go);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.components.All(c => !req.m_Type0.IsInstanceOfType(c)))
					AddComponent(go, req.m_Type0, depth);
			var comp = (Component)Activator.CreateInstance(type, true);
			comp.go = go;
			go.components.Add(comp);
			Wire(comp, go.transform, depth);
			Activate(comp);
			return comp;
		}

		static RectTransform ToRect(GameObject go)
		{
			if (go.transform is RectTransform r) return r;
			var old = go.transform;
			var rt = new RectTransform { go = go, parentT = old.parentT, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl };
			var list = old.parentT != null ? old.parentT.children : roots;
			int i = list.IndexOf(old);
			if (i >= 0) list[i] = rt;
			foreach (var c in old.children) { c.parentT = rt; rt.children.Add(c); }
			go.components[0] = rt;
			old.destroyed = true;
			return rt;
		}

		// ---- serialized references: blanks for what the scene file would have wired ----

		static bool Serialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) &&
			(f.IsPublic || f.IsDefined(typeof(SerializeField)));

		internal static void Wire(object target, Transform place, int depth)
		{
			// the engine's own UI classes get their few references at any depth (a ScrollRect always has its content)
			if (depth >= WireDepth && target.GetType().Assembly != typeof(Object).Assembly) return;
			// the engine's own classes: only their [SerializeField] references (ScrollRect's content, Dropdown's template...)
			for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				// the object that a "Class.field>other" entry puts a field under is wired first, where the class declares it later
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).OrderBy(f => !GroupTable.Any(g => g.EndsWith(">" + f.Name))))
				{
					if (!Serialized(f) || t.Assembly == typeof(Object).Assembly && !f.IsDefined(typeof(SerializeField))) continue;
					string key = Key(target, f);
					var value = f.GetValue(target);
					// a listed array that the class presets with nulls gets its slots too
					if (value != null && !(value is Array preset && SlotTable.ContainsKey(key) && preset.Cast<object>().All(x => x == null))) continue;
					if (SharedTable.TryGetValue(key, out var other) && Held(place, other) is object same) { f.SetValue(target, same); continue; }
					var blank = SlotTable.ContainsKey(key) ? Slots(f.FieldType, key, f.Name, place, depth)
						: Blank(f.FieldType, NameTable.TryGetValue(key, out var name) ? name : f.Name, GroupTable.Contains(key) ? NewChild(place, f.Name + "Group").transform : BesideTable.Contains(key) && place.parent != null ? place.parent : Under(target, key) ?? place, depth, InactiveTable.Contains(key));
					if (blank != null) f.SetValue(target, blank);
				}
		}

		// the object of the field that a "Class.field>other" entry names, where it is wired already
		static Transform Under(object target, string key)
		{
			string other = GroupTable.Where(g => g.StartsWith(key + ">")).Select(g => g.Substring(key.Length + 1)).FirstOrDefault();
			var field = other == null ? null : target.GetType().GetField(other, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return (field?.GetValue(target) as GameObject)?.transform;
		}

		static string Key(object target, FieldInfo f)
		{
			string own = target.GetType().Name + "." + f.Name;
			return SlotTable.ContainsKey(own) || GroupTable.Contains(own) || InactiveTable.Contains(own) || SharedTable.ContainsKey(own) || NameTable.ContainsKey(own) || BesideTable.Contains(own) ? own : f.DeclaringType.Name + "." + f.Name;
		}

		// what the nearest component of class "Other" above place holds in its field "field" ("Other.field")
		static object Held(Transform place, string otherField)
		{
			string[] parts = otherField.Split('.');
			for (var t = place; t != null; t = t.parent)
				foreach (var c in t.gameObject.components)
					if (c.GetType().Name == parts[0])
						return c.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(c);
			return null;
		}

		// a listed list or array: as many new blanks as the scene file held, each slot's index set where the table says
		static object Slots(Type ft, string key, string name, Transform place, int depth)
		{
			Type element = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
			int count = SlotTable[key];
			var items = Array.CreateInstance(element, count);
			for (int i = 0; i < count; i++)
			{
				object slot = typeof(Component).IsAssignableFrom(element) && element != typeof(Transform)
					? AddComponent(NewPlaceholder(place, name + i), element, depth + 1)
					: Blank(element, name + i, element.IsClass && !typeof(Object).IsAssignableFrom(element) ? NewChild(place, name + i).transform : place, depth);
				if (SlotIndexTable.TryGetValue(key, out var index) && slot != null)
					slot.GetType().GetField(index, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(slot, i);
				items.SetValue(slot, i);
			}
			if (ft.IsArray) return items;
			var list = (IList)Activator.CreateInstance(ft);
			foreach (var item in items) list.Add(item);
			return list;
		}

		static GameObject NewPlaceholder(Transform place, string name)
		{
			var g = NewChild(place, name);
			g.placeholder = true;
			return g;
		}

		static object Blank(Type ft, string name, Transform place, int depth, bool inactive = false)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray)
				return Storable(ft.GetElementType()) ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				return Storable(ft.GetGenericArguments()[0]) ? Activator.CreateInstance(ft) : null;
			if (ft.IsAbstract || ft.IsInterface || ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))
				return null;
			if (ft == typeof(GameObject))
			{
				var g = NewChild(place, name);
				g.placeholder = true;
				return g;
			}
			if (typeof(Component).IsAssignableFrom(ft))
			{
				// a game class the object or one above it holds is the one the scene file points at (a view's screen root)
				for (var t = ft.Assembly != typeof(Object).Assembly ? place : null; t != null; t = t.parent)
					foreach (var c in t.gameObject.components)
						if (ft.IsInstanceOfType(c)) return c;
				var g = NewChild(place, name);
				g.placeholder = true;
				if (inactive) g.SetActive(false);
				return ft == typeof(Transform) ? g.transform : AddComponent(g, ft, depth + 1);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(ft))
			{
				var so = ScriptableObject.CreateInstance(ft);
				so.name = name;
				if (AssetTable.TryGetValue(ft.Name, out var json)) AssetBundle.Fill(so, System.Text.Json.Nodes.JsonNode.Parse(json));
				Wire(so, place, depth + 1);
				return so;
			}
			if (typeof(Object).IsAssignableFrom(ft)) return NewAsset(ft, name);
			if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
			{
				var v = Activator.CreateInstance(ft);
				Wire(v, place, depth + 1);
				return v;
			}
			return null;
		}

		static bool Storable(Type t) => !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !(t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>));

		static GameObject NewChild(Transform place, string name)
		{
			var g = new GameObject(name, place.gameObject.isAsset, place is RectTransform);
			g.transform.SetParent(place, false);
			return g;
		}

		// a blank asset (Sprite, Texture, AudioClip...) named after its path or field
		internal static Object NewAsset(Type type, string name)
		{
			Object o;
			if (type == typeof(GameObject)) { var g = new GameObject(name, true, true); g.placeholder = true; return g; }
			if (type == typeof(Sprite))
			{
				// a sprite always stands on a texture
				var tex = new Texture2D(1, 1) { name = name };
				o = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
			else if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				o = (Object)Activator.CreateInstance(type, true);
			else o = (Object)RuntimeHelpers.GetUninitializedObject(type);
			o.name = name;
			return o;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && routine.owner == (object)owner) routine.done = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines)
				if (co.owner == (object)owner) co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			var w = co.wait;
			if (w == null) return true;
			if (w == NextFrame) return Time.frameCount >= co.resumeFrame;
			if (w == EndOfFrame) return inEndOfFrame && Time.frameCount >= co.resumeFrame;
			if (w == Timed) return Time.frameCount >= co.resumeFrame && Time.time + 1e-4f >= co.resumeTime;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
				if (!Ready(co)) return;
				co.wait = null;
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count > 0) continue;
					co.done = true;
					// as Unity: a coroutine waiting on this one goes on in the same frame
					foreach (var waiting in coroutines.ToArray())
						if (waiting.wait == co) Advance(waiting);
					return;
				}
				switch (top.Current)
				{
					case IEnumerator nested: co.stack.Push(nested); break;
					case Coroutine other: co.wait = other; break;
					case WaitForSeconds s: co.wait = Timed; co.resumeTime = Time.time + s.seconds; co.resumeFrame = Time.frameCount + 1; break;
					case WaitForEndOfFrame _: co.wait = EndOfFrame; co.resumeFrame = Time.frameCount + (inEndOfFrame ? 1 : 0); break;
					case AsyncOperation op: co.wait = op; break;
					default: co.wait = NextFrame; co.resumeFrame = Time.frameCount + 1; break;
				}
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time) =>
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
		internal static void RemoveInvokes(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(inv => inv.owner == owner && inv.method == method);

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object obj)
		{
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			switch (obj)
			{
				case GameObject go: DestroyTree(go); break;
				case Transform: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
				case Component c: DestroyComponent(c); break;
				default: Call(obj, "OnDestroy"); obj.destroyed = true; break;
			}
		}

		static void DestroyTree(GameObject go)
		{
			var all = go.Descend(true).ToList();
			foreach (var g in all)
				if (g.activeInHierarchy)
					foreach (var c in g.components.ToArray())
						if (c.awoken && c is Behaviour b && b.isEnabled && !c.destroyed) Call(c, "OnDisable");
			foreach (var g in all)
				foreach (var c in g.components.ToArray())
					if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			var t = go.transform;
			if (t.parentT != null) t.parentT.children.Remove(t);
			else roots.Remove(t);
			foreach (var g in all)
			{
				g.destroyed = true;
				foreach (var c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.awoken && c is Behaviour b && b.isEnabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// ---- scenes ----

		// the non-DontDestroyOnLoad objects go, then the scene's root object comes (its Awake/OnEnable at once)
		internal static void LoadScene(string name)
		{
			if (!SceneTable.TryGetValue(name, out var rootType))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (var root in roots.ToArray())
				if (!root.gameObject.dontDestroyOnLoad) DestroyNow(root.gameObject);
			AddComponent(new GameObject(name), rootType, 0);
			SceneManagement.SceneManager.OnLoaded(name);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			var op = new AsyncOperation();
			pendingLoads.Add((name, op));
			return op;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
