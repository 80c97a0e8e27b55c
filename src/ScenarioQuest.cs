/*
 * Lists quest scenarios and passes the chosen quest on to the episode list. openScene fetches the
 * quest list from the server, builds one button per entry under "quest_list", and shows the
 * no-choice text only when none were built. changeScene caches the picked button's id, which
 * ScenarioQuestEpisord reads when it opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioQuest : ScenarioBase {
    /// <summary>
    /// 選択がない場合
    /// </summary>
    [SerializeField]
    private Text _isNotText;

    protected override string _viewPrefabName {
        get { return DefsClient.NodeInfoViewPrefabPaths.SCENARIO_QUEST_VIEW; }
    }

    protected override string _buttonPrefabName {
        get { return DefsClient.NodeDataPrefabPaths.SCENARIO_QUEST_BUTTON; }
    }

    public override IEnumerator openScene() {
        // ---------------------------------------------------------
        //クエスト一覧を取得
        ApiResult apiResult = null;
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_SCENARIO_QUEST_LIST, (ApiResult resutl) => { apiResult = resutl; }));
        // On a failed request the coroutine ends here, so the main menu, the list and the
        // empty-state text are left as they were.
        if(!apiResult._isSuccess) yield break;
        // ---------------------------------------------------------

        SceneManager.Instance.slideInMainMenu();
        var list = _objCreateList.create(CreateNodeInfoList(JsonObject.GetListJsonDicForKey(apiResult._data, "quest_list")));

        // With zero built buttons the text is turned on, and with one or more it is turned off.
        bool isNotText = list.Count > 0 ? false : true;

        _isNotText.gameObject.SetActive(isNotText);

        yield return true;
    }

    public override void changeScene(object self) {
        var data = self as CreateScenarioQuestButton;
        Cache.getInstance().set(DefsCache.ScenarioSelect.ID, data._model._id);
        SceneManager.Instance.pushScene(SceneManager.Scenes.ScenarioQuestEpisord);
    }

    protected override Model CreateButtoModel() {
        return new CreateScenarioQuestButtonModel();
    }
}
