/*
 * Defines the card master cache and its record. CardMaster looks records up by card id through the
 * shared cache, and CardMasterData copies each field of a Response into read-only properties, then
 * derives LevelMax. The cache keys each record by CardId through GetMasterKey, so lookups and
 * stored records agree only while that property is set from card_id.
 */
using Torrenia.Fc.Modules.MasterCache;
using System;

namespace Torrenia.Fc.Master {
    /// <summary>
    /// カードマスター
    /// </summary>
    public class CardMaster : FcMasterCache<CardMaster, CardMasterData> {
        /// <summary>
        /// カードマスターをGetする
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public static CardMasterData GetMasterByCardId(int cardId) {
            // Delegates to the base cache with the card id as key; what comes back for an unknown
            // id is decided there.
            return GetMaster(cardId);
        }

        /// <summary>
        /// Supplies the key under which the cache stores each record; it must match the id callers
        /// pass to GetMasterByCardId.
        /// </summary>
        protected override int GetMasterKey(CardMasterData master) {
            return master.CardId;
        }
    }

    /// <summary>
    /// カードマスターのデータ
    /// </summary>
    [Serializable]
    public class CardMasterData {
        /// <summary>
        /// Leaves every property at its default and skips BuildParam, so LevelMax stays 0 on
        /// records built this way.
        /// </summary>
        public CardMasterData() { }
        /// <summary>
        /// レスポンスからのデータを作成する
        /// </summary>
        /// <param name="response">レスポンスデータ</param>
        public CardMasterData(Response response) {
            // Copied first; it is the key GetMasterKey returns for this record.
            CardId = response.card_id;
            // The raw int is cast without a range check; a value with no matching member is kept
            // as that number.
            Element = (CardElement.Element)response.element;
            Rarity = response.rarity;
            Cost = response.cost;
            // Strings are copied as references; a null name stays null.
            Name = response.name;
            NameYomi = response.name_yomi;
            // LimitMaxCount is stored but not read by BuildParam, which takes the shared
            // limit-break maximum instead.
            LimitMaxCount = response.limit_max_cnt;
            FriendshipMaxPoint = response.friendship_max_pt;
            // Each stat arrives as a trend, default and max triple and is copied as is, with no
            // check that the default stays under the max.
            AttackTrend = response.attack_trend;
            AttackDef = response.attack_def;
            AttackMax = response.attack_max;
            DefenseTrend = response.defense_trend;
            DefenseDef = response.defense_def;
            DefenseMax = response.defense_max;
            SpeedTrend = response.speed_trend;
            SpeedDef = response.speed_def;
            SpeedMax = response.speed_max;
            TechniqueTrend = response.technique_trend;
            TechniqueDef = response.technique_def;
            TechniqueMax = response.technique_max;
            TechniqueText = response.technique_text;
            EvadeTrend = response.evade_trend;
            EvadeDef = response.evade_def;
            EvadeMax = response.evade_max;
            EvadeText = response.evade_text;
            // Copied as delivered; no range is enforced here.
            CriticalPer = response.critical_per;
            LeaderSkillId = response.leader_skill_id;
            CardSkillId = response.card_skill_id;
            Price = response.price;
            CompBaseExp = response.comp_base_exp;
            CharacterId = response.character_id;
            IsMaterial = response.material_flg;
            // Kept as the raw int flag from the response rather than converted to bool.
            LevelupType = response.level_up_type;
            // The array reference is shared with the response, so changing one array changes the
            // other.
            SkillLvupCardIdList = response.skill_lv_up_card_id_list;
            // Asset URLs are stored as given; nothing here checks or loads them.
            CardHomeBgAssetUrl = response.card_home_bg_asset_url;
            CardFullBodyAssetUrl = response.card_full_body_asset_url;
            CardDetailAssetUrl = response.card_detail_asset_url;
            Base_Card_Id = response.base_card_id;
            // Must come after Rarity is assigned, because LevelMax is derived from it.
            BuildParam();
        }

        /// <summary>カードId</summary>
        public int CardId { get; private set; }

        /// <summary>エレメント</summary>
        public CardElement.Element Element { get; private set; }

        /// <summary>レアリティ</summary>
        public int Rarity { get; private set; }

        /// <summary>コスト</summary>
        public int Cost { get; private set; }

        /// <summary>カード名</summary>
        public string Name { get; private set; }

        /// <summary>ヨミガナ</summary>
        public string NameYomi { get; private set; }

        /// <summary>最大限界突破数</summary>
        public int LimitMaxCount { get; private set; }

        /// <summary>仲良し度の最大値</summary>
        public int FriendshipMaxPoint { get; private set; }

        /// <summary>攻撃の成長値</summary>
        public int AttackTrend { get; private set; }

        /// <summary>攻撃初期値</summary>
        public int AttackDef { get; private set; }

