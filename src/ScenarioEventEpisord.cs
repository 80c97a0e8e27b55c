/*
 * Reads the event id cached by the event list screen, requests that event's scenarios and builds
 * one button per entry of the first event's "scenario_list". Selecting a button keeps its model,
 * blocks touches and starts the base class's voice download. The changeSceneScenarioExecution
 * override then writes the kept model's scenario URL, resource directory and number into the cache
 * with type EVENT before handing over to the base transition.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// キャラクターエピソード画面、チャプター画面のナビゲーションBarの制御をしているクラス
/// </summary>
public class ScenarioEventEpisord : ScenarioBase {

    /// <summary>
    /// 選択されたボタンのイベントIDを格納
    /// </summary>
    private int _eventId;

    /// <summary>
    /// 選択されたボタンのモデル格納する
    /// </summary>
    private CreateScenarioEventEpisordButton _butonModel;

    /// <summary>
    /// シナリオイベントのビューのパスを指定する処理
    /// </summary>
    protected override string _viewPrefabName {
        get { return DefsClient.NodeInfoViewPrefabPaths.SCENARIO_EVENT_EPISORD_VIEW; }
    }

    /// <summary>
    /// シナリオイベントのボタンのパスを指定する処理
    /// </summary>
    protected override string _buttonPrefabName {
        get { return DefsClient.NodeDataPrefabPaths.SCENARIO_EVENT_EPISORD_BUTTON; }
    }

    /// <summary>
    /// 画面開始時の処理
    /// </summary>
    /// <returns>処理内容</returns>
    public override IEnumerator openScene() {
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();
        // パラメータの作成
        Dictionary<string, object> param = new Dictionary<string, object>();

        // キャッシュからサムネイル情報を受け取る
        int id = (int)Cache.getInstance().get(DefsCache.ScenarioSelect.ID);
        // The cached value is unboxed straight to int, so the event list screen must have stored
        // an int under DefsCache.ScenarioSelect.ID before this screen opens.
        param.Add("id", id);
        ApiResult resultResponse = null;

        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SCENARIO_EVENT_EPISORD_LIST, (_result) => {
            resultResponse = _result;
        }, param));

        // The main menu has already slid in, so a failed request leaves the menu shown over an
        // empty list.
        if (!resultResponse._isSuccess) {
            yield break;
        }

        List<Dictionary<string, object>> json = resultResponse._data.GetListJsonDicForKey("event_list");
        // Only the first element of "event_list" is read; its nested "scenario_list" supplies the
        // buttons.
        _objCreateList.create( CreateNodeInfoList(( json[0].GetListJsonDicForKey("scenario_list") )));
        InitPopup();
        yield return true;
    }

    /// <summary>
    /// チャットノードの選択処理
    /// </summary>
    /// <param name="self">LoadItem</param>
    public override void changeScene(object self) {
        // Kept in a field because changeSceneScenarioExecution reads it later, after the voice
        // download coroutine.
        _butonModel = self as CreateScenarioEventEpisordButton;
        _objPopup.setTouchProtection(true);
        StartCoroutine(voiceDownloadApi());
    }

    /// <summary>
    /// Puts the selected scenario into the cache with type EVENT, so ScenarioExecution later posts
    /// its result with type 3 and routes back by the EVENT branch.
    /// </summary>
    protected override void changeSceneScenarioExecution() {
        setCache(_butonModel._model._scenarioUrl, _butonModel._model._resourcesDir, _butonModel._model._scenarioNo , ScenarioExecution.ScenarioType.EVENT);
        base.changeSceneScenarioExecution();
    }

    protected override Model CreateButtoModel() {
        return new CreateScenarioEventEpisordButtonModel();
    }
}
