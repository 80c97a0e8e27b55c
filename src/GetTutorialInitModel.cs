/*
 * Turns the tutorial-init API response into typed data and back. DeSerialize reads an asset bundle
 * URL, a nested scenario object and three master-data lists (card, character, skill) from a JSON
 * dictionary. Serialize rebuilds a dictionary under the same keys. Each scenario entry is read
 * through createGetTutorialInitScenairoModelAndDeSerialize, which wraps it in a
 * GetTutorialInitScenairoModel. All properties have private setters, so only DeSerialize fills
 * them, and Serialize expects DeSerialize to have run first with non-null input.
 * TutorialManager.setScenarioCache rebuilds this model from cached JSON and looks scenarios up by
 * their count key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアル初期化なモデルクラス
/// </summary>
public class GetTutorialInitModel : Model {

    /// <summary>
    /// アセットバンドルのURL置き場
    /// </summary>
    public string _assetBundleUrl {
        private set;
        get;
    }

    /// <summary>
    /// シナリオデータ置き場
    /// </summary>
    public Dictionary<string, GetTutorialInitScenairoModel> _scenarioList {
        // After DeSerialize this holds all 21 SCENARIO_LIST_COUNT keys, whether or not the JSON
        // contained each entry.
        private set;
        get;
    }

    /// <summary>
    /// カードマスターデータ置き場
    /// </summary>
    public List<Dictionary<string, object>> _cardMaster {
        // Each element is one master row as parsed from JSON; nothing in this class checks its
        // fields.
        private set;
        get;
    }

    /// <summary>
    /// キャラマスターデータ置き場
    /// </summary>
    public List<Dictionary<string, object>> _characterMaster {
        private set;
        get;
    }

    /// <summary>
    /// カードスキルマスターデータ
    /// </summary>
    public List<Dictionary<string, object>> _skillMaster {
        private set;
        get;
    }

    /// <summary>
    /// 新人チュータリアルの初期化DeSerialize
    /// </summary>
    /// API_INDEX_060_GAME_TUTORIAL_INIT.md
    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        // With null input nothing is assigned, so every property keeps its previous value (null on
        // a fresh instance), and a later Serialize would then throw on the null collections.
        if (jsonObj != null) {
            _assetBundleUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.ASSET_BUNDLE_URL);

            // d01 is the nested scenario object; each of the 21 lookups below reads one child of
            // it by count key.
            Dictionary<string, object> d01 = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST);

            // Each call returns a new model even when the child is absent; if the lookup gives
            // null, the model's DeSerialize skips it, leaving a null URL and directory and
            // scenario number 0.
            GetTutorialInitScenairoModel model01 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT01);
            GetTutorialInitScenairoModel model02 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT02);
            GetTutorialInitScenairoModel model03 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT03);
            GetTutorialInitScenairoModel model04 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT04);
            GetTutorialInitScenairoModel model05 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT05);
            GetTutorialInitScenairoModel model06 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT06);
            GetTutorialInitScenairoModel model07 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT07);
            GetTutorialInitScenairoModel model08 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT08);
            GetTutorialInitScenairoModel model09 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT09);
            GetTutorialInitScenairoModel model10 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT10);
            GetTutorialInitScenairoModel model11 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT11);
            GetTutorialInitScenairoModel model12 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT12);
            GetTutorialInitScenairoModel model13 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT13);
            GetTutorialInitScenairoModel model14 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT14);
            GetTutorialInitScenairoModel model15 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT15);
            GetTutorialInitScenairoModel model16 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT16);
            GetTutorialInitScenairoModel model17 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT17);
            GetTutorialInitScenairoModel model18 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT18);
            GetTutorialInitScenairoModel model19 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT19);
            GetTutorialInitScenairoModel model20 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT20);
            GetTutorialInitScenairoModel model21 = createGetTutorialInitScenairoModelAndDeSerialize(d01, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT21);

            // Add throws ArgumentException on a repeated key, so the 21 SCENARIO_LIST_COUNT
            // constants must stay distinct; adding a scenario needs a new constant, a new read
            // above and a new Add here.
            Dictionary<string, GetTutorialInitScenairoModel> scenarioDic = new Dictionary<string, GetTutorialInitScenairoModel>();

            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT01, model01);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT02, model02);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT03, model03);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT04, model04);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT05, model05);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT06, model06);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT07, model07);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT08, model08);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT09, model09);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT10, model10);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT11, model11);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT12, model12);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT13, model13);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT14, model14);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT15, model15);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT16, model16);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT17, model17);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT18, model18);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT19, model19);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT20, model20);
            scenarioDic.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT21, model21);
            
            // If any Add above throws, this line is never reached and _scenarioList keeps its old
            // value rather than a partly filled dictionary.
            _scenarioList = scenarioDic;

            // The three master lists are stored exactly as JsonObject returns them, with no
            // further checks.
            _cardMaster = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.CARD_MASTER);
            _characterMaster = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.CHARACTER_MASTER);
            _skillMaster = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.SKILL_MASTER);
        }
    }

    /// <summary>
    /// 新人チュータリアルの初期化時のSerialize
    /// </summary>
    /// API_INDEX_060_GAME_TUTORIAL_INIT.md
    public override Dictionary<string, object> Serialize() {
        // Serialize uses the same keys that DeSerialize reads; each scenario is turned back into a
        // dictionary by its own Serialize.
        Dictionary<string, object> scenarioDic = new Dictionary<string, object>();

        foreach (KeyValuePair<string, GetTutorialInitScenairoModel> kvp in _scenarioList) {
            scenarioDic.Add(kvp.Key, kvp.Value.Serialize());
        }

        // The lists are new List<object> instances, but the row dictionaries inside are the same
        // references, so editing a row in the output also changes this model's data.
        List<object> cardMasterList = new List<object>();

        foreach (Dictionary<string, object> dic in _cardMaster) {
            cardMasterList.Add(dic);
        }

        List<object> charaMasterList = new List<object>();

        foreach (Dictionary<string, object> dic in _characterMaster) {
            charaMasterList.Add(dic);
        }

        List<object> skillMasterList = new List<object>();

        foreach (Dictionary<string, object> dic in _skillMaster) {
            skillMasterList.Add(dic);
        }

        // By this point every collection property was non-null, because a null one makes its
        // foreach throw; _assetBundleUrl may still be null and is added as it is.
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.ASSET_BUNDLE_URL, _assetBundleUrl);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST, scenarioDic);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.CARD_MASTER, cardMasterList);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.CHARACTER_MASTER, charaMasterList);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.SKILL_MASTER, skillMasterList);

        return json;
    }

    /// <summary>
    /// GetTutorialInitScenairoModelのインスタンス生成とDeSerializeを行う関数
    /// </summary>
    /// <returns>The get tutorial init scenairo model and de serialize.</returns>
    /// <param name="jsonObj">Json object.</param>
    /// <param name="key">Key.</param>
    GetTutorialInitScenairoModel createGetTutorialInitScenairoModelAndDeSerialize(Dictionary<string, object> jsonObj, string key) {
        // The model is created even when the data is absent, so callers always get a non-null
        // instance to put into the scenario dictionary.
        GetTutorialInitScenairoModel model = new GetTutorialInitScenairoModel();
        model.DeSerialize(JsonObject.GetJsonDicForKey(jsonObj, key));

        return model;
    }
}
