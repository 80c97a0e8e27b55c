/*
 * Loads the thumbnail, gacha and common sprite atlases once and picks sprites from them by name
 * for the gacha screens. The arrays are filled in Start, so the getters can only find sprites
 * after this singleton's Start has run. The color getters share one rule: Pink and Orange map to
 * their own sprite names, and None or any other color falls back to the blue name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Extensions;

/// <summary>
/// ガチャで使用する画像などのリソースを管理する
/// </summary>
public class GachaResources : SingletonMonoBehaviour<GachaResources>
{
    /// <summary>
    /// 共通要素アイコンまとめ
    /// </summary>
    public Sprite[] _thumbnailSprites { get; private set; }

    /// <summary>
    /// ガチャ画像まとめアトラス
    /// </summary>
    public Sprite[] _gachaSprites { get; private set; }

    /// <summary>
    /// 共通画像まとめアトラス
    /// </summary>
    public Sprite[] _commonSprites { get; private set; }

    void Start ()
    {
        // Each atlas becomes a sprite array that the getters search by name on every call, with no
        // further loading.
        _thumbnailSprites = Common.ClientResourcesLoad.atlasSpriteLoadAll(DefsClient.AtlasPaths.THUMBNAIL_PATH);

        _gachaSprites = Common.ClientResourcesLoad.atlasSpriteLoadAll(DefsClient.AtlasPaths.GACHA_PATH);

        _commonSprites = Common.ClientResourcesLoad.atlasSpriteLoadAll(DefsClient.AtlasPaths.COMMON_PATH);
    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// 表の属性アイコンを取得
    /// </summary>
    /// <param name="element"> 属性の種類</param>
    /// <returns></returns>
    public Sprite getSpriteElement(CardElement.Element element)
    {
        // The element's enum value becomes an int index, which is then turned into the sprite name
        // searched in the thumbnail atlas.
        int _index = (int) element;
        return Common.ClientResourcesLoad.loadFindSprite(_thumbnailSprites, CardElement.getElementTypeToString(_index));      
    }

    /// <summary>
    /// ガチャボタンの画像を取得
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public Sprite getSpriteGachaButton(GachaExecutionButtonModel model)
    {
        // The checks run in the order wallet, set, box, so a draw flagged as both wallet and set
        // gets BTN_PINK.
        string name = DefsClient.GachaSpriteNames.BTN_BLUE;

        if (model._isWallet)
        {
            name = DefsClient.GachaSpriteNames.BTN_PINK;
        }
        else if (model._isSet)
        {
            name = DefsClient.GachaSpriteNames.BTN_ORANGE;
        }
        else if(model._isBox)
        {
            // Box buttons come from the common atlas instead of the gacha atlas: BTN_S_LED while a
            // reset is possible, BTN_SS_GREY while it is not.
            if( model._isBoxReset ){
                name = DefsClient.CommonSpriteNames.BTN_S_LED;
                return Common.ClientResourcesLoad.loadFindSprite(_commonSprites, name);
            } else {
                name = DefsClient.CommonSpriteNames.BTN_SS_GREY;
                return Common.ClientResourcesLoad.loadFindSprite(_commonSprites, name);
            }
        }
        // Draws that are neither wallet, set nor box keep BTN_BLUE from the gacha atlas.
        return Common.ClientResourcesLoad.loadFindSprite(_gachaSprites, name);
    }

    /// <summary>
    /// ガチャの説明ボタンの画像を取得
    /// </summary>
    /// <returns></returns>
    public Sprite getSpriteGachaDetailButton(Torrenia.Fc.Constants.Gacha.ColorId id = Torrenia.Fc.Constants.Gacha.ColorId.None)
    {
        // Any color other than Pink or Orange, including the default None, gives BTN_DETAIL_BLUE.
        string name = DefsClient.GachaSpriteNames.BTN_DETAIL_BLUE;

        if (id == Torrenia.Fc.Constants.Gacha.ColorId.Pink)
        {
            name = DefsClient.GachaSpriteNames.BTN_DETAIL_PINK;
        }
        else if (id == Torrenia.Fc.Constants.Gacha.ColorId.Orange)
        {
            name = DefsClient.GachaSpriteNames.BTN_DETAIL_ORANGE;
        }

        return Common.ClientResourcesLoad.loadFindSprite(_gachaSprites, name);
    }

    /// <summary>
    /// ガチャの項目の画像を取得
    /// </summary>
    /// <returns></returns>
    public Sprite getSpriteKoumoku(Torrenia.Fc.Constants.Gacha.ColorId id = Torrenia.Fc.Constants.Gacha.ColorId.None)
    {
        // The same color rule as the detail button, applied here to the item header sprite.
        string name = DefsClient.GachaSpriteNames.KOUMOKU_BLUE;

        if (id == Torrenia.Fc.Constants.Gacha.ColorId.Pink)
        {
            name = DefsClient.GachaSpriteNames.KOUMOKU_PINK;
        }
        else if (id == Torrenia.Fc.Constants.Gacha.ColorId.Orange)
        {
            name = DefsClient.GachaSpriteNames.KOUMOKU_ORANGE;
        }

        return Common.ClientResourcesLoad.loadFindSprite(_gachaSprites, name);
    }

    /// <summary>
    /// 折線グラフの線の画像を取得
    /// </summary>
    /// <returns></returns>
    public Sprite getSpriteLine(Torrenia.Fc.Constants.Gacha.ColorId id = Torrenia.Fc.Constants.Gacha.ColorId.None)
    {
        // The same color rule again, applied to the line sprite of the line graph.
        string name = DefsClient.GachaSpriteNames.LINE_BLUE;

        if (id == Torrenia.Fc.Constants.Gacha.ColorId.Pink)
        {
            name = DefsClient.GachaSpriteNames.LINE_PINK;
        }
        else if (id == Torrenia.Fc.Constants.Gacha.ColorId.Orange)
        {
            name = DefsClient.GachaSpriteNames.LINE_ORANGE;
        }

        return Common.ClientResourcesLoad.loadFindSprite(_gachaSprites, name);
    }


}