        /// <summary>攻撃最大値</summary>
        public int AttackMax { get; private set; }

        /// <summary>防御の成長値</summary>
        public int DefenseTrend { get; private set; }

        /// <summary>防御の初期値</summary>
        public int DefenseDef { get; private set; }

        /// <summary>防御最大値</summary>
        public int DefenseMax { get; private set; }

        /// <summary>素早さの成長値</summary>
        public int SpeedTrend { get; private set; }

        /// <summary>素早さの初期値</summary>
        public int SpeedDef { get; private set; }

        /// <summary>素早さ最大値</summary>
        public int SpeedMax { get; private set; }

        /// <summary>技の成長値</summary>
        public int TechniqueTrend { get; private set; }

        /// <summary>技の初期値</summary>
        public int TechniqueDef { get; private set; }

        /// <summary>技最大値</summary>
        public int TechniqueMax { get; private set; }

        /// <summary>技概要文</summary>
        public string TechniqueText { get; private set; }

        /// <summary>回避の成長値</summary>
        public int EvadeTrend { get; private set; }

        /// <summary>回避の初期値</summary>
        public int EvadeDef { get; private set; }

        /// <summary>回避最大値</summary>
        public int EvadeMax { get; private set; }

        /// <summary>回避概要分</summary>
        public string EvadeText { get; private set; }

        /// <summary>致命傷確率</summary>
        public int CriticalPer { get; private set; }

        /// <summary>リーダースキルID</summary>
        public int LeaderSkillId { get; private set; }

        /// <summary>カードスキルID</summary>
        public int CardSkillId { get; private set; }

        /// <summary>合成時の販売価格</summary>
        public int Price { get; private set; }

        /// <summary>素材時の経験値基本量</summary>
        public int CompBaseExp { get; private set; }

        /// <summary>キャラクターID</summary>
        public int CharacterId { get; private set; }

        /// <summary>素材可能かどうかのフラグ</summary>
        public int IsMaterial { get; private set; }

        /// <summary>レベルアップのタイプ</summary>
        public int LevelupType { get; private set; }

        /// <summary>スキルレベルアップ可能なカードIDのリスト</summary>
        public int[] SkillLvupCardIdList { get; private set; }

        /// <summary>カードホーム背景のアセットのURL</summary>
        public string CardHomeBgAssetUrl { get; private set; }

        /// <summary>カードのスタート画面のアセットのURL</summary>
        public string CardFullBodyAssetUrl { get; private set; }

        /// <summary>カードの詳しい画面のアセットのURL</summary>
        public string CardDetailAssetUrl { get; private set; }

        /// <summary>基準カードのID</summary>
        public int Base_Card_Id { get; private set; }

        /// <summary>最大レベル</summary>
        public int LevelMax { get; private set; }

        private void BuildParam() {
            // Computes the level cap from Rarity and Defs.CARD_LIMITBREAK_MAX_COUNT; the card's
            // own LimitMaxCount plays no part.
            LevelMax = CardLevel.getCardMaxLevel(Rarity, Defs.CARD_LIMITBREAK_MAX_COUNT);
        }

        /// <summary>
        /// Mirrors the incoming data one field per property; the constructor copies each by hand,
        /// so a new field needs a property and an assignment as well.
        /// </summary>
        public class Response {
            /// <summary>
            /// Read by the constructor into CardId, the cache key.
            /// </summary>
            public int card_id;
            /// <summary>
            /// Numeric element id, cast to CardElement.Element by the constructor.
            /// </summary>
            public int element;
            public int rarity;
            public int cost;
            public string name;
            public string name_yomi;
            public int limit_max_cnt;
            public int friendship_max_pt;
            public int attack_trend;
            public int attack_def;
            public int attack_max;
            public int defense_trend;
            public int defense_def;
            public int defense_max;
            public int speed_trend;
            public int speed_def;
            public int speed_max;
            public int technique_trend;
            public int technique_def;
            public int technique_max;
            public string technique_text;
            public int evade_trend;
            public int evade_def;
            public int evade_max;
            public string evade_text;
            public int critical_per;
            public int leader_skill_id;
            public int card_skill_id;
            public int price;
            public int comp_base_exp;
            public int character_id;
            /// <summary>
            /// Integer flag copied unchanged into IsMaterial.
            /// </summary>
            public int material_flg;
            public int level_up_type;
            /// <summary>
            /// Passed through unchanged, null included.
            /// </summary>
            public int[] skill_lv_up_card_id_list;
            public string card_home_bg_asset_url;
            public string card_full_body_asset_url;
            public string card_detail_asset_url;
            /// <summary>
            /// Becomes Base_Card_Id, the only property whose name keeps the underscore style.
            /// </summary>
            public int base_card_id;
        }
    }
}
