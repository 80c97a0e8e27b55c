// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (Unity engine): the game's art is not here, so Load gives
// a blank placeholder of the asked type named after the path (the same one each time), LoadAll gives none.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
		public string text => Encoding.UTF8.GetString(data);
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		// untyped loads are the game's prefabs
		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue((path, systemTypeInstance), out var o) && o) return o;
			o = EngineLoop.NewAsset(systemTypeInstance, System.IO.Path.GetFileName(path));
			loaded[(path, systemTypeInstance)] = o;
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object => new T[0];
		public static Object[] LoadAll(string path) => new Object[0];
		public static Object[] LoadAll(string path, Type systemTypeInstance) => new Object[0];
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(GameObject));
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest(Load(path, type));
			r.Complete();
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal ResourceRequest(Object asset) { this.asset = asset; }
		public Object asset { get; }
	}
}
