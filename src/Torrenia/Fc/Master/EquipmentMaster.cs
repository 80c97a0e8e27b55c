/*
 * Defines the equipment master cache and its record. EquipmentMaster looks records up by equipment
 * id, the key GetMasterKey returns, and EquipmentMasterData copies a Response into read-only
 * properties and then derives LevelMax. Which characters may use an item is carried as three id
 * arrays: by element, by character and by card.
 */
using Torrenia.Fc.Modules.MasterCache;

namespace Torrenia.Fc.Master {
    /// <summary>
    /// 装備マスター
    /// </summary>
    public class EquipmentMaster : FcMasterCache<EquipmentMaster, EquipmentMasterData> {
        /// <summary>
        /// 装備マスターをGetする
        /// </summary>
        /// <param name="equipmentId"></param>
        /// <returns></returns>
        public static EquipmentMasterData GetMasterByEquipmentId(int equipmentId) {
            // Delegates to the base cache; the id must match an EquipmentId the cache stored.
            return GetMaster(equipmentId);
        }

        /// <summary>
        /// Key under which each loaded record is stored.
        /// </summary>
        protected override int GetMasterKey(EquipmentMasterData master) {
            return master.EquipmentId;
        }
    }

    /// <summary>
    /// 装備マスターのデータ
    /// </summary>
    public class EquipmentMasterData {
        /// <summary>
        /// Leaves all properties at their defaults and skips BuildParam, so LevelMax stays 0.
        /// </summary>
        public EquipmentMasterData() { }
        /// <summary>
        /// レスポンスからのデータを作成する
        /// </summary>
        /// <param name="response">レスポンスデータ</param>
        public EquipmentMasterData(EquipmentMasterData.Response response) {
            // Copied first; this is the cache key.
            EquipmentId = response.equipment_id;
            // Unchecked cast into the equipment element enum; unknown numbers are kept as is.
            Element = (Equipment.EquipmentElement.Element)response.element;
            // Rarity drives LevelMax in BuildParam.
            Rarity = response.rarity;
            // Copied unchanged; a null name is not defaulted.
            Name = response.name;
            // Stored only; BuildParam does not read it.
            LimitMaxCount = response.limit_max_cnt;
            // Stat triples of trend, default and max are copied as is, with no check between them.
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
            // Price and CompBaseExp are copied without range checks.
            Price = response.price;
            CompBaseExp = response.comp_base_exp;
            // Raw int flag, not a bool.
            IsMaterial = response.material_flg;
            LevelupType = response.level_up_type;
            // Description and the two text fields are stored unchanged.
            Description = response.description;
            // equipment_asset_url feeds EquipmentCardAssetUrl; the names differ, so renaming
            // either side means updating this line.
            EquipmentCardAssetUrl = response.equipment_asset_url;
            // The three availability arrays are shared with the response, not copied, so edits to
            // one show in the other.
            AvailableCharacterElements = response.available_character_element;
            AvailableCharacterIds = response.available_character_id;
            AvailableCardIds = response.available_card_id;
            // Must follow the Rarity assignment, since LevelMax is derived from Rarity.
            BuildParam();
        }

        /// <summary>装備ID</summary>
        public int EquipmentId { get; private set; }

        /// <summary>装備の名前</summary>
        public string Name { get; private set; }

        /// <summary>装備エレメント</summary>
        public Equipment.EquipmentElement.Element Element { get; private set; }

        /// <summary>レアリティ</summary>
        public int Rarity { get; private set; }

        /// <summary>最大限界突破数</summary>
        public int LimitMaxCount { get; private set; }

        /// <summary>最大レベル</summary>
        public int LevelMax { get; private set; }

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

        /// <summary>合成時の販売価格</summary>
        public int Price { get; private set; }

        /// <summary>素材時の経験値基本量</summary>
        public int CompBaseExp { get; private set; }

        /// <summary>素材可能かどうかのフラグ</summary>
        public int IsMaterial { get; private set; }

        /// <summary>レベルアップのタイプ</summary>
        public int LevelupType { get; private set; }

        /// <summary>Description</summary>
        public string Description { get; private set; }

        /// <summary>装備可能なキャラクタ属性のID一覧</summary>
        public int[] AvailableCharacterElements { get; private set; }

        /// <summary>装備可能なキャラクタ(具体的なキャラID)のID一覧</summary>
        public int[] AvailableCharacterIds { get; private set; }

        /// <summary>装備可能なカード(具体的な)のID一覧</summary>
        public int[] AvailableCardIds { get; private set; }

        /// <summary>装備カードのアセットのURL</summary>
        public string EquipmentCardAssetUrl { get; private set; }

        private void BuildParam() {
            // Uses the same card level calculation and shared limit-break maximum as cards; the
            // item's own LimitMaxCount plays no part.
            LevelMax = CardLevel.getCardMaxLevel(Rarity, Defs.CARD_LIMITBREAK_MAX_COUNT);
        }

        /// <summary>
        /// Mirrors the incoming data field by field; a new field also needs a property and an
        /// assignment in the constructor.
        /// </summary>
        public class Response {
            /// <summary>
            /// Becomes EquipmentId, the cache key.
            /// </summary>
            public int equipment_id;
            public string name;
            /// <summary>
            /// Numeric element, cast by the constructor.
            /// </summary>
            public int element;
            public int rarity;
            public int limit_max_cnt;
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
            public int price;
            public int comp_base_exp;
            /// <summary>
            /// Copied unchanged into IsMaterial.
            /// </summary>
            public int material_flg;
            public int level_up_type;
            public string description;
            /// <summary>
            /// Source of EquipmentCardAssetUrl.
            /// </summary>
            public string equipment_asset_url;
            /// <summary>
            /// Element, character and card id lists are passed through unchanged, null included.
            /// </summary>
            public int[] available_character_element;
            public int[] available_character_id;
            public int[] available_card_id;
        }
    }
}
