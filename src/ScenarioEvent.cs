/*
 * Fetches the event list from the server when the screen opens and builds one button per entry
 * through the base class's list creator. Pressing a button stores that event's id in the shared
 * cache and pushes the event episode screen, which reads the id back from the same cache key.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// キャラクターエピソード画面、イベント画面のナビゲーションBarの制御をしているクラス
/// </summary>
public class ScenarioEvent : ScenarioBase {

    /// <summary>
    /// シナリオイベントのビューのパスを指定する処理
    /// </summary>
    protected override string _viewPrefabName {
        get { return DefsClient.NodeInfoViewPrefabPaths.SCENARIO_EVENT_VIEW; }
    }

    /// <summary>
    /// シナリオイベントのボタンのパスを指定する処理
    /// </summary>
    protected override string _buttonPrefabName {
        get { return DefsClient.NodeDataPrefabPaths.SCENARIO_EVENT_BUTTON; }
    }

    /// <summary>
    /// 画面開始時処理
    /// </summary>
    /// <returns>コールバック</returns>
    public override IEnumerator openScene() {
        // API結果の受け皿
        ApiResult resultResponse = null;

        // APIを投げシナリオリストを取得する
		yield return StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SCENARIO_EVENT_LIST, (_result) => {
            resultResponse = _result;
        }));

        // On a failed request the coroutine stops before any list is built or the main menu slides
        // in, so the screen stays empty.
        if (!resultResponse._isSuccess)
        {
            yield break;
        }

        // Each element of the server's "event_list" array becomes one button model through
        // CreateNodeInfoList, which builds models via CreateButtoModel.
        _objCreateList.create( CreateNodeInfoList(resultResponse._data.GetListJsonDicForKey("event_list")) );

		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

        yield return true;
    }

    /// <summary>
    /// ボタンイベント
    /// </summary>
    /// <param name="self">LoadItem</param>
    public override void changeScene(object self) {
        // The id must be cached before pushScene, because ScenarioEventEpisord.openScene reads
        // DefsCache.ScenarioSelect.ID as soon as it opens.
        CreateScenarioEventButton createScenarioButton = self as CreateScenarioEventButton;
        // キャッシュにサムネイル情報を設定
        Cache.getInstance().set(DefsCache.ScenarioSelect.ID, createScenarioButton._model._id);
        // 遷移先の画面を指定
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.ScenarioEventEpisord );
    }

    /// <summary>
    /// The base class calls this for each list entry, so every button on this screen gets a
    /// CreateScenarioEventButtonModel.
    /// </summary>
    protected override Model CreateButtoModel() {
        return new CreateScenarioEventButtonModel();
    }

}
