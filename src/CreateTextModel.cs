/*
 * Reads text, font size and alignment for CreateText from a dictionary such as the one
 * CreateText.createPopupText builds. The alignment word becomes a vertically centred TextAnchor.
 * Serialize returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateTextModel : Model
{
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _text = JsonObject.GetStringForKey(jsonObj, "text");
        _fontSize = JsonObject.GetIntegerForKey(jsonObj, "fontSize");
        string alignment = JsonObject.GetStringForKey(jsonObj, "alignment");
        // Matching is case sensitive, and a null string goes to the default case. So "right" gives
        // MiddleRight, while "Left", null or any other unknown value gives MiddleCenter.
        switch (alignment)
        {
            case "left":
                _alignment = TextAnchor.MiddleLeft;
                break;
            case "right":
                _alignment = TextAnchor.MiddleRight;
                break;
            case "center":
                _alignment = TextAnchor.MiddleCenter;
                break;
            default:
                _alignment = TextAnchor.MiddleCenter;
                break;
        }
    }

    public override Dictionary<string, System.Object> Serialize()
    {
        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return jsonObj;
    }

    public string _text { get; private set; }
    public int _fontSize { get; private set; }
    public TextAnchor _alignment { get; private set; }
}
