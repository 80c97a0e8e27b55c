/*
 * Loads the asset bundle that holds a recommended card's image and reads its sprite. load(model)
 * keeps the model and its card id, registers the recommend URL in the cache under the
 * GachaRecommend key, and loads the bundle named by that key's top name plus the four-digit id.
 * getSprite(id) then reads the sprite named rec from the bundle for any id it is given.
 */
using System.Collections;
using UnityEngine;

//おすすめガチャの画像を取得するクラス
public class GachadetailRecommendAssetBandleManager : AssetBundleUseBase
{
    #region 基本メソッド

    /// <summary>
    /// LoadImageSprite
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public IEnumerator load(GachaRecommendCardDetailModel model)
    {
        _model = model;
        yield return StartCoroutine(load());
    }

    /// <summary>
    /// LoadImageSprite
    /// </summary>
    /// <returns></returns>
    private IEnumerator load()
    {
        string path = _model._recommendUrl;

        _id = _model._cardId;

        var key = AssetBundleDataKey.GachaRecommend;

        AssetBundleCache.setCache(key, path);

        string name = getAssetBundleData(key)._topName;

        // Card id 42 gives the bundle suffix 0042.
        yield return StartCoroutine(load(path, name + _id.ToString("0000")));
    }

    #endregion

    #region 画像処理

    /// <summary>
    /// スプライトタイプ
    /// </summary>
    public enum SpriteType
    {
        rec,
    }

    /// <summary>
    /// おすすめ画像を取得
    /// </summary>
    public Sprite getSprite(int id)
    {
        var key = AssetBundleDataKey.GachaRecommend;

        string name = getAssetBundleData(key)._topName;

        return getSprite(key, name + id.ToString("0000"), SpriteType.rec.ToString());
    }
    #endregion

    #region メンバー定義

    /// <summary>
    /// Kept from the last load; getSprite takes its id as a parameter and does not read this field.
    /// </summary>
    int _id;

    GachaRecommendCardDetailModel _model;

    #endregion
}
