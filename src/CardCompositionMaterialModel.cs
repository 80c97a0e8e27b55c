/*
 * Holds a material card's ID, element and frame rarity, all read from the card master at
 * construction, with the master lookup result used directly.
 */
using Torrenia.Fc.Card;

/**
 * カード合成の合成素材の情報を保持する
 *
 * @class
 */
public class CardCompositionMaterialModel
{
    public CardCompositionMaterialModel(int cardId)
    {
        this._cardId = cardId;
        var master = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(_cardId);
        this._element   = master.Element;
        this._rarity    = CardMasterModel.getThumbnailFrameRarity(master.Rarity);
    }

    //! 素材となるカードのID
    public int _cardId { get; private set; }

    //! 素材となるカードのエレメント
    public CardElement.Element _element { get; private set; }

    //! 素材となるカードのレアリティ
    public CardRarity _rarity { get; private set; }
}
