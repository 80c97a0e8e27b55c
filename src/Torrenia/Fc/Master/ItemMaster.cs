/*
 * Defines the item master cache and its record. ItemMaster looks records up by item id, the key
 * GetMasterKey returns, and ItemMasterData copies a Response, turning the two category strings
 * into enums.
 */
using Torrenia.Fc.Modules.MasterCache;
using System;

namespace Torrenia.Fc.Master {
    /// <summary>
    /// アイテムマスター
    /// </summary>
    public class ItemMaster : FcMasterCache<ItemMaster, ItemMasterData> {
        /// <summary>
        /// アイテムマスターをGetする
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public static ItemMasterData GetMasterByItemId(int itemId) {
            // The id must match an ItemId the cache stored.
            return GetMaster(itemId);
        }

        protected override int GetMasterKey(ItemMasterData master) {
            return master.ItemId;
        }
    }

    /// <summary>
    /// アイテムマスターのデータ
    /// </summary>
    public class ItemMasterData {
        /// <summary>
        /// Leaves both categories at the enum's zero value, which need not be None.
        /// </summary>
        public ItemMasterData() { }
        /// <summary>
        /// レスポンスからのデータを作成する
        /// </summary>
        /// <param name="response">レスポンスデータ</param>
        public ItemMasterData(ItemMasterData.Response response) {
            ItemId = response.item_id;
            Name = response.name;
            ExplanationLong = response.explanation_long;
            ExplanationShort = response.explanation_short;
            UseMax = response.use_max;
            CountName = response.count_name;
            // Enum.IsDefined with a string matches member names exactly, case included, so a
            // numeric or differently cased sub_category falls back to None rather than being
            // parsed.
            if (Enum.IsDefined(typeof(ItemModel.SubCategory), response.sub_category)) {
                // Parse runs only after the name check, so it cannot fail on an unknown name here.
                SubCategory =
                    (ItemModel.SubCategory)Enum.Parse(typeof(ItemModel.SubCategory), response.sub_category);
            } else {
                SubCategory = ItemModel.SubCategory.None;
            }

            // Same rule as the subcategory: only an exact member name is accepted, and as there, a
            // null string makes IsDefined throw an ArgumentNullException.
            if (Enum.IsDefined(typeof(ItemModel.Category), response.main_category)) {
                MainCategory = (ItemModel.Category)Enum.Parse(typeof(ItemModel.Category), response.main_category);
            } else {
                MainCategory = ItemModel.Category.None;
            }
        }

        /// <summary>アイテムのID</summary>
        public int ItemId { get; private set; }

        /// <summary>アイテム名</summary>
        public string Name { get; private set; }

        /// <summary>大カテゴリ</summary>
        public ItemModel.Category MainCategory { get; private set; }

        /// <summary>小カテゴリ</summary>
        public ItemModel.SubCategory SubCategory { get; private set; }

        /// <summary>概要文</summary>
        public string ExplanationShort { get; private set; }

        /// <summary>説明文</summary>
        public string ExplanationLong { get; private set; }

        /// <summary>個数単位</summary>
        public string CountName { get; private set; }

        /// <summary>使用できる最大個数</summary>
        public int UseMax { get; private set; }

        /// <summary>
        /// Categories arrive as text, and the constructor matches them to enum names.
        /// </summary>
        public class Response {
            public int item_id;
            public string name;
            public string sub_category;
            public string main_category;
            public int use_max;
            public string count_name;
            public string explanation_short;
            public string explanation_long;
        }
    }
}
