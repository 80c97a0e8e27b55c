/*
 * Lists the stages of the quest picked in ScenarioQuest and starts the scenario of the picked
 * stage. openScene reads the quest id from the cache, requests that quest's data and builds
 * buttons only from the stage_list of the first entry in quest_list. changeScene keeps the pressed
 * button and starts a voice download, and changeSceneScenarioExecution later caches that button's
 * scenario settings before the base transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioQuestEpisord : ScenarioBase {
    private CreateScenarioQuestEpisordButton _buttonModel;

    protected override string _viewPrefabName {
        get { return DefsClient.NodeInfoViewPrefabPaths.SCENARIO_QUEST_EPISORD_VIEW; }
    }

    protected override string _buttonPrefabName {
        get { return DefsClient.NodeDataPrefabPaths.SCENARIO_QUEST_EPISORD_BUTTON; }
    }

    public override IEnumerator openScene() {
        // ---------------------------------------------------------
        //クエスト一覧を取得
        SceneManager.Instance.slideInMainMenu();

        Dictionary<string, object> param = new Dictionary<string, object>();
        // The cast needs a boxed int under this key, which ScenarioQuest.changeScene stores before
        // it pushes this scene.
        int id = (int)Cache.getInstance().get(DefsCache.ScenarioSelect.ID);
        param.Add("id", id);
        ApiResult apiResult = null;
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_SCENARIO_QUEST_EPISORD_LIST, (ApiResult result) => { apiResult = result; }, param));
        if(!apiResult._isSuccess) yield break;
        // ---------------------------------------------------------

        _objCreateList.create(CreateNodeInfoList(JsonObject.GetListJsonDicForKey(JsonObject.GetListJsonDicForKey(apiResult._data, "quest_list")[0], "stage_list")));
        InitPopup();
        yield return true;
    }

    public override void changeScene(object self) {
        _buttonModel = self as CreateScenarioQuestEpisordButton;

        _objPopup.setTouchProtection(true);
        StartCoroutine(voiceDownloadApi());
    }

    protected override void changeSceneScenarioExecution() {
        // _buttonModel is set only in changeScene, so this relies on a button having been pressed,
        // and the cache is filled before the base transition runs.
        setCache(_buttonModel._model._scenarioUrl, _buttonModel._model._resourcesDir, _buttonModel._model._scenarioNo, ScenarioExecution.ScenarioType.QUEST);
        base.changeSceneScenarioExecution();
    }

    protected override Model CreateButtoModel() {
        return new CreateScenarioQuestEpisordButtonModel();
    }
}
