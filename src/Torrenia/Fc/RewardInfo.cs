/*
 * Turns received reward data into read-only objects. A group holds a title, a received flag and an
 * array of items. Each item is converted from its response, with a one-letter type code mapped
 * onto ItemType.
 */
using System.Linq;
using UnityEngine;

namespace Torrenia.Fc
{
    /// <summary>
    /// 報酬グループ
    /// </summary>
    public class RewardGroupInfo
    {
        public RewardGroupInfo(Response response)
        {
            Title = response.title;
            IsGet = response.is_get;
            // Each response element becomes a RewardItemInfo in the same order. A null reward
            // array makes Select throw ArgumentNullException.
            Rewards = response.reward.Select(x => new RewardItemInfo(x)).ToArray();
        }

        /// <summary>
        /// 熟練度の名前
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 報酬受け取り済みかどうか
        /// </summary>
        public bool IsGet { get; private set; }

        /// <summary>
        /// アイテム報酬
        /// </summary>
        public RewardItemInfo[] Rewards { get; private set; }

        /// <summary>
        /// メッセージ受信用クラス
        /// </summary>
        public class Response
        {
            /// <summary>
            /// 熟練度の名前
            /// </summary>
            public string title { get; private set; }

            /// <summary>
            /// 報酬受け取り済みかどうか
            /// </summary>
            public bool is_get { get; private set; }

            /// <summary>
            /// アイテム報酬
            /// </summary>
            public RewardItemInfo.Response[] reward { get; private set; }
        }
    }

    /// <summary>
    /// 各熟練度の報酬アイテム
    /// </summary>
    public class RewardItemInfo
    {
        public RewardItemInfo(Response response)
        {
            // ItemInfoに無いのでここでやる
            switch (response.item_type)
            {
                // The codes are case-sensitive, and only "I", "C" and "E" are mapped. Any other
                // value, including null, leaves Type at ItemType's default value.
                case "I":
                    Type = ItemType.Item;
                    break;
                case "C":
                    Type = ItemType.Card;
                    break;
                case "E":
                    Type = ItemType.Equipment;
                    break;
            }

            // The ID and name are copied whatever the type code was.
            ItemId = response.item_id;
            ItemName = response.item_name;
        }

        /// <summary>
        /// アイテムの種別
        /// </summary>
        public ItemType Type { get; private set; }

        /// <summary>
        /// アイテムID
        /// </summary>
        public int ItemId { get; private set; }

        /// <summary>
        /// アイテム名
        /// </summary>
        public string ItemName { get; private set; }

        /// <summary>
        /// メッセージ受信用クラス
        /// </summary>
        public class Response
        {
            /// <summary>
            /// アイテムの種別
            /// </summary>
            public string item_type { get; private set; }

            /// <summary>
            /// アイテムID
            /// </summary>
            public int item_id { get; private set; }

            /// <summary>
            /// アイテム名
            /// </summary>
            public string item_name { get; private set; }
        }
    }
}
