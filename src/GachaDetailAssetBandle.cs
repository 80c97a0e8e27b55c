/*
 * Loads the asset bundle that holds a draw's detail images and hands out sprites from it.
 * load(model) keeps the model, registers its detail image path in the cache under the GachaDetail
 * key, and then loads the bundle named by that key's top name plus the image id. getMultipleSprite
 * later reads single sprites from a loaded bundle by id and count.
 */
using System.Collections;
using UnityEngine;

public class GachaDetailAssetBandle : AssetBundleUseBase
{
    #region メンバー定義

    GachaInfoModel _model;

    string path = string.Empty;

    #endregion

    #region 基本メソッド

    public IEnumerator load(GachaInfoModel model)
    {
        _model = model;
        yield return StartCoroutine(load());
    }

    private IEnumerator load()
    {
        int id = _model._imageid;
        path   = _model._detailImg;

        var key = AssetBundleDataKey.GachaDetail;

        // The path is registered under the key before that key's bundle data is read for the top
        // name.
        AssetBundleCache.setCache(key, path);

        string name = getAssetBundleData(key)._topName;

        // The id is padded to four digits, so image id 7 gives the suffix 0007, while ids of five
        // or more digits are written in full.
        yield return StartCoroutine(load(path, name + id.ToString("0000")));
    }

    #endregion

    #region 画像処理

    public enum SpriteType
    {
        mbg_
    }

    /// <summary>
    /// ガチャ詳細画像(複数)
    /// </summary>
    /// <returns></returns>
    public Sprite getMultipleSprite(int id, int count)
    {
        var key = AssetBundleDataKey.GachaDetail;

        string name = getAssetBundleData(key)._topName;
        
        // Sprite names are mbg_ plus a two-digit count, so id 12 with count 3 reads mbg_03 from
        // the bundle with suffix 0012.
        return getSprite(key, name + id.ToString("0000"), SpriteType.mbg_.ToString() + count.ToString("00"));
    }

    #endregion
}
