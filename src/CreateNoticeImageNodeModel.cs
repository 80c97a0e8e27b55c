/*
 * Holds a notice image and its sizing rule for CreateNoticeImageNode: DeSerialize turns a
 * Texture2D under the "image" key into a Sprite, and setHeightorWidth, called separately, records
 * which side the length applies to. Serialize only logs and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Torrenia.Fc;

//通知情報の画像
public class CreateNoticeImageNodeModel : Model
{
    #region プロパティ

    public Sprite _image { get; private set; }
    public CreateNoticeImageSpecificSize.Type _Type { get { return _type; } }
    public int _Length { get { return _length; } }

    private CreateNoticeImageSpecificSize.Type _type;
    private int _length;

    #endregion

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        if (jsonObj.ContainsKey("image"))
        {
            _image = new Sprite();
            var obj = (Texture2D)jsonObj["image"];
            if (obj != null)
            {
                // The sprite covers the whole texture, so a 400x200 texture gives a 400x200 rect,
                // and its pivot is the bottom-left corner (Vector2.zero).
                _image = Sprite.Create(obj, new Rect(0, 0, obj.width, obj.height), Vector2.zero);
            }
            else
            {
                _image = null;
            }
        }
    }
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> _returnData = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return _returnData;
    }

    public void setHeightorWidth(string hw, int len)
    {
        _length = len;
        // Only "W"/"w" and "H"/"h" are recognised; anything else sets NONE.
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
