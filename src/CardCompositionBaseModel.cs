/*
 * Reads the base card's transparent image path from a composition response, taking the card ID
 * from the user card detail inside the response and the path from that card's cached master.
 */
using System.Collections.Generic;

/**
 * カード合成のベースカードモデルクラス
 *
 * @class
 * @extends {Model}
 */
public class CardCompositionBaseModel : Model
{
    //! ベースとなるカード画像のUrl
    public string _cardImagePath { get; private set; }

    /**
     * レスポンスで得たJsonを変数に格納する
     *
     * @override
     * @param {Dictionary< string, object >} item
     */
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null response leaves the path unchanged, which is null on a new model.
        if (item != null) {
            int cardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(item, DefsJsonKey.CardComposition.CardCompositionAnim.USER_CARD_DETAIL), DefsJsonKey.CardComposition.CardCompositionAnim.CARD_ID);

            var master = CacheMasterDataManager.getCardMasterByPrimaryKey(cardId);
            if (master != null)
            {
                _cardImagePath = JsonObject.GetStringForKey(master, DefsJsonKey.Card.CARD_TRANSP_IMAGE_PATH);
            }
            else {
                // Without a master the path is set to empty, so a later load gets an empty path
                // instead of an earlier one.
                Lg.d("マスターデータがありません。");
                this._cardImagePath = string.Empty;
            }
        }
    }

    /**
     * SendParamにAPI通信時に必要な値をセットする
     *
     * @override
     * @return {Dictionary< string, object >}
     */
    public override Dictionary<string, object> Serialize()
    {
        // Builds no request parameters and always returns null.
        return null;
    }
}
