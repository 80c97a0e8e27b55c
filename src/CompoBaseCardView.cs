/*
 * Shows the composition base card. It sets the panel title from the card and process type and
 * hands the result model to the parameter panel. When a user card is given, it first serializes
 * that card into JSON and reads it back into a thumbnail node model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// カード合成素体系カードビュークラス
/// </summary>
public class CompoBaseCardView : MonoBehaviour
{
    [SerializeField] CompoBaseCardParamView _compoBaseCardParamView;
    [SerializeField] Text _titleText;
    private UserCardModel _UserCardModel;

    public static int _toggleCount;
    public static bool _toggleFlg;

    private UserCardModel _userCardModel
    {
        get
        {
            return this._UserCardModel;
        }

        // Null is ignored, so the one-argument setData keeps the user card set earlier.
        set
        {
            if (null != value)
            {
                this._UserCardModel = value;
            }
        }
    }

    public bool _isCanSelectMaterial { get; private set; }

    public void setTitelText(Defs.CardType cardType, Defs.CompoProcessType processType)
    {
        if (Defs.CardType.Character == cardType)
        {
            // PowerUp picks the strengthening title and every other process type gets the
            // limit-break title; Character cards name a player, other types gear.
            this._titleText.text = (Defs.CompoProcessType.PowerUp == processType) ? "強化する選手" : "限界突破する選手";
        }
        else
        {
            this._titleText.text = (Defs.CompoProcessType.PowerUp == processType) ? "強化するグラシュ" : "限界突破するグラシュ";
        }
    }

    /// <summary>
    /// データを設定.
    /// </summary>
    /// <param name="model">モデルデータ.</param>
    public void setData(CompoBaseCardModel model)
    {
        this.setData(model, null);
    }
    /// <summary>
    /// データを設定.
    /// </summary>
    /// <param name="model">モデルデータ.</param>
    /// <param name="userCardModel">サムネールデータ.</param>
    public void setData(CompoBaseCardModel model, UserCardModel userCardModel)
    {
        this._userCardModel = userCardModel;
        if ( null != this._userCardModel )
        {
            // The serialized user card is wrapped under the thumbnail user card list key, the key
            // the thumbnail node model is then deserialized from.
            Dictionary<string, object> inputJson = new Dictionary<string, object>
            {
                { DefsJsonKey.Thumbnail.USER_CARD_LIST, this._userCardModel.Serialize() }
            };
            CreateThumbnailNodeModel thumbnailModel = new CreateThumbnailNodeModel();
            thumbnailModel.DeSerialize(inputJson);
        }
        this._compoBaseCardParamView.setData(model);
    }
}
