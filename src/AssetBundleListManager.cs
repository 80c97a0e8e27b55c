/*
 * Keeps a static registry of loaded AssetBundle objects by key. Bundles can be added, looked up,
 * unloaded singly or unloaded all at once, and the registry is emptied after a full release.
 */
using System.Collections.Generic;

using UnityEngine;

public class AssetBundleListManager
{
	public static Dictionary<string, AssetBundle> _assetBundleList = new Dictionary<string, AssetBundle>();		// APのステージで使用するアセットバンドルのリスト

	public static void release()
	{
		foreach( KeyValuePair<string, AssetBundle> kvp in _assetBundleList )
		{
			if( kvp.Value != null )
			{
				// Passing true also destroys every object loaded from these bundles, so nothing
				// taken from them may be used afterwards.
				kvp.Value.Unload( true );
			}
		}
		_assetBundleList.Clear();
	}

	/// <summary>
	/// キャッシュに保持するアセットバンドル
	/// </summary>
	public static void setAssetBundle( string key, AssetBundle assetBundle )
	{
		// An existing non-null entry wins, and the new bundle is neither stored nor unloaded here,
		// so the caller still owns it.
		if( !isAssetBundle( key ) && assetBundle != null )
		{
			_assetBundleList[key] = assetBundle;
		}
	}

	/// <summary>
	/// アセットバンドルを開放
	/// </summary>
	public static void releaseAssetBundle( string key, AssetBundle assetBundle, bool unloadAllLoadedObjects = false )
	{
		if( assetBundle != null )
		{
			// Whatever bundle is passed is the one unloaded, even if another is stored under the
			// key. A null bundle leaves the key registered.
			assetBundle.Unload( unloadAllLoadedObjects );
			_assetBundleList.Remove( key );
		}
	}

	/// <summary>
	/// アセットバンドルを所持しているか
	/// </summary>
	public static AssetBundle getAssetBundle( string key )
	{
		if( !isAssetBundle( key ) )
		{
			return null;
		}
		else
		{
			return _assetBundleList[key];
		}
	}

	private static bool isAssetBundle( string key )
	{
		// A key mapped to null counts as absent for both set and get.
		return ( _assetBundleList.ContainsKey( key ) && ( _assetBundleList[key] != null ) );
	}
}
