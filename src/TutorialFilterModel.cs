/*
 * Holds one page of the tutorial filter, filled from the dictionary that TutorialFilterController
 * builds. Alongside the active flag, text, sprite and page numbers, it derives an image alpha from
 * whether a sprite is present.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルフィルターモデル.
/// </summary>
public class TutorialFilterModel : Model
{
    /// <summary>表示非表示.</summary>
    public bool _setActive { get; private set; }

    /// <summary>説明テキスト.</summary>
    public string _text { get; private set; }

    /// <summary>説明スプライト.</summary>
    public Sprite _sprite { get; private set; }

    /// <summary>説明スプライトのアルファ値.</summary>
    public float _imageExplainAlpha { get; private set; }

    /// <summary>現在のページ.</summary>
    public int _nowPage { get; private set; }

    /// <summary>表示しているページ数.</summary>
    public int _maxPage { get; private set; }

    /// <summary>
    /// デシリアライズ.
    /// </summary>
    /// <param name="jsonObj">Data.</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // A null dictionary leaves every property at its previous value.
        if (jsonObj != null)
        {
            this._setActive = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.Tutorial.TutorialFilter.SET_ACTIVE);
            this._text = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Tutorial.TutorialFilter.TEXT);
            // The sprite is read directly rather than through JsonObject; a missing key or a value
            // of another type gives null.
            this._sprite = (!jsonObj.ContainsKey(DefsJsonKey.Tutorial.TutorialFilter.SPRITE)) ? null : jsonObj[DefsJsonKey.Tutorial.TutorialFilter.SPRITE] as Sprite;
            // The alpha is 1 with a sprite and 0 without, so TutorialFilterView makes an empty
            // image invisible.
            this._imageExplainAlpha = !(this._sprite == null) ? 1f : 0f;
            this._nowPage = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Tutorial.TutorialFilter.NOW_PAGE);
            this._maxPage = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Tutorial.TutorialFilter.MAX_PAGE);
        }
    }

    /// <summary>
    /// シリアライズ.
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
