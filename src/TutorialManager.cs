/*
 * Singleton that steps the player through the tutorial. It records tutorial completion in player
 * prefs, loads tutorial JSON from asset bundles into TutorialResult objects, remembers the chosen
 * leader character and decides which scene to push next. Scene flow and scenario lookups come from
 * DefsTutorial tables keyed by the current scene. Scenario URLs come from the tutorial-init API
 * result held in TutorialCache, parsed through GetTutorialInitModel. For scenes whose scenario
 * depends on the leader, setLeaderSelectCharaId must run before setScenarioCache, because that
 * lookup uses _leaderSelectCharaId.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.ScenarioCharacter;
using Torrenia.Fc.ScenarioCharacterEpisord;
using UnityEngine;

public class TutorialManager : SingletonMonoBehaviour<TutorialManager> {
    [SerializeField]
    TutorialFilterController _tutorialFilterController;

    [SerializeField]
    TutorialAssetBundleManager _tutorialAssetBundleManager;

    /// <summary>
    /// Ids used by isLeaderIdByList; the list is empty until setChkLeaderCharaIds is called, so
    /// checks return false before then.
    /// </summary>
    List<int> _chkLeaderCharaIds = new List<int>();

    /// <summary>
    /// チュートリアルチェックに送るtutorial_id（そのステップのシーン番号）.
    /// </summary>
    public class TutorialID {
        /// <summary>
        /// The value is the scene enum cast to int, so it follows any change in that enum's
        /// numbering.
        /// </summary>
        public static readonly int SCENARIO_CHARACTER_SELECT = (int)SceneManager.Scenes.ScenarioCharacter;
    }

    public int _leaderSelectCharaId {
        get;
        private set;
    }

    public GetTutorialCharaDetailModel _leaderSelectModel {
        get;
        private set;
    }

    public string _scenarioCount {
        // Set only by setScenarioCache when the init data has the key; changeSceneNextTutorial
        // uses it to pick the scene after a scenario.
        private set;
        get;
    }

    public void destroyByTutorialClear() {
        // Before the tutorial is marked clear, this call leaves the object alive.
        if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear) {
            Destroy(gameObject);
        }
    }

    void setPlayerPrefsTutorialClearKey() {
        EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.TUTORIAL_CLEAR, DefsTutorial.END_KEY.ToString());
    }

    public void executionTutorialEnd() {
        setPlayerPrefsTutorialClearKey();
    }

    public void delPlayerPrefsTutorialEndKey() {
        PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.TUTORIAL_CLEAR.ToString());
        // Clears both the stored key and SceneManager's own clear state, so the two agree
        // afterwards.
        SingletonMonoBehaviour<SceneManager>.Instance.delTutorialClearKey();
    }

    public TutorialResult requestTextAsset(Defs.AssetBundleJsonNameByTutorial key) {
        TextAsset textAsset = AssetBundleManager.getTextAsset(key);
        // Stays null when AssetBundleManager has no text asset for the key, so callers must check
        // the result before use.
        TutorialResult result = null;

        if (textAsset != null) {
            result = new TutorialResult();
            result.DeSerialize(textAsset.text);
        }

        return result;
    }

    public void setAssetBundleCacheText(AssetBundle bundle) {
        // For each asset, the bundle is registered under the first enum key whose name plus the
        // JSON extension occurs in the asset name; break stops checking further keys for that
        // asset, and assets matching no key are ignored.
        foreach (string assetName in bundle.GetAllAssetNames()) {
            foreach (Defs.AssetBundleJsonNameByTutorial key in System.Enum.GetValues(typeof(Defs.AssetBundleJsonNameByTutorial))) {
                if (isAssetBundleJsonName(assetName, key)) {
                    AssetBundleManager.setCacheText(key, bundle);
                    break;
                }
            }
        }
    }

    bool isAssetBundleJsonName(string name, Defs.AssetBundleJsonNameByTutorial key) {
        // Counts a match only at an index after the first character: index 7 returns true, while 0
        // or -1 return false.
        return name.IndexOf(key.ToString() + Defs.AssetBundleJsonExtension) > 0 ? true : false;
    }

    public void setLeaderSelectCharaId(int charaId) {
        _leaderSelectCharaId = charaId;

        Dictionary<string, object> dic = SingletonMonoBehaviour<TutorialCache>.Instance.getGetTutorialCharaCache();
        // The character list is rebuilt from the cached tutorial character response on every call.
        GetTutorialCharaModel model = new GetTutorialCharaModel(dic);

        // The first detail model with a matching id is used; if none matches, _leaderSelectModel
        // keeps its previous value.
        foreach (GetTutorialCharaDetailModel detailModel in model._selectList) {
            if (detailModel._characterId == _leaderSelectCharaId) {
                _leaderSelectModel = detailModel;
                break;
            }
        }

        // The cache is written only when a model is set, so an id that matches nothing on the
        // first call leaves the cache untouched.
        if (_leaderSelectModel != null) {
            SingletonMonoBehaviour<TutorialCache>.Instance.setLeaderSelectCharaIdCache(_leaderSelectCharaId);
            SingletonMonoBehaviour<TutorialCache>.Instance.setCacheCardExeEvolution();
        }
    }

    public void setChkLeaderCharaIds(List<int> ids) {
        _chkLeaderCharaIds = ids;
    }

    public bool isLeaderIdByList() {
        // Reads the leader id cached in TutorialCache rather than this object's
        // _leaderSelectCharaId field.
        int chkId = SingletonMonoBehaviour<TutorialCache>.Instance.getLeaderSelectCharaIdCache();
        return isLeaderIdByList(chkId, _chkLeaderCharaIds);
    }

    public bool isLeaderIdByList(int chkId) {
        return isLeaderIdByList(chkId, _chkLeaderCharaIds);
    }

    public bool isLeaderIdByList(int chkId, List<int> list) {
        bool isContained = false;

        // Linear search: an empty list gives false, and a null list throws NullReferenceException.
        foreach (int id in list) {
            if (chkId == id) {
                isContained = true;
                break;
            }
        }

        return isContained;
    }

    public void changeSceneNextTutorial() {
        // Order of checks: a finished scenario with a mapped _scenarioCount goes to its scene;
        // otherwise a scene listed in nextScenes refreshes the scenario cache, then moves on;
        // anything else falls back to Title.
        if (SingletonMonoBehaviour<SceneManager>.Instance._currentScene == SceneManager.Scenes.ScenarioExecution &&
            SingletonMonoBehaviour<DefsTutorial>.Instance.nextScenesByScenario.ContainsKey(_scenarioCount)) {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SingletonMonoBehaviour<DefsTutorial>.Instance.nextScenesByScenario[_scenarioCount]);
        } else if (SingletonMonoBehaviour<DefsTutorial>.Instance.nextScenes.ContainsKey(SingletonMonoBehaviour<SceneManager>.Instance._currentScene)) {
            // Runs before pushScene, so the scenario caches are chosen while _currentScene still
            // names the scene being left.
            setScenarioCache();
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SingletonMonoBehaviour<DefsTutorial>.Instance.nextScenes[SingletonMonoBehaviour<SceneManager>.Instance._currentScene]);
        } else {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
        }
    }

    public IEnumerator setActiveFilterViewByInTutorial() {
        // チュートリアル完了後に戻る、チュートリアルカード進化初遭遇シーンの場合はfilterの設定を行う。
        if (!SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear ||
            isSimpleTutorialScenesPlayerPrefsKey(SingletonMonoBehaviour<SceneManager>.Instance._currentScene)) {
            // The asset bundle load finishes before the filter controller is initialised; the
            // condition calls the Scenes overload, which checks the simple-tutorial table with
            // ContainsKey.
            yield return StartCoroutine(_tutorialAssetBundleManager.load());
            _tutorialFilterController.init();
        }

        yield return null;
    }

    public void setSimpleTutorialPlayerPrefsByApiData(SceneManager.Scenes scene) {
        _tutorialFilterController.setSimpleTutorialPlayerPrefsByApiData(scene);
    }

    public void setScenarioCache() {
        string count = string.Empty;
        bool isGetCount = false;

        // The per-scene table is checked first; only scenes missing there fall back to the table
        // keyed by scene and then by leader id, so those scenes need setLeaderSelectCharaId
        // beforehand.
        if (SingletonMonoBehaviour<DefsTutorial>.Instance.scenarioCountsByScenes.ContainsKey(SingletonMonoBehaviour<SceneManager>.Instance._currentScene)) {
            isGetCount = true;
            count = SingletonMonoBehaviour<DefsTutorial>.Instance.scenarioCountsByScenes[SingletonMonoBehaviour<SceneManager>.Instance._currentScene];
        } else if (SingletonMonoBehaviour<DefsTutorial>.Instance.scenarioCountsSelectCharaIdByScenes.ContainsKey(SingletonMonoBehaviour<SceneManager>.Instance._currentScene) &&
            SingletonMonoBehaviour<DefsTutorial>.Instance.scenarioCountsSelectCharaIdByScenes[SingletonMonoBehaviour<SceneManager>.Instance._currentScene].ContainsKey(_leaderSelectCharaId)) {
            isGetCount = true;
            count = SingletonMonoBehaviour<DefsTutorial>.Instance.scenarioCountsSelectCharaIdByScenes[SingletonMonoBehaviour<SceneManager>.Instance._currentScene][_leaderSelectCharaId];
        }

        // 取得判定
        if (isGetCount) {
            // The cached API result is parsed again on every call rather than kept as a model.
            Dictionary<string, object> json = SingletonMonoBehaviour<TutorialCache>.Instance.getTutorialInitApiResult();

            if (json != null) {
                GetTutorialInitModel initModel = new GetTutorialInitModel();
                initModel.DeSerialize(json);

                // ScenarioCharacterView, ScenarioCharacterEpisordのキャッシュ設定。
                if (initModel._scenarioList.ContainsKey(count)) {
                    // GetTutorialInitModel always adds all 21 count keys, so any of them passes
                    // this check even if the JSON lacked that entry; the caches then get a null
                    // URL and directory and scenario number 0.
                    _scenarioCount = count;
                    ScenarioCharacterView.setCache(0);
                    ScenarioCharacterEpisord.setCache(initModel._scenarioList[count]._scenarioUrl, initModel._scenarioList[count]._resourcesDir, initModel._scenarioList[count]._scenarioNo);
                }
            }
        }
    }

    bool isSimpleTutorialScenesPlayerPrefsKey(Defs.PLAYER_PREFS_KEY key) {
        var pref = SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesPlayerPrefsKey
            .Where(d => d.Value == key).Select(d => d.Value).FirstOrDefault();
        return true;
    }

    bool isSimpleTutorialScenesPlayerPrefsKey(SceneManager.Scenes key) {
        return SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesPlayerPrefsKey.ContainsKey(key) ? true : false;
    }
}
