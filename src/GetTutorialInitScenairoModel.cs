/*
 * Holds one tutorial scenario entry (its URL, resources directory name and scenario number), read
 * from and written back to a JSON dictionary under three fixed keys; GetTutorialInitModel builds
 * one per scenario count key.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetTutorialInitScenairoModel : Model {

    /// <summary>
    /// シナリオモデルURL
    /// </summary>
    public string _scenarioUrl {
        private set;
        get;
    }

    /// <summary>
    /// シナリオモデルResourcesフォルダFileName
    /// </summary>
    public string _resourcesDir {
        private set;
        get;
    }

    /// <summary>
    /// シナリオNo
    /// </summary>
    public int _scenarioNo {
        private set;
        get;
    }

    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        // Null input leaves the URL and directory null and the number 0; setScenarioCache passes
        // exactly these values on for an absent entry.
        if (jsonObj != null) {
            _scenarioUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_URL);
            _resourcesDir = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_DIR);
            _scenarioNo = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_NO);
        }
    }

    public override Dictionary<string, object> Serialize() {
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_URL, _scenarioUrl);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_DIR, _resourcesDir);
        json.Add(DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_NO, _scenarioNo);

        return json;
    }
}
