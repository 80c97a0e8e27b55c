/*
 * Describes one reward item built from a server response. The constructor maps the type code "I"
 * to Item and "C" to Card and copies the id and name.
 */
using System;

namespace Torrenia.Fc.FlappyCircus
{
    public class RewardItemInfo
    {
        public enum ItemType
        {
            Card = 0,
            Item = 1,
        }

        public class Response
        {
            public string item_type { get; private set; }
            public int item_id { get; private set; }
            public string item_name { get; private set; }
        }

        public RewardItemInfo(Response response)
        {
            // Any other code sets no Type, so it keeps the enum default, Card, the member with
            // value 0.
            switch (response.item_type)
            {
                case "I":
                    this.Type = ItemType.Item;
                    break;
                case "C":
                    this.Type = ItemType.Card;
                    break;
            }

            this.ItemId = response.item_id;         //アイテムID
            this.ItemName = response.item_name;     //アイテム名（日本語）
        }

        public ItemType Type { get; private set; }

        public int ItemId { get; private set; }

        public string ItemName { get; private set; }
    }
}
