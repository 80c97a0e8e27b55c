/*
 * Loads tutorial image bundles for a scene and returns sprites from them. Each scene's bundle is
 * chosen from DefsTutorial.filterViewExplainAssetBundleNamesByScene. Its enum value times the
 * key's atlas count gives the scene's block of numbers, so load and getTutorialSprite pick
 * matching numbers.
 */
using System.Collections;
using UnityEngine;

public class TutorialAssetBundleManager : AssetBundleUseBase
{
    public TutorialAssetBundleManager() {
    }

    public IEnumerator load()
    {
		yield return StartCoroutine(load(AssetBundleDataKey.TutorialImg, SingletonMonoBehaviour<SceneManager>.Instance._currentScene));
	}
	
	public IEnumerator load(AssetBundleDataKey key, SceneManager.Scenes scene)
	{
		// Scenes without a mapping load nothing.
		if (DefsTutorial.filterViewExplainAssetBundleNamesByScene.ContainsKey(scene))
		{
			DefsTutorial.TutorialImgAssetBundle assetBundleEnum = DefsTutorial.filterViewExplainAssetBundleNamesByScene[scene];
			string assetsName = assetBundleEnum.ToString();
			int count = (int)assetBundleEnum;
			int maxAtlasCnt = getMaxAtlasCnt(key);
			// Example: enum value 2 and atlas count 3 give bundle number 2 * 3 + 1 = 7, the first
			// in that scene's block.
			int num = count * maxAtlasCnt + 1;
			string cacheUrl = AssetBundleCache.getCacheUrl(AssetBundleDataKey.TutorialImg, num);
			// The API loading indicator stays up for the whole bundle download.
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
			yield return StartCoroutine(load(cacheUrl, assetsName));
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
		}
		yield return null;
	}
	
	public Sprite getTutorialSprite(int count, string atlasTargetName)
	{
		AssetBundleDataKey assetBundleDataKey = AssetBundleDataKey.TutorialImg;
		// A positive count is shifted into the current scene's block: count 1, atlas count 3 and
		// enum value 2 give 1 + 3 * 2 = 7, matching load. A count of 0 or less is used unchanged.
		// The current scene must be in the mapping, or the dictionary lookup throws.
		int imgNo = (0 >= count) ? count : (count += getMaxAtlasCnt(assetBundleDataKey) * (int)DefsTutorial.filterViewExplainAssetBundleNamesByScene[SingletonMonoBehaviour<SceneManager>.Instance._currentScene]);
		string fileName = getFileName(assetBundleDataKey, imgNo);
		string assetsName = getAssetsName(assetBundleDataKey, imgNo);
		return getSprite(assetBundleDataKey, fileName, assetsName, atlasTargetName);
	}
}
