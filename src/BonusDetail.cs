/*
 * Holds one login-bonus reward read from a server dictionary: its send type, master id, count and
 * item categories. The login-bonus views use its helpers to tell card rewards apart from items.
 */
using System.Collections.Generic;

/*ログインボーナスの詳細*/
public class BonusDetail : Model
{
    public BonusDetail()
    { }
    // 送信品のタイプ
    public static readonly string SENDTYPE_ITEM = "I";
    public static readonly string SENDTYPE_CHARA = "C";
    // 送信品のタイプ
    public string _sendType { get; private set; }
    // 送信品のタイプはカード
    public bool _IsSendTypeCard
    {
        get
        {
            // Only SENDTYPE_CHARA ("C") counts as a card; a null or any other type code yields
            // false.
            return string.Equals(_sendType, SENDTYPE_CHARA);
        }
    }
    // 送信するアイテムのマスタid
    public int _sendId { get; private set; }
    // 送信品の数
    public int _num { get; private set; }
    // メインカテゴリ
    public ItemModel.Category _mainCategory { get; private set; }
    // サブカテゴリ
    public ItemModel.SubCategory _subCategory { get; private set; }

    // ログインボーナス詳細をDeserializeする
    public override void DeSerialize(Dictionary<string, object> item)
    {
        // A null dictionary leaves every field at its default value.
        if (item != null)
        {
            _sendType = JsonObject.GetStringForKey(item, DefsJsonKey.GetLoginBonusInfo.SEND_TYPE);
            _sendId = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetLoginBonusInfo.SEND_ID);
            _num = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetLoginBonusInfo.NUM);
            string mainCategory = JsonObject.GetStringForKey(item, DefsJsonKey.GetLoginBonusInfo.MAIN_CATEGORY);
            string subCategory = JsonObject.GetStringForKey(item, DefsJsonKey.GetLoginBonusInfo.SUB_CATEGORY);
            
            // A category string that names no member of the enum falls back to None, so an unknown
            // value still deserializes; e.g. "RECOV" parses to Category.RECOV, while a name the
            // enum lacks gives None.
            if(System.Enum.IsDefined(typeof(ItemModel.Category), mainCategory.ToString()))
            {
                _mainCategory = (ItemModel.Category)System.Enum.Parse(typeof(ItemModel.Category), mainCategory);
            }
            else
            {
                _mainCategory = ItemModel.Category.None;
            }

            // The subcategory follows the same rule, falling back to SubCategory.None.
            if(System.Enum.IsDefined(typeof(ItemModel.SubCategory), subCategory.ToString()))
            {
                _subCategory = (ItemModel.SubCategory)System.Enum.Parse(typeof(ItemModel.SubCategory), subCategory);
            }
            else
            {
                _subCategory = ItemModel.SubCategory.None;
            }
        }
    }

    // ログインボーナス詳細をSerializeする
    public override Dictionary<string, object> Serialize()
    {
        // Only the send type, id and count are written, under the same keys DeSerialize reads; the
        // two categories are not included.
        var json = new Dictionary<string, object>
        {
            {DefsJsonKey.GetLoginBonusInfo.SEND_TYPE,_sendType},
            {DefsJsonKey.GetLoginBonusInfo.SEND_ID,_sendId},
            {DefsJsonKey.GetLoginBonusInfo.NUM,_num}
        };
        return json;
    }

    // カードのマスタIDを取得する
    public int getCardId()
    {
        // Non-card rewards give 0, so a real master id comes back only when _IsSendTypeCard is
        // true.
        return _IsSendTypeCard ? _sendId : 0;
    }
}
