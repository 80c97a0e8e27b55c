/*
 * Loads item asset bundles and resolves item sprites, optionally in a frameless or small frameless
 * variant. Loading takes JSON records or id lists and maps each id to an assets name and cache URL
 * via the base class. Ids where either is empty are skipped, and the bundles download one at a
 * time behind the loading indicator. The static getters build a sprite name from the item's assets
 * name plus a variant suffix and read it from the already loaded file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class ItemAssetBundleManager : AssetBundleUseBase
{
    /// <summary>
    /// Selects the sprite variant. Default uses the assets name as is, NotFrame appends _nf and
    /// NotFrameSmall appends _nfs.
    /// </summary>
    public enum ThumbnailType {
        Default,
        NotFrame,
        NotFrameSmall,
    }
    
    /// <summary>
    /// For example, an assets name X requested with NotFrameSmall becomes X_nfs.
    /// </summary>
    private static readonly string _frameKeyStr = "_nf";
    private static readonly string _frameKeyStrSmall = "_nfs";

    public IEnumerator load(AssetBundleDataKey key, List<Dictionary<string, object>> cardJsonObjList)
    {
        // Ids come from the card ID field of each record, and only positive values are kept.
        List<int> cardIdList = cardJsonObjList.Where(j => 0 < JsonObject.GetIntegerForKey(j, DefsJsonKey.Card.ID)).Select(j => JsonObject.GetIntegerForKey(j, DefsJsonKey.Card.ID)).ToList();
        yield return StartCoroutine(load(key, cardIdList, true));
    }

    public IEnumerator load(AssetBundleDataKey key, int id, bool showLoading = true)
    {
        yield return StartCoroutine(load(key, new List<int>() { id }, showLoading));
    }

    public IEnumerator load(AssetBundleDataKey key, List<int> idList, bool showLoading = true)
    {
        if (0 < idList.Count)
        {
            if (showLoading)
            {
                Loading.Instance._getApiLoading.startLoading();
            }

            // Downloads one at a time in list order; repeated ids are not removed.
            foreach (var cardId in idList)
            {
                var assetsName = getAssetsName(key, cardId);
                if (string.IsNullOrEmpty(assetsName))
                {
                    continue;
                }

                var url = AssetBundleCache.getCacheUrl(key, cardId);
                if (string.IsNullOrEmpty(url))
                {
                    continue;
                }

                yield return StartCoroutine(load(url, assetsName));
            }

            if (showLoading)
            {
                Loading.Instance._getApiLoading.endLoading();
            }
        }
        yield return null;
    }

    private static bool isId(int id)
    {
        return 0 < id;
    }

    /// <summary>
    /// The default branch matches Default, so any unlisted enum value falls back to the plain
    /// assets name. The variant name goes in as the third argument and the id, in the item-id
    /// format, as the fourth. The lookup runs only for positive ids.
    /// </summary>
    public static UnityEngine.Sprite getSprite(int itemId, ThumbnailType type = ThumbnailType.Default)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.Item;
        var fileName = getFileName(key, itemId);
        string spriteName;
        switch (type) {
            case ThumbnailType.Default:
                spriteName = getAssetsName(key, itemId);
                break;
            case ThumbnailType.NotFrame:
                spriteName = getAssetsName(key, itemId) + _frameKeyStr;
                break;
            case ThumbnailType.NotFrameSmall:
                spriteName = getAssetsName(key, itemId) + _frameKeyStrSmall;
                break;
            default:
                spriteName = getAssetsName(key, itemId);
                break;
        }

        var spriteAtlasName = itemId.ToString(Defs.NUMBER_FORMAT_ITEM_ID);
        return isId(itemId) ? getSprite(key, fileName, spriteName, spriteAtlasName) : null;
    }
    
     /// <summary>
     /// Returns all sprites under the variant name from the item file; the id is not checked.
     /// </summary>
     public static List<UnityEngine.Sprite> getItemThumbnailSpriteAtlas(int id, ThumbnailType type)
     {
        var key = AssetBundleUseBase.AssetBundleDataKey.Item;
        var fileName = getFileName(key, id);
        string spriteName;
        switch (type) {
            case ThumbnailType.Default:
                spriteName = getAssetsName(key, id);
                break;
            case ThumbnailType.NotFrame:
                spriteName = getAssetsName(key, id) + _frameKeyStr;
                break;
                case ThumbnailType.NotFrameSmall:
                spriteName = getAssetsName(key, id) + _frameKeyStrSmall;
                break;
            default:
                spriteName = getAssetsName(key, id);
                break;
        }
        return getSpriteList(key, fileName, spriteName);
     }
    
     /// <summary>
     /// Returns the assets name, whereas the card and equipment counterparts return the file name.
     /// </summary>
     public static string getItemThumbnailSpriteAtlasName(int id)
     {
        var key = AssetBundleUseBase.AssetBundleDataKey.Item;
        return getAssetsName(key, id);
     }
}
