/*
 * Picks gacha background bundles from a list of emit results, downloads them one after another,
 * and serves the background sprite for a single result. Character backgrounds are keyed by element
 * for cards of rarity exactly 30. Equipment backgrounds are keyed by element for equipment of
 * rarity 30 or more. Both lists are kept free of repeats, and the character list downloads before
 * the equipment list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Extensions;

public class GachaBackgroundAssetBundleManager : AssetBundleUseBase
{
    // ガチャ演出データから背景を生成
    public IEnumerator load(List<GachaEmitModel> emitModelList)
    {
        // For example, two cards of rarity 30 with element 2 plus one card of rarity 20 give [2];
        // the rarity-20 card adds nothing.
        var charaElementList = emitModelList.Where(m => m._type == Defs.CardType.Card && m._rarity == 30).Select(m => m._element).Distinct().ToList();
        var equipCompanyList = emitModelList.Where(m => m._type == Defs.CardType.Equipment && m._rarity >= 30).Select(m => m._element).Distinct().ToList();
        yield return StartCoroutine(load(charaElementList, equipCompanyList));
    }

    private IEnumerator load(List<int> charaList, List<int> equipList)
    {
        // With nothing qualifying, the coroutine exits without the trailing frame yield.
        if (charaList.Count == 0 && equipList.Count == 0)
        {
            yield break;
        }
        foreach (var id in charaList)
        {
            var assetsName = getAssetsName(AssetBundleDataKey.GachaBgChara, id);
            if (string.IsNullOrEmpty(assetsName))
            {
                continue;
            }

            // Only an empty assets name skips an id here; the URL is not checked before loading.
            var url = AssetBundleCache.getCacheUrl(AssetBundleDataKey.GachaBgChara, id);
            yield return StartCoroutine(load(url, assetsName));
        }
        foreach (var id in equipList)
        {
            var assetsName = getAssetsName(AssetBundleDataKey.GachaBgEquip, id);
            if (string.IsNullOrEmpty(assetsName))
            {
                continue;
            }

            var url = AssetBundleCache.getCacheUrl(AssetBundleDataKey.GachaBgEquip, id);
            yield return StartCoroutine(load(url, assetsName));
        }

        yield return null;
    }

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

            var url = AssetBundleCache.getCacheUrl(key, id);
            unload(url, assetsName, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Card results use GachaBgChara and every other type uses GachaBgEquip. The element picks the
    /// file, GetBgName picks the asset, and the sprite name is empty.
    /// </summary>
    public static UnityEngine.Sprite getSprite(GachaEmitModel model)
    {
        var key = model._type == Defs.CardType.Card ? AssetBundleUseBase.AssetBundleDataKey.GachaBgChara : AssetBundleUseBase.AssetBundleDataKey.GachaBgEquip;
        var fileName = getFileName(key, model._element);
        return getSprite(key, fileName, model.GetBgName(), string.Empty);
    }
}
