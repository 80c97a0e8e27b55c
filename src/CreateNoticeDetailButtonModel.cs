/*
 * Holds the values for a notice detail button. DeSerialize fills the text, category, detail id and
 * action method names from JSON, while the image URL and size rule are set afterwards through
 * setImageUrl and setHeightorWidth. CreateNoticeDetailImageButton reads the URL, type and length
 * to load and size its sprite; Serialize only logs and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Torrenia.Fc;

public class CreateNoticeDetailButtonModel : Model
{
    #region プロパティ
    public string _text { get; private set; }
    public string _category { get; private set; }

    public int _detailId { get; private set; }

    public List<string> _actionNameList { get; private set; }

    public CreateNoticeImageSpecificSize.Type _Type { get { return _type; } }
    public int _Length { get { return _length; } }

    private CreateNoticeImageSpecificSize.Type _type;
    private int _length;

    private string _imageUrl;
    public string _ImageUrl { get { return _imageUrl; } }
    #endregion

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _text = JsonObject.GetStringForKey(jsonObj, "text");
        _category = JsonObject.GetStringForKey(jsonObj, "category");
        _detailId = JsonObject.GetIntegerForKey(jsonObj, "detail_id");

        // Without an "action" key _actionNameList stays null, and the node classes then register
        // no actions.
        if (jsonObj.ContainsKey("action"))
        {
            var actionList = jsonObj["action"] as List<string>;

            _actionNameList = new List<string>();
            foreach (var action in actionList)
            {
                _actionNameList.Add(action);
            }
        }
    }
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> _returnData = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return _returnData;
    }

    public void setImageUrl(string url)
    {
        _imageUrl = url;
    }

    public void setHeightorWidth(string hw, int len)
    {
        _length = len;
        // "W" or "w" picks WIDTH and "H" or "h" picks HEIGHT; any other string, such as "width",
        // gives NONE, and _length is stored in every case.
        switch (hw)
        {
            case "W":
            case "w":
                _type = CreateNoticeImageSpecificSize.Type.WIDTH;
                break;
            case "H":
            case "h":
                _type = CreateNoticeImageSpecificSize.Type.HEIGHT;
                break;
            default:
                _type = CreateNoticeImageSpecificSize.Type.NONE;
                break;
        }

    }
}
