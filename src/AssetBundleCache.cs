/*
 * Maps asset bundle file names to download URLs in one static dictionary that is shared for the
 * whole process. The file name comes from the inherited getFileName, built from the key and an id
 * for lookups and from the key and a URL for stores. The dictionary is read from Cache on first
 * use, and each store that adds or changes an entry writes it back.
 */
using System.Collections.Generic;

using UnityEngine;

public class AssetBundleCache : AssetBundleUseBase
{
	private static Dictionary<string, string> _cacheDictionary = null;

	// バンドルリストの取得
	private static Dictionary<string, string> getCacheDictionary()
	{
		// Cache is read only on the first call. Later calls reuse the static field, so a list
		// replaced in Cache afterwards is not seen.
		if( _cacheDictionary == null )
		{
			object cacheData = Cache.getInstance().get( DefsCache.AssetBundel.ASSET_BUNDLE_LIST_KEY );
			// With nothing stored yet, the list starts empty and reaches Cache only on the first
			// setCache that adds an entry.
			if( cacheData == null )
			{
				_cacheDictionary = new Dictionary<string,string>();
			}
			else
			{
				_cacheDictionary = (Dictionary<string,string>)cacheData;
			}	
		}
		return _cacheDictionary;
	}

	public static string getCacheUrl( AssetBundleDataKey key, int id )
	{
		string fileName = getFileName ( key, id );
		Dictionary<string, string> cacheDic = getCacheDictionary();
		if( 0 < cacheDic.Count && cacheDic.ContainsKey( fileName ) )
		{
			return cacheDic[fileName];
		}

		// An empty string means no cached URL, and AssetBundleManager.loadAssetBundle skips the
		// download for it.
		return string.Empty;
	}
	
	public static void setCache( AssetBundleDataKey key, string url )
	{
		string fileName = getFileName ( key, url );
		Dictionary<string, string> cacheDic = getCacheDictionary();

		// A null or empty URL leaves the dictionary and Cache untouched.
		if( !string.IsNullOrEmpty( url ) )
		{
			bool isChange = true;
			if( !cacheDic.ContainsKey( fileName ) )
			{
				cacheDic.Add( fileName, url );
			}
			else if( cacheDic[fileName] != url )
			{
				cacheDic[fileName] = url; 
			}
			else
			{
				// 要素は変化していない
				isChange = false;
			}

			// Cache is rewritten only on an add or a changed URL, so storing the same URL again
			// costs nothing.
			if( isChange )
			{
				// キャッシュ
				Cache.getInstance().set( DefsCache.AssetBundel.ASSET_BUNDLE_LIST_KEY, cacheDic );
				_cacheDictionary = cacheDic;
			}
		}
	}
}
