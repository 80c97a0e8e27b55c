/*
 * Equipment result model: fills element, rarity and image paths from the equipment master, and
 * gives the equipment resource prefix and atlas sprite names.
 */
using System;
using System.Collections.Generic;
using Torrenia.Fc.Equipment;

public class GachaEquipmentModel : GachaEmitModel
{
    /// <summary>装備品ID</summary>
    public int _equipmentId { get; private set; }

    /// <summary>装備品画像URL</summary>
    public string _equipmentImagePath { get; private set; }

    /// <summary>装備品名画像URL</summary>
    public string _equipmentNameImagePath { get; private set; }

    /// <summary>装備品の場合のリソースファイル接頭辞</summary>
    public override string ResoucesPrefix { get { return "GachaAnim/gacha_gurashu_"; } }

    /// <summary>
    /// The equipment id comes from the same card_id key that cards use; without a master row,
    /// element and rarity stay at 0.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> item)
    {
        _equipmentId = JsonObject.GetIntegerForKey(item, "card_id");

        _level = JsonObject.GetIntegerForKey(item, "level");

        _newFlg = JsonObject.GetIntegerForKey(item, "new_flg") == 0 ? false : true;

        _type = Defs.CardType.Equipment;

        _color = (GachaRarity)Enum.ToObject(typeof(GachaRarity), JsonObject.GetIntegerForKey(item, "color"));

        // 装備品関連
        Dictionary<string, object> masterDataEquipment = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_equipmentId);

        if (masterDataEquipment != null)
        {
            // The element here is the master's company_id, which GetElementText maps through
            // EquipmentElement.
            _element = JsonObject.GetIntegerForKey(masterDataEquipment, "company_id");

            _rarity = JsonObject.GetIntegerForKey(masterDataEquipment, DefsJsonKey.Card.RARITY);

            _equipmentImagePath = JsonObject.GetStringForKey(masterDataEquipment, DefsJsonKey.Equipment.ASSET_URL);

            _equipmentNameImagePath = JsonObject.GetStringForKey(masterDataEquipment, DefsJsonKey.Equipment.EQUIPMENT_NAME_IMAGE_PATH);
        }
    }

    public override Dictionary<string, object> Serialize() { return null; }

    public override string GetElementText() {
        EquipmentElement.Element element = EquipmentElement.getElementType(_element);
        switch (element) {
            case EquipmentElement.Element.INVADE: return "INVADE";
            case EquipmentElement.Element.MIZUKI: return "MIZUKI";
            case EquipmentElement.Element.SMALLGROVE: return "smallgrove";
            default: return string.Empty;
        }
    }

    public override string GetBgName() {
        const string BASE = "gacha_bg_equipment";
        // Unlike cards, only SR and SSR add the element; for example, rarity 40 with SMALLGROVE
        // gives gacha_bg_equipment_SSR_smallgrove, while N and R use one sprite per rarity.
        switch (_rarity) {
            case 10: return BASE + "_N";
            case 20: return BASE + "_R";
            case 30: return BASE + "_SR" + "_" + GetElementText();
            case 40: return BASE + "_SSR" + "_" + GetElementText();
            default: return BASE + "_N";
        }
    }
}
