/*
 * Parses a notice detail text entry: the text, and an alignment keyword mapped to a TextAnchor for
 * CreateNoticeDetailText. Serialize only logs and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;

public class CreateNoticeDetailTextModel : Model
{
    public string _text { get; private set; }
    public TextAnchor _alignment { get; private set; }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _text = JsonObject.GetStringForKey(jsonObj, "text");

        var alignmentString = JsonObject.GetStringForKey(jsonObj, "alignment");

        //文字列のconfigに指定されている文字列からったらアラインメントのセット
        switch (alignmentString)
        {
            // Only these exact strings, trailing colon included, select an anchor; any other value
            // gets MiddleLeft, the same result as "left_text:".
            case "left_text:":
                _alignment = TextAnchor.MiddleLeft;
                break;
            case "right_text:":
                _alignment = TextAnchor.MiddleRight;
                break;
            case "center_text:":
                _alignment = TextAnchor.MiddleCenter;
                break;
            default:
                _alignment = TextAnchor.MiddleLeft;
                break;

        }
    }
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> _returnData = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return _returnData;
    }
}
