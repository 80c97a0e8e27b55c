/*
 * Loads the quest-select banner asset bundle named by a quest model and returns banner sprites
 * from it. load must finish before getSprite, because getSprite depends on the file name that load
 * derives from the URL.
 */
using Common;
using System.Collections;
using UnityEngine;

public class QuestBannerAssetBundleManager : AssetBundleUseBase
{
    public QuestBannerAssetBundleManager() {
    }

    public IEnumerator load(AssetBundleDataKey key, Torrenia.Fc.QuestSelection.QuestModel model)
    {
        this._model = model;
        url = this._model._BannerAsset;
        yield return StartCoroutine(load());
    }
    
    private IEnumerator load()
    {
		AssetBundleDataKey key = AssetBundleDataKey.QuestSelectBanner;
        // The URL is registered in the bundle cache under the banner key before the key's data is
        // read and the file name taken from it.
        AssetBundleCache.setCache(key, url);
        AssetBundleData data = getAssetBundleData(key);
        // The file name is taken from the URL using the combined length of the bundle's top name
        // and number format.
        fileName = StringRelation.substringRight(url, data._topName.Length + data._numberFormat.Length);
		yield return StartCoroutine(load(url, fileName));
	}
	
	public Sprite getSprite(int bannerId)
	{
		AssetBundleDataKey key = AssetBundleDataKey.QuestSelectBanner;
		// The asset name is the bundle's top name followed by bannerId formatted with
		// Defs.NUMBER_FORMAT_QUESTSELECTBANNER_ID.
		return getSprite(key, fileName, getAssetBundleData(AssetBundleDataKey.QuestSelectBanner)._topName + bannerId.ToString(Defs.NUMBER_FORMAT_QUESTSELECTBANNER_ID));
	}

    private Torrenia.Fc.QuestSelection.QuestModel _model;
    
    private string url = string.Empty;
	
	private string fileName = "qb_00001";
}
