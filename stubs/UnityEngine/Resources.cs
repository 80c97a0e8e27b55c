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
		internal TextAsset() { data = new byte[0]; }
		internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
		public string text => Encoding.UTF8.GetString(data);
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		// untyped loads are the game's prefabs, but for its animator controllers (named "...Animator")
		public static Object Load(string path) => Load(path, path.EndsWith("Animator") ? typeof(RuntimeAnimatorController) : typeof(GameObject));
		static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out var o) && o) return o;
			o = EngineLoop.NewAsset(type, System.IO.Path.GetFileName(path));
			return loaded[(path, type)] = o;
		}
		public static T[] LoadAll<T>(string path) where T : Object => new T[0];
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}
