/*
 * Holds one present-box entry and builds it from a JSON dictionary. DeSerialize maps the
 * one-letter send_type code to SendType, copies the scalar fields, then builds an ItemInfo and a
 * ThumbnailBaseInfo for the sent object. Cards and equipment get their thumbnail from a new
 * dictionary holding only the sent id, while items hand the whole present JSON to the thumbnail.
 * Every setter is private, so an instance is only filled through DeSerialize.
 */
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Present
{
    public class PresentInfo
    {

        /// <summary>
        /// 送付物の種類
        /// </summary>
        public enum SendType{ ITEM = 1, CARD, EQUIPMENT }


        /// <summary>
        /// プレゼントの種類
        /// </summary>
        public SendType _type { get; private set; }

        /// <summary>
        /// プレゼントごとの識別ID
        /// </summary>
        public int _id { get; private set; }

        /// <summary>
        /// プレゼントするカードやアイテムのID
        /// </summary>
        public int _sendId { get; private set; }
        public int _sendNum { get; private set; }

        /// <summary>
        /// 送信時間
        /// </summary>
        public string _sendTime { get; private set; }
        public string _message { get; private set; }
        public string _title { get; private set; }

        /// <summary>
        /// 受取りの期限 ゲーム内日付 切り捨て 00:00
        /// </summary>
        public string _limitTime { get; private set; }

        /// <summary>
        /// プレゼント受け取り日時（past only） ゲーム内日付 切り捨て 00:00
        /// </summary>
        public string _receiveTime { get; private set; }
        /// <summary>
        /// The scroll item treats 1 as still open (receivable or sellable) and any other value as
        /// already handled.
        /// </summary>
        public int _status { get; private set; }
        /// <summary>
        /// サムネイル情報データ（カードの素材本体）
        /// </summary>
        public Torrenia.Fc.Thumbnail.ThumbnailBaseInfo ThumbnailBaseInfo { get; private set; }

        /// <summary>
        /// Item情報
        /// </summary>
        public ItemInfo ItemInfo { get; private set; }

        /// <summary>
        /// プレゼントアクション名のリスト
        /// ※ 今は使ってない
        /// </summary>
        public System.Collections.Generic.List<string> _actionNameList { get; private set; }

        public void DeSerialize(Dictionary<string, object> jsonObj)
        {
            // Only I, C and E are mapped; any other returned string leaves _type as it was.
            switch (JsonObject.GetStringForKey(jsonObj, "send_type"))
            {
                case "I":
                    _type = SendType.ITEM;
                    break;
                case "C":
                    _type = SendType.CARD;
                    break;
                case "E":
                    _type = SendType.EQUIPMENT;
                    break;
            }
            _id = JsonObject.GetIntegerForKey(jsonObj, "id");
            _sendId = JsonObject.GetIntegerForKey(jsonObj, "send_id");
            _sendNum = JsonObject.GetIntegerForKey(jsonObj, "send_num");
            _sendTime = JsonObject.GetStringForKey(jsonObj, "send_time");
            _message = JsonObject.GetStringForKey(jsonObj, "message");
            _title = JsonObject.GetStringForKey(jsonObj, "title");
            _limitTime = JsonObject.GetStringForKey(jsonObj, "limit_time");
            _receiveTime = JsonObject.GetStringForKey(jsonObj, "receive_time");
            _status = JsonObject.GetIntegerForKey(jsonObj, "status");
            
            ThumbnailBaseInfo = new Thumbnail.ThumbnailBaseInfo();
            // ItemInfo is built from the raw send_type string and send_id read again from the
            // JSON, not from the mapped _type.
            this.ItemInfo = new Torrenia.Fc.ItemInfo(JsonObject.GetStringForKey(jsonObj, "send_type"), JsonObject.GetIntegerForKey(jsonObj, "send_id"));
            //大元の図鑑データを元にカードデータを生成して、サムネイル作成するだけの処理です。
            if (this._type == SendType.CARD)
            {
                // Only the id key goes in, so no other present field reaches the thumbnail; for
                // example send_id 1203 becomes a one-entry dictionary {card id key: 1203}.
                var dictionary = new System.Collections.Generic.Dictionary<string, object>();
                dictionary.Add(DefsJsonKey.Card.CARD_ID, this._sendId);
                ThumbnailBaseInfo.DeSerialize(Torrenia.Fc.Thumbnail.ThumbnailType.Card, dictionary);
            }
            else if (this._type == SendType.EQUIPMENT)
            {
                var dictionary = new System.Collections.Generic.Dictionary<string, object>();
                dictionary.Add(DefsJsonKey.Equipment.EQUIPMENT_ID, this._sendId);
                ThumbnailBaseInfo.DeSerialize(Torrenia.Fc.Thumbnail.ThumbnailType.Equipment, dictionary);
            }
            else
            {
                //アイテムは受け取ったJSONをそのまま渡す
                ThumbnailBaseInfo.DeSerialize(this._type == SendType.CARD ? Torrenia.Fc.Thumbnail.ThumbnailType.Card : Torrenia.Fc.Thumbnail.ThumbnailType.Item, jsonObj);
            }
        }
    }
}
