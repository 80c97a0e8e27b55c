// Stand-in for UnityEngine.AssetBundle and Caching (Unity engine): a bundle is a zip of named files; a TextAsset reads
// its entry's bytes, an image entry gives a texture or sprite of its size, a ScriptableObject entry holding JSON gets
// its serialized fields from it (as Unity read the asset's serialized data), other asset types are blank placeholders
// named after their entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

		AssetBundle() { }

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			var bundle = new AssetBundle();
			try
			{
				using (var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
					foreach (var e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (var s = e.Open())
						using (var m = new MemoryStream())
						{
							s.CopyTo(m);
							bundle.entries[e.FullName] = m.ToArray();
						}
					}
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
				return null;
			}
			return bundle;
		}

		// an entry named by its full path, its file name, or its file name without extension (any case)
		string Entry(string name)
		{
			if (name == null) return null;
			return entries.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase));
		}

		public bool Contains(string name) => Entry(name) != null;
		public string[] GetAllAssetNames() => entries.Keys.Select(k => k.ToLowerInvariant()).ToArray();

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		Object LoadAsset(string name, Type type)
		{
			var key = Entry(name);
			if (key == null) return null;
			if (assets.TryGetValue((key, type), out var o)) return o;
			var assetName = Path.GetFileNameWithoutExtension(key);
			Object asset;
			if (type == typeof(TextAsset)) asset = new TextAsset(assetName, entries[key]);
			else if (type == typeof(Sprite) || type == typeof(Texture2D))
			{
				// an image entry: the texture takes its size from the image
				var tex = new Texture2D(1, 1) { name = assetName };
				tex.LoadImage(entries[key]);
				asset = type == typeof(Texture2D) ? tex : Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
				asset.name = assetName;
			}
			else asset = EngineLoop.NewAsset(type, assetName);
			if (asset is ScriptableObject && entries[key].Length > 0 && entries[key][0] == (byte)'{')
				Fill(asset, System.Text.Json.Nodes.JsonNode.Parse(entries[key]));
			return assets[(key, type)] = asset;
		}

		// serialized fields (public or [SerializeField]) by name: numbers, strings, bools, vectors, arrays and lists of them
		// and of [Serializable] classes
		internal static void Fill(object target, System.Text.Json.Nodes.JsonNode json)
		{
			for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && json[f.Name] is System.Text.Json.Nodes.JsonNode value)
						f.SetValue(target, Value(f.FieldType, value));
		}

		static object Value(Type type, System.Text.Json.Nodes.JsonNode json)
		{
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = json.AsArray().Select(n => Value(element, n)).ToArray();
				var array = Array.CreateInstance(element, items.Length);
				Array.Copy(items, array, items.Length);
				return type.IsArray ? array : Activator.CreateInstance(type, array);
			}
			if (type.IsPrimitive || type == typeof(string)) return System.Text.Json.JsonSerializer.Deserialize(json, type);
			object value = Activator.CreateInstance(type);
			Fill(value, json);
			return value;
		}
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			var a = LoadAsset<T>(name);
			return a == null ? new T[0] : new[] { a };
		}
		public T[] LoadAllAssets<T>() where T : Object => entries.Keys.Select(k => LoadAsset<T>(k)).ToArray();
		public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(LoadAsset(name, type));

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var a in assets.Values) a.destroyed = true;
			assets.Clear();
			destroyed = true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object found) { asset = found; Complete(); }
		public Object asset { get; }
	}

	// downloads are not kept between runs: there is nothing to clean
	public static class Caching
	{
		public static bool CleanCache() => true;
	}
}
