using System;
using System.Collections;

using UnityEngine;


public class AssetBundleManager
{
	/// <summary>
	/// アセットバンドルのダウンロード
	/// </summary>
	/// <param name="urlAndVersion">URL and version.</param>
	/// <param name="callback">Callback.</param>
	public static IEnumerator loadAssetBundle( string urlAndVersion, Action<AssetBundle> callback )
	{
		// An empty string skips the download, so the callback is never called.
		if( urlAndVersion != string.Empty )
		{
			// When a copy with this version is already cached, LoadFromCacheOrDownload loads it
			// instead of downloading again.
			int version = ResourceManager.getVersionFromUrl( urlAndVersion );
			WWW www = WWW.LoadFromCacheOrDownload( urlAndVersion, version );

			yield return www;

			// The original reference is kept so the WWW can still be disposed after www is set to
			// null on error.
			WWW download = www;
			www = ( !isWWWError( www ) ) ? www : null;
			// On error the callback receives null. It runs before Dispose, so the bundle is read
			// while the WWW is still alive.
			wwwCallback ( www, callback );
			download.Dispose();
		}
		yield return null;
	}

	/// <summary>
	/// アセットバンドルのダウンロード
	/// ※Bootの文言取得専用
	/// </summary>
	/// <param name="urlAndVersion">URL and version.</param>
	/// <param name="callback">Callback.</param>
	public static IEnumerator loadAssetBundleBootText( string urlAndVersion, Action<AssetBundle> callback )
	{
		// Unlike loadAssetBundle, an empty URL is not checked, the WWW is not disposed, and on
		// error the callback is not called at all.
		int version = ResourceManager.getVersionFromUrl( urlAndVersion );
		WWW www = WWW.LoadFromCacheOrDownload( urlAndVersion, version );

		var controller = new LoadController();
		// The boot loading screen is given a controller wrapping this WWW so it can track the
		// download. finishLoad below runs on both success and error.
		controller.setLoadingModel( www );
		SingletonMonoBehaviour<Loading>.Instance._getBootLoading.setLoadingModel( controller );

		yield return www;

		if( string.IsNullOrEmpty ( www.error ) )
		{
			// ダウンロード成功
			callback( www.assetBundle );
		}
		else
		{
			Lg.d("Error AssetBundle : " + www.error);
		}

		controller.finishLoad();


	}

	/// <summary>
	/// アセットバンドルの読み込みが完了した
	/// </summary>
	private static void wwwCallback( WWW www, Action<AssetBundle> callback )
	{
		AssetBundle assetBundle = ( www == null ) ? null : www.assetBundle;
		callback( assetBundle );
	}

	/// <summary>
	/// エラーの確認
	/// </summary>
	/// <returns><c>true</c>, エラー, <c>false</c> そうではない.</returns>
	/// <param name="www">ダウンロードリソース.</param>
	private static bool isWWWError( WWW www )
	{
		// エラーがあれば表示
		bool isError = !string.IsNullOrEmpty ( www.error );
		if( isError )
		{
			Lg.d("Error AssetBundle : " + www.error);
		}

		return isError;
	}


	/// <summary>
	/// text cache キー生成
	/// </summary>
	/// <returns>The cache text key.</returns>
	/// <param name="key">Key.</param>
	private static string createTextCacheKey( System.Enum key )
	{
		// The key is the TEXT_ASSET_ constant followed by the enum member name, so equal names
		// from different enum types give the same key.
		return ( DefsCache.AssetBundel.TEXT_ASSET_ + key.ToString() );
	}

	public static string createTextCacheKey( Defs.AssetBundleCsvName key )
	{
		return createTextCacheKey( (System.Enum)key );
	}

	public static string createTextCacheKey( Defs.AssetBundleTextName key )
	{
		return createTextCacheKey( (System.Enum)key );
	}

	/// <summary>
	/// キャッシュしているキーを使用して取得するメソッド
	/// </summary>
	/// <param name="key">Key.</param>
	private static TextAsset getCacheTextAsset( System.Enum key )
	{
		// as yields null when nothing is stored under the key or the stored object is not a
		// TextAsset.
		return ( Cache.getInstance().get( createTextCacheKey( key ) ) as TextAsset );
	}

	public static TextAsset getTextAsset( Defs.AssetBundleCsvName key )
	{
		return getCacheTextAsset( key );
	}

	public static TextAsset getTextAsset( Defs.AssetBundleTextName key )
	{
		return getCacheTextAsset( key );
	}

	public static TextAsset getTextAsset( Defs.AssetBundleJsonNameByTutorial key )
	{
		return getCacheTextAsset( key );
	}

	/// <summary>
	/// キャッシュするキーを使用して設定するメソッド
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="bundle">Bundle.</param>
	private static void setCacheText( System.Enum key, string name, AssetBundle bundle )
	{
		// If the bundle has no TextAsset with this name, LoadAsset returns null and that null is
		// stored.
		Cache.getInstance().set( createTextCacheKey( key ), bundle.LoadAsset<TextAsset>( name ) );
	}

	/// <summary>
	/// CSV設定.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="bundle">Bundle.</param>
	public static void setCacheText( Defs.AssetBundleCsvName key, AssetBundle bundle )
	{
		// For example, a member named Foo loads the asset "Foo.csv".
		setCacheText( key, key.ToString() + ".csv", bundle );
	}

	/// <summary>
	/// TEXT設定.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="bundle">Bundle.</param>
	public static void setCacheText( Defs.AssetBundleTextName key, AssetBundle bundle )
	{
		setCacheText( key, key.ToString() + ".txt", bundle );
	}

	/// <summary>
	/// TEXT設定.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="bundle">Bundle.</param>
	public static void setCacheText( Defs.AssetBundleJsonNameByTutorial key, AssetBundle bundle )
	{
		setCacheText( key, key.ToString() + ".json", bundle );
	}
}
