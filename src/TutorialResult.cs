/*
 * Parses tutorial JSON text with MiniJSON, keeping the raw text, the top-level object and its
 * result dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialResult {
    public string _json {
        private set;
        get;
    }

    public Dictionary<string, object> _requestJsonObj {
        private set;
        get;
    }

    public Dictionary<string, object> _data;

    public void DeSerialize(string json) {
        if (json != null) {
            _json = json;
            _requestJsonObj = MiniJSON.Json.Deserialize(_json) as Dictionary<string, object>;
            // If the top level of the text is not a JSON object, the as cast gives null before the
            // result lookup.
            _data = JsonObject.GetJsonDicForKey(_requestJsonObj, DefsJsonKey.Api.RESULT);
        }
    }

    bool isMasterDataKey(string key) {
        // Throws NullReferenceException if _data is null, as it is before DeSerialize runs.
        return _data.ContainsKey(key) ? true : false;
    }
}
