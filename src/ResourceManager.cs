/*
 * Downloads textures by URL and keeps a copy of each on disk under a name derived from the URL and
 * its version. It also records the loaded texture, and a sprite made from it, in
 * ResourceDownlodListManager's in-memory tables. A URL's version is the integer after the last
 * "?v=", and version 1 is assumed when that suffix is absent. The disk name is the uppercase hex
 * SHA-512 of the base URL rejoined with "?v=" and the version, stored in
 * Application.persistentDataPath, so a new version gives a new file. Downloading a new version
 * also removes files of lower versions. Banner images bypass this cache, and getSprite returns
 * only what has already been loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/**
 * リソース管理クラス
 */
public class ResourceManager
{
    #region Constants

    /// <summary>
    /// キャッシュ時のバージョン付加キー（この文字列以降はバージョンとして扱う）
    /// </summary>
    private static readonly string VERSION_CACHE_KEY = "?v=";

    #endregion


    #region Static Util Methods

    /// <summary>
    /// URL文字列（version付き）から純粋なURLを取得する
    /// </summary>
    /// <returns>The url sub string cache version.</returns>
    /// <param name="urlAndVersion">URLとバージョンを含んだ文字列.</param>
    public static string getUrlSubStringCacheVersion(string urlAndVersion)
    {
        int position = urlAndVersion.LastIndexOf(VERSION_CACHE_KEY);
        // A key found at position 0 also counts as no version, so the whole string is returned.
        // For example, "a/b.png?v=7" becomes "a/b.png".
        if (position <= 0)
        {
            return urlAndVersion;
        }
        return urlAndVersion.Substring(0, position);
    }

    /// <summary>
    /// バージョン付きのURLからバージョンを取り出す.バージョン無しの場合は１を返す
    /// </summary>
    /// <returns>The version from URL.</returns>
    /// <param name="url">URL.</param>
    public static int getVersionFromUrl(string url = "")
    {
        // Null or empty input yields version 1 without searching.
        int position = string.IsNullOrEmpty(url) ? 0 : url.LastIndexOf(VERSION_CACHE_KEY);
        if (position <= 0)
        {
            return 1;
        }

        // The text after the key must parse as an Int32, or Int32.Parse throws. For example,
        // "x.png?v=12" gives 12.
        return Int32.Parse(url.Substring(position + VERSION_CACHE_KEY.Length));
    }

    #endregion


    //////////////////////////////////////////////////////////////////////
    #region Hash文字列生成メソッド

    /// <summary>
    /// ハッシュ用オブジェクト
    /// </summary>
    private static readonly SHA512 _crypto = SHA512.Create();

    /// <summary>
    /// HASH文字列取得処理
    /// </summary>
    /// <returns>The hash.</returns>
    /// <param name="target">Target.</param>
    private static string getHash(string target)
    {
        byte[] source      = Encoding.UTF8.GetBytes(target);
        byte[] hashValue   = _crypto.ComputeHash(source);
        var    stringBuild = new StringBuilder();

        for (int i = 0; i < hashValue.Length; i++)
        {
            // Each byte becomes two uppercase hex digits, so the 64-byte SHA-512 digest gives a
            // 128-character file name.
            stringBuild.AppendFormat("{0:X2}", hashValue[i]);
        }

        return stringBuild.ToString();
    }

    #endregion
    //////////////////////////////////////////////////////////////////////

    /// <summary>
    /// キャッシュの有無確認
    /// </summary>
    /// <value><c>true</c> if has cache; otherwise, <c>false</c>.</value>
    /// <param name="url">URL.</param>
    public static bool hasCache(string url)
    {
        int    version      = getVersionFromUrl(url);
        string baseUrl      = getBaseUrl(url);
        // A URL without a version is checked under version 1, which matches the name loadTexture
        // writes for it.
        string cachePath    = createCachePath(baseUrl, version);
        return System.IO.File.Exists(cachePath);
    }

    /// <summary>
    /// バージョンがキーからバージョンをPositionを取得
    /// </summary>
    /// <returns>The version position from URL.</returns>
    /// <param name="url">URL.</param>
    private static int getVersionPositionFromUrl(string url)
    {
        return url.LastIndexOf(VERSION_CACHE_KEY);
    }

