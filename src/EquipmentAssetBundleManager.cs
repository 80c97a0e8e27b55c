/*
 * Loads equipment asset bundles from JSON records or id lists and exposes static getters for
 * equipment thumbnail and detail sprites. The list overload downloads one bundle at a time,
 * waiting on each base-class load coroutine before the next, with the loading indicator around the
 * whole loop. The base class maps each id to an assets name and cache URL, and ids with either
 * empty are skipped. The static getters return null for ids of zero or below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Extensions;

public class EquipmentAssetBundleManager : AssetBundleUseBase
{
    public IEnumerator load(AssetBundleDataKey key, List<Dictionary<string, object>> equipJsonObjList)
    {
        // Keeps records whose EQUIPMENT_ID is positive; repeated ids are passed on and loaded
        // again in turn.
        List<int> equipIdList = equipJsonObjList.Where(j => 0 < JsonObject.GetIntegerForKey(j, DefsJsonKey.Equipment.EQUIPMENT_ID)).Select(j => JsonObject.GetIntegerForKey(j, DefsJsonKey.Equipment.EQUIPMENT_ID)).ToList();
        yield return StartCoroutine(load(key, equipIdList));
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

            // Sequential loading: each download finishes before the next id is resolved, unlike
            // the card manager's parallel WhenAll.
            foreach (var id in idList)
            {
                var assetsName = getAssetsName(key, id);
                if (string.IsNullOrEmpty(assetsName))
                {
                    continue;
                }

				var url = AssetBundleCache.getCacheUrl(key, id);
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

    /// <summary>
    /// The defaults differ between overloads: true for a single id, false for a list.
    /// </summary>
    public void unload(AssetBundleDataKey key, int id, bool unloadAllLoadedObjects = true)
    {
        unload(key, new List<int>() { id }, unloadAllLoadedObjects);
    }

    public void unload(AssetBundleDataKey key, List<int> idList, bool unloadAllLoadedObjects = false)
    {
        if (idList.IsEmpty())
        {
            return;
        }

        foreach (var id in idList)
        {
            var assetsName = getAssetsName(key, id);
            if (string.IsNullOrEmpty(assetsName))
            {
                continue;
            }
			
			// An empty URL is not filtered before unloading, unlike in load.
			var url = AssetBundleCache.getCacheUrl(key, id);
            unload(url, assetsName, unloadAllLoadedObjects);
        }
    }
    
    private static bool isId(int id)
    {
        return 0 < id;
    }

    /// <summary>
    /// Reads EquipmentThumbnail. The atlas comes from getAssetsName and the sprite is named by the
    /// id in the equipment-id format.
    /// </summary>
    public static UnityEngine.Sprite getCardThumbnailSprite(int id)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail;
        var fileName = getFileName(key, id);
        var spriteAltasName = getAssetsName(key, id);
        var spriteName = id.ToString(Defs.NUMBER_FORMAT_EQUIPMENT_ID);
        return isId(id) ? getSprite(key, fileName, spriteAltasName, spriteName) : null;
    }

    public static List<UnityEngine.Sprite> getEquipmentThumbnailSpriteAtlas(int id)
    {
        var key= AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail;
        var fileName = getFileName(key, id);
        var spriteAltasName = getAssetsName(key, id);
        return getSpriteList(key, fileName, spriteAltasName);
    }

    /// <summary>
    /// Returns the file name, not the assets name.
    /// </summary>
    public static string getEquipmentThumbnailSpriteAtlasName(int id)
    {
        var key= AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail;
        return getFileName(key, id);
    }

    /// <summary>
    /// Reads the EquipmentDetail file directly by formatted id, with no atlas level.
    /// </summary>
    public static UnityEngine.Sprite getCardDetailSprite(int id)
    {
        var key = AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail;
        var fileName = getFileName(key, id);
        var spriteName = id.ToString(Defs.NUMBER_FORMAT_EQUIPMENT_ID);
        return isId(id) ? getSprite(key, fileName, spriteName) : null;
    }
}
