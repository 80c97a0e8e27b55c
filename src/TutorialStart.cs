using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアル開始: the tutorial's data (its scenarios, the masters of its cards) and the JSON bundle
/// that stands in for the server's answers during the tutorial are cached, then the first scenario plays.
/// </summary>
public class TutorialStart : MonoBehaviourBase
{
    /// <summary>
    /// シーンオープン.
    /// </summary>
    /// <returns> The scene.</returns>
    public override IEnumerator openScene()
    {
        //mainMenuを閉じる
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

        //チュートリアル初期化
        ApiResult callback = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_TUTORIAL_INIT, (ApiResult result) =>
        {
            callback = result;
        }));

        GetTutorialInitModel model = new GetTutorialInitModel();
        model.DeSerialize(callback._data);

        //チュートリアル用JSONのアセットバンドル
        AssetBundle bundle = null;
        yield return StartCoroutine(AssetBundleManager.loadAssetBundle(model._assetBundleUrl, (AssetBundle result) =>
        {
            bundle = result;
        }));
        // The JSON texts must be cached before setTutorialCache reads them.
        SingletonMonoBehaviour<TutorialManager>.Instance.setAssetBundleCacheText(bundle);
        bundle.Unload(false);

        SingletonMonoBehaviour<TutorialCache>.Instance.setTutorialCache(callback._data);

        // The tutorial's scenarios play as character scenarios (setScenarioCache sets their character id).
        Cache.getInstance().set(DefsCache.ScenarioExecution.TYPE, ScenarioExecution.ScenarioType.CHARACTER);

        SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
    }
}
