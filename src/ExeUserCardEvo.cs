/*
 * Parses the evolution execution response, for either cards or equipment, into the base and
 * evolved ids, their image paths, the base rarity and the material item ids. The type fixed in the
 * constructor picks the JSON keys and master lookups DeSerialize uses. getAnimationName combines
 * that type with the base rarity to name an animator state. Master data for the type must already
 * be cached, since image paths and rarity come from those lookups.
 */
using System.Collections; using System.Collections.Generic; using System.Linq; using System;
using DownloadAssetKeyConst = AssetBundleUseBase.AssetBundleDataKey;

public class ExeUserCardEvo : Model
{
    /// <summary>
    /// カード種別
    /// カードか装備か
    /// </summary>
    private Defs.CardType _cardType;

    /// <summary>
    /// Hold equipment ids when the type is equipment.
    /// </summary>
    public int _baseCardId { get; private set; }
    public int _evoCardId { get; private set; }
    /// <summary>
    /// For cards this is the transparent image path; for equipment it is the asset URL registered
    /// with the asset bundle cache before loading.
    /// </summary>
    public string _baseCardImagePath { get; private set; }
    public string _evoCardImagePath { get; private set; }

    /// <summary>
    /// 使用した素材アイテムid一覧
    /// </summary>
    public List<int> _materialItemList { get; private set; }

    /// <summary>
    /// Stays at the enum's default value if no base master record is found.
    /// </summary>
    private CardRarity _baseRarity;

    public ExeUserCardEvo(Defs.CardType cardType)
    {
        _cardType = cardType;
    }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        // With null input every property keeps its default, including a null material list.
        if (item == null)
        {
            return;
        }

        if (_cardType == Defs.CardType.Card)
        {
            // Reads item[USER_CARD_LIST][BASE_CARD][CARD_ID]; the evolved id comes from EVO_CARD
            // at the same depth.
            _baseCardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(item, DefsJsonKey.Evolve.CardEvolutionAnim.USER_CARD_LIST), DefsJsonKey.Evolve.CardEvolutionAnim.BASE_CARD), DefsJsonKey.Evolve.CardEvolutionAnim.CARD_ID);
            _evoCardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(item, DefsJsonKey.Evolve.CardEvolutionAnim.USER_CARD_LIST), DefsJsonKey.Evolve.CardEvolutionAnim.EVO_CARD), DefsJsonKey.Evolve.CardEvolutionAnim.CARD_ID);

            Dictionary<string, object> baseCardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_baseCardId);
            // If a master record is not cached, its image path stays null and, for the base card,
            // the rarity stays at its default.
            if (baseCardMaster != null)
            {
                _baseCardImagePath = JsonObject.GetStringForKey(baseCardMaster, DefsJsonKey.Card.CARD_TRANSP_IMAGE_PATH);
                _baseRarity = CardMasterModel.getGachaAnimRarity(JsonObject.GetIntegerForKey(baseCardMaster, DefsJsonKey.Card.CardMaster.RARITY));
            }

            Dictionary<string, object> evoCardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_evoCardId);
            if (evoCardMaster != null)
            {
                _evoCardImagePath = JsonObject.GetStringForKey(evoCardMaster, DefsJsonKey.Card.CARD_TRANSP_IMAGE_PATH);
            }
        }
        else
        {
            _baseCardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(item, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST), DefsJsonKey.Equipment.BASE_EQUIPMENT), DefsJsonKey.Equipment.EQUIPMENT_ID);
            _evoCardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(item, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST), DefsJsonKey.Equipment.EVO_EQUIPMENT), DefsJsonKey.Equipment.EQUIPMENT_ID);

            Dictionary<string, object> baseCardMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_baseCardId);
            Dictionary<string, object> evoCardMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_evoCardId);
            if (baseCardMaster != null)
            {
                _baseCardImagePath = JsonObject.GetStringForKey(baseCardMaster, DefsJsonKey.Equipment.ASSET_URL);
                // Equipment rarity is read with the card master's rarity key and mapped the same
                // way as a card's.
                _baseRarity = CardMasterModel.getGachaAnimRarity(JsonObject.GetIntegerForKey(baseCardMaster, DefsJsonKey.Card.CardMaster.RARITY));
            }

            if (evoCardMaster != null)
            {
                _evoCardImagePath = JsonObject.GetStringForKey(evoCardMaster, DefsJsonKey.Equipment.ASSET_URL);
            }
        }

        // Material ids are read with the same keys whichever type is being parsed.
        _materialItemList = new List<int>();
        List<Dictionary<string, object>> mtrlItems = new List<Dictionary<string, object>>();
        mtrlItems = JsonObject.GetListJsonDicForKey(item, DefsJsonKey.Evolve.CardEvolutionAnim.MTRL_ITEM_ID_LIST);
        foreach (Dictionary<string, object> mtrlItem in mtrlItems)
        {
            _materialItemList.Add(JsonObject.GetIntegerForKey(mtrlItem, DefsJsonKey.Evolve.CardEvolutionAnim.ITEM_ID));
        }
    }

    /// <summary>
    /// 再生するアニメーションを用途とレアリティから決定する
    /// </summary>
    /// <returns></returns>
    public string getAnimationName()
    {
        // An unmatched rarity falls back to state 1; e.g. an SR card plays "CardEvolutionAnim3"
        // and an SR equipment plays "EquipmentEvolutionAnim3".
        if (_cardType == Defs.CardType.Card)
        {
            switch (_baseRarity)
            {
                case CardRarity.N: return "CardEvolutionAnim1";
                case CardRarity.R: return "CardEvolutionAnim2";
                case CardRarity.SR: return "CardEvolutionAnim3";
                case CardRarity.SSR: return "CardEvolutionAnim4";
                default: return "CardEvolutionAnim1";
            }
        }
        else
        {
            switch (_baseRarity)
            {
                case CardRarity.N: return "EquipmentEvolutionAnim1";
                case CardRarity.R: return "EquipmentEvolutionAnim2";
                case CardRarity.SR: return "EquipmentEvolutionAnim3";
                case CardRarity.SSR: return "EquipmentEvolutionAnim4";
                default: return "EquipmentEvolutionAnim1";
            }
        }
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    public override Dictionary<string, object> Serialize()
    {
        // 送信データなし
        return null;
    }
}
