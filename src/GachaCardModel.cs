/*
 * Card result model: reads one pull entry, then fills element, rarity and image paths from the
 * card master data. It also supplies the resource prefix and atlas sprite names that
 * GachaAnimation uses for card results.
 */
using System;
using System.Collections.Generic;

public class GachaCardModel : GachaEmitModel
{
    /// <summary>キャラクターID</summary>
    public int _cardId { get; private set; }

    /// <summary>キャラクター画像URL(透過)</summary>
    public string _cardImagePath { get; private set; }

    /// <summary>キャラクター画像URL(ホーム)</summary>
    public string _cardImageHomePath { get; private set; }

    /// <summary>キャラクター画像URL(名前)</summary>
    public string _cardNameImagePath { get; private set; }

    /// <summary>音声URL</summary>
    public string _voiceAssetUrl { get; private set; }

    /// <summary>神楽：登場の本の表記部分</summary>
    public override string ResoucesPrefix { get { return "GachaAnim/gacha_"; } }

    /// <summary>
    /// Reads card_id, level, new_flg and color from the entry, where any non-zero new_flg counts as
    /// true and color is cast to GachaRarity. Without a master row for the card id, element and
    /// rarity stay 0 and the paths stay null.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        _cardId = JsonObject.GetIntegerForKey(item, "card_id");

        _level = JsonObject.GetIntegerForKey(item, "level");

        _newFlg = JsonObject.GetIntegerForKey(item, "new_flg") == 0 ? false : true;

        _type = Defs.CardType.Character;

        _color = (GachaRarity)Enum.ToObject(typeof(GachaRarity), JsonObject.GetIntegerForKey(item, "color"));

        // カード関連
        Dictionary<string, object> masterDataCard = CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId);

        if (masterDataCard != null)
        {
            _element = JsonObject.GetIntegerForKey(masterDataCard, DefsJsonKey.Card.ELEMENT);

            _rarity = JsonObject.GetIntegerForKey(masterDataCard, DefsJsonKey.Card.RARITY);

            _cardImagePath = JsonObject.GetStringForKey(masterDataCard, DefsJsonKey.Card.CARD_TRANSP_IMAGE_PATH);

            _cardImageHomePath = JsonObject.GetStringForKey(masterDataCard, DefsJsonKey.Card.CARD_HOME_ASSET_URL);

            _cardNameImagePath = JsonObject.GetStringForKey(masterDataCard, DefsJsonKey.Card.CARD_NAME_IMAGE_PATH);

            _voiceAssetUrl = JsonObject.GetStringForKey(masterDataCard, DefsJsonKey.Card.VOICE_ASSET_URL);
        }
    }

    public override Dictionary<string, object> Serialize() { return null; }

    public override string GetElementText() {
        // Maps the raw element through CardElement; an unlisted element gives an empty string,
        // which then feeds GetBgName and the symbol lookup.
        CardElement.Element element = CardElement.getElementType(_element);
        switch (element) {
            case CardElement.Element.AllRounder: return "all-rounder";
            case CardElement.Element.Fighter: return "fighter";
            case CardElement.Element.Speeder: return "speeder";
            case CardElement.Element.Exp: return "trainer";
            default: return string.Empty;
        }
    }

    public override string GetBgName() {
        string BASE = "gacha_bg_" + GetElementText();
        // Raw master rarities 10, 20, 30 and 40 give _N, _R, _SR and _SSR, and anything else falls
        // back to _N; for example, a Speeder card with rarity 30 gives gacha_bg_speeder_SR.
        switch (_rarity) {
            case 10: return BASE + "_N";
            case 20: return BASE + "_R";
            case 30: return BASE + "_SR";
            case 40: return BASE + "_SSR";
            default: return BASE + "_N";
        }
    }
}
