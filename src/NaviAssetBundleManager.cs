/*
 * Downloads one navigation bundle, copies all of its sprites into a dictionary keyed by name, and
 * serves them from there. Until load has finished, lookups return null, and they also return null
 * when the URL is empty or no bundle comes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NaviAssetBundleManager : MonoBehaviour
{
    public static readonly string NAVI_DEF = "navi_def";
	public static readonly string NAVI_LOGIN = "navi_login";
    public static readonly string NAVI_SD = "navi_sd";

    /// <summary>
    /// Replaced on each successful load, so sprites from an earlier bundle are dropped.
    /// </summary>
    private Dictionary<string, Sprite> naviImageDic;

	public IEnumerator load(string url)
	{
		AssetBundle assetBundle = null;
		if (!string.IsNullOrEmpty(url))
			yield return StartCoroutine(AssetBundleManager.loadAssetBundle(url, (result) => assetBundle = result));

		if (assetBundle != null) {
			naviImageDic = new Dictionary<string, Sprite> ();

            Sprite[] tmp = assetBundle.LoadAllAssets<Sprite>();
            foreach ( Sprite sp in tmp ) {
                naviImageDic.Add( sp.name, sp );
            }
			 
			// Unload(false) frees the bundle but leaves the loaded sprites alive, so the
			// dictionary entries stay usable.
			assetBundle.Unload(false);
		}

		yield return null;
	}

    public Sprite getNavigationSprite( string atlasName )
    {
        if( naviImageDic != null && naviImageDic.ContainsKey( atlasName ) )
        {
            return naviImageDic[atlasName];
        }

        return null;
    }
}
