// Stand-in for UnityEngine.AssetBundle and Caching (Unity engine): a bundle is a zip of named files; a TextAsset reads
// its entry's bytes, other asset types are blank placeholders named after their entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> open = new List<AssetBundle>();
		readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();

		AssetBundle() { }

		public static AssetBundle LoadFromMemory(byte[] binary) => LoadFromMemory(binary, 0);
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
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
			open.Add(bundle);
			return bundle;
		}
		public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0);
		public static AssetBundle LoadFromFile(string path, uint crc)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			var b = LoadFromMemory(File.ReadAllBytes(path));
			if (b != null) b.name = Path.GetFileNameWithoutExtension(path);
			return b;
		}
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest(LoadFromMemory(binary));
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
		public static AssetBundle[] GetAllLoadedAssetBundles() => open.Where(b => b).ToArray();
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in open.ToArray()) b.Unload(unloadAllObjects); }

		// an entry named by its full path, its file name, or its file name without extension (any case)
		string Entry(string name)
		{
			if (name == null) return null;
			if (entries.ContainsKey(name)) return entries.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			return entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase))
				?? entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase));
		}

		public bool Contains(string name) => Entry(name) != null;
		public string[] GetAllAssetNames() => entries.Keys.Select(k => k.ToLowerInvariant()).ToArray();

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
		public Object LoadAsset(string name, Type type)
		{
			var key = Entry(name);
			if (key == null) return null;
			if (type == typeof(Object)) type = typeof(TextAsset);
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
			return assets[(key, type)] = asset;
		}
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			var a = LoadAsset<T>(name);
			return a == null ? new T[0] : new[] { a };
		}
		public Object[] LoadAssetWithSubAssets(string name, Type type) { var a = LoadAsset(name, type); return a == null ? new Object[0] : new[] { a }; }
		public T[] LoadAllAssets<T>() where T : Object => entries.Keys.Select(k => LoadAsset<T>(k)).ToArray();
		public Object[] LoadAllAssets(Type type) => entries.Keys.Select(k => LoadAsset(k, type)).ToArray();
		public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
		public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
		public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(new[] { LoadAsset(name, type) }.Where(a => a != null).ToArray());
		public AssetBundleRequest LoadAssetWithSubAssetsAsync<T>(string name) where T : Object => new AssetBundleRequest(LoadAssetWithSubAssets<T>(name));
		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object => new AssetBundleRequest(LoadAllAssets<T>());

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var a in assets.Values) a.destroyed = true;
			assets.Clear();
			open.Remove(this);
			destroyed = true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object[] found) { allAssets = found; Complete(); }
		public Object asset => allAssets.Length > 0 ? allAssets[0] : null;
		public Object[] allAssets { get; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; Complete(); }
		public AssetBundle assetBundle { get; }
	}

	// downloads are not kept between runs: there is nothing to clean
	public static class Caching
	{
		public static bool ready => true;
		public static bool CleanCache() => true;
		public static bool ClearCache() => true;
		public static bool compressionEnabled { get; set; }
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		public static bool IsVersionCached(string url, int version) => false;
	}
}