    /// <summary>
    /// URLからバージョン以前の文字列を取得する.
    /// </summary>
    /// <returns>The base URL.</returns>
    /// <param name="url">URL.</param>
    private static string getBaseUrl(string url)
    {
        int position = getVersionPositionFromUrl(url);
        return position < 0 ? url : url.Substring(0, position);
    }


    /// <summary>
    /// 指定バージョンより古いキャッシュファイルを削除する
    /// </summary>
    /// <param name="baseUrl">Base URL.</param>
    /// <param name="version">バージョン.</param>
    private static void downloadFileDeleteByVersion(string baseUrl="", int version=0)
    {
        if (!string.IsNullOrEmpty(baseUrl))
        {
            // Removes versions 0 up to version minus one. For example, version 3 deletes any
            // cached files for versions 0, 1 and 2, and version 0 deletes nothing.
            for (int i = 0; i < version; i++)
            {
                string createdCachePath = createCachePath(baseUrl, i);
                if (System.IO.File.Exists(createdCachePath))
                {
                    System.IO.File.Delete(createdCachePath);
                }
            }
        }
    }

    /// <summary>
    /// URLを作成
    /// </summary>
    /// <returns>The url.</returns>
    /// <param name="baseUrl">Base URL.</param>
    /// <param name="version">バージョン.</param>
    private static string createUrl(string baseUrl, int version)
    {
        return baseUrl + VERSION_CACHE_KEY + version;
    }

    /// <summary>
    /// キャッシュのパスを作る
    /// </summary>
    /// <returns>The cache path.</returns>
    /// <param name="baseUrl">Base URL.</param>
    /// <param name="version">バージョン.</param>
    private static string createCachePath(string baseUrl, int version)
    {
        // For example, base "a.png" with version 2 is hashed from the string "a.png?v=2".
        return Application.persistentDataPath + "/" + getHash(createUrl(baseUrl, version));
    }


    /// <summary>
    /// テクスチャをダウンロードして取得
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="url">URL.</param>
    /// <param name="callback">Callback.</param>
    public static IEnumerator loadTexture(string url, Action<Texture2D> callback = null)
    {
        bool writeCache = false;
        int version = getVersionFromUrl(url);
        string baseUrl = getBaseUrl(url);
        // loadUrl is rebuilt with the version, so an unversioned URL is requested with "?v=1"
        // appended.
        string loadUrl = createUrl(baseUrl, version);
        string cachePath = createCachePath(baseUrl, version);
        if (System.IO.File.Exists(cachePath)) {
            loadUrl = "file://" + cachePath;
        } else {
            writeCache = true;
            // Older versions are removed only on a cache miss, and before the download starts.
            downloadFileDeleteByVersion(baseUrl, version);
        }

        WWW www = null;
        using ( www = new WWW(loadUrl) ) {
            yield return www;

            //エラー処理
            if ( www.error != null ) {
                // On error nothing is written to disk or registered in memory, and the callback
                // receives null.
                if (callback != null) {
                    callback(null);
                }
                yield break;
            }

            // ファイル取得
            if (writeCache) {
                System.IO.File.WriteAllBytes(cachePath, www.bytes);
            }

            // The texture is registered under the caller's original url, not under loadUrl. An
            // existing non-null entry for that url is kept.
            ResourceDownlodListManager.setTexture2DAndSprite(url, www.texture);

            // fn call
            if ( callback != null ) {
                callback(www.texture);
            }
        }
    }

	// バナー広告は AssetsUtility 管理から外す
	public static IEnumerator loadBannerImage( string url, int key, System.Action<byte[], int> callBack, Action<WWW, UnityEngine.Events.UnityAction> receive = null){

		// Banner data is neither cached on disk nor registered in memory. The request is tracked
		// through the loading indicator while it runs.
		WWW www = new WWW(url);
		LoadController controller = new LoadController ();
		controller.setLoadingModel (www);
		Loading.Instance._getFewLoading.setLoadingModel (controller);

		yield return www;

		// On error callBack receives null bytes along with the caller's key. The loading
		// controller is finished only after callBack returns.
		byte[] data = www.error != null ? null : www.bytes;
		callBack (data, key);
		controller.finishLoad ();
	}

	/// <summary>
	/// 画像データの取得（保持している画像から取ってくる）
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name="url">URL.</param>
	public static Sprite getSprite(string url) {
		// Returns only what loadTexture has registered for this exact url string, and null
		// otherwise.
		return ResourceDownlodListManager.getSprite(url);
	}
}
