/*
 * Defines string keys for lookups, grouped into one class per request or screen under the section
 * headings, with nested classes for deeper levels. Each member is a public static readonly string.
 * Its value is set once, when the class's static fields are initialized, and it is not a
 * compile-time constant. So these fields cannot be used as switch case labels or attribute
 * arguments, and code in other assemblies reads the current value instead of a copy fixed at build
 * time. Many classes repeat the same string under different field names, so changing a key in one
 * class leaves the others as they are.
 */
namespace DefsJsonKey {
    /// <summary>
    /// The first blank-line group names the top-level entries. The later groups hold finer field
    /// keys. Many of these strings, such as "card_id", "level" and "rarity", appear again in
    /// RaidBattle with the same text, so the field from either class gives the same lookup.
    /// </summary>
    public class GetUserBattlePlayData {
        public static readonly string USER_BATTLE_CONF = "user_battle_conf";
        /// <summary>
        /// PLAYER_, SUPPORT_ and ENEMY_USER_CARD_LIST differ only in their first word. A caller
        /// picks the side by choosing the field, and the three strings never collide.
        /// </summary>
        public static readonly string PLAYER_USER_CARD_LIST = "player_user_card_list";
        public static readonly string SUPPORT_USER_CARD_LIST = "support_user_card_list";
        public static readonly string ENEMY_USER_CARD_LIST = "enemy_user_card_list";
        public static readonly string CARD_MASTER = "card_master";
        public static readonly string CHARACTER_MASTER = "character_master";
        public static readonly string SKILL_MASTER = "skill_master";

        /// <summary>
        /// Every key in this group starts with "battle_". That prefix keeps it apart from similar
        /// keys elsewhere: BATTLE_CARD_BG_IMG is "battle_card_bg_img", while
        /// RaidBattle.CARD_BG_IMG_PATH is "card_bg_img_path".
        /// </summary>
        public static readonly string BATTLE_CHARA_NAME = "battle_chara_name";
        public static readonly string BATTLE_WIN_SERIF = "battle_win_serif";
        public static readonly string BATTLE_LOSE_SERIF = "battle_lose_serif";
        public static readonly string BATTLE_DRAW_SERIF = "battle_draw_serif";
        public static readonly string BATTLE_CARD_IMG = "battle_card_img";
        public static readonly string BATTLE_CARD_BG_IMG = "battle_card_bg_img";
        public static readonly string BATTLE_BGM_TYPE = "battle_bgm_type";
        public static readonly string BATTLE_PLAYER_NAME = "battle_player_name";
        public static readonly string BATTLE_ENEMY_NAME = "battle_enemy_name";
        public static readonly string BATTLE_NORMAL_DAMAGE = "battle_normal_damage";
        public static readonly string BATTLE_CRITICAL_DAMAGE = "battle_critical_damage";
        public static readonly string BATTLE_BONUS_ELEMENT = "battle_bonus_element";
        public static readonly string BATTLE_RARITY_SUPPORT = "battle_rarity_support";

        /// <summary>
        /// USER_CARD_ID through ADD_DF_CNT have the same strings as the matching RaidBattle fields.
        /// DEF_ORDER and FRIEND_FLG are defined in this class and not in RaidBattle.
        /// </summary>
        public static readonly string USER_CARD_ID = "user_card_id";
        public static readonly string CARD_ID = "card_id";
        public static readonly string LEVEL = "level";
        public static readonly string CARD_SKILL_LEVEL = "card_skill_level";
        public static readonly string LIMIT_BREAK_CNT = "limit_break_cnt";
        public static readonly string ADD_HP_CNT = "add_hp_cnt";
        public static readonly string ADD_AT_CNT = "add_at_cnt";
        public static readonly string ADD_DF_CNT = "add_df_cnt";
        public static readonly string DEF_ORDER = "def_order";
        public static readonly string FRIEND_FLG = "friend_flg";
        public static readonly string RARITY = "rarity";
        public static readonly string ELEMENT = "element";
        /// <summary>
        /// Most stats come as trend/def/max triples: hp, attack, defense, recovery and speed.
        /// Critical has only CRITICAL_DEF. Code that loops over stats by building key names from
        /// these suffixes would find no "critical_trend" or "critical_max" key here.
        /// </summary>
        public static readonly string HP_TREND = "hp_trend";
        public static readonly string HP_DEF = "hp_def";
        public static readonly string HP_MAX = "hp_max";
        public static readonly string ATTACK_TREND = "attack_trend";
        public static readonly string ATTACK_DEF = "attack_def";
        public static readonly string ATTACK_MAX = "attack_max";
        public static readonly string DEFENSE_TREND = "defense_trend";
        public static readonly string DEFENSE_DEF = "defense_def";
        public static readonly string DEFENSE_MAX = "defense_max";
        public static readonly string RECOVERY_TREND = "recovery_trend";
        public static readonly string RECOVERY_DEF = "recovery_def";
        public static readonly string RECOVERY_MAX = "recovery_max";
        /// <summary>
        /// Holds "critical_def". RaidBattle names its critical key CRITICAL_PER, which is
        /// "critical_per". The two strings differ, so code written for one class's data finds
        /// nothing under the other key.
        /// </summary>
        public static readonly string CRITICAL_DEF = "critical_def";
        public static readonly string SPEED_TREND = "speed_trend";
        public static readonly string SPEED_DEF = "speed_def";
        public static readonly string SPEED_MAX = "speed_max";
        public static readonly string LEADER_SKILL_ID = "leader_skill_id";
        public static readonly string CARD_SKILL_ID = "card_skill_id";
        public static readonly string CHARACTER_ID = "character_id";
        public static readonly string CARD_ASSET_URL = "card_asset_url";
        public static readonly string CARD_IMG_PATH = "card_img_path";

        /// <summary>
        /// The contrail keys carry no side prefix. ExeStageBossBattle and RaidBattle use prefixed
        /// forms, for example "player_contrail_color" and "enemy_contrail_color" instead of
        /// "contrail_color".
        /// </summary>
        public static readonly string CONTRAIL_COLOR = "contrail_color";
        public static readonly string CONTRAIL_LEFT = "contrail_left";
        public static readonly string CONTRAIL_RIGHT = "contrail_right";

        public static readonly string CHARA_ASSET_URL = "chara_asset_url";

        /// <summary>
        /// SKILL_ID, SKILL_TYPE, SKILL_NAME and LEVEL_MAX sit next to SKILL_MASTER's group.
        /// LEVEL_MAX is "level_max" and does not clash with the "level" key of LEVEL above.
        /// </summary>
        public static readonly string SKILL_ID = "skill_id";
        public static readonly string SKILL_TYPE = "skill_type";
        public static readonly string SKILL_NAME = "skill_name";
        public static readonly string LEVEL_MAX = "level_max";

        public static readonly string SKILL_ACTION_MASTER = "skill_action_master";
        /// <summary>
        /// From SORT_NUM to SKIP_FLG the keys are plain snake_case words. ID and TEXT are the
        /// generic "id" and "text", the same strings as GetQuestList.QuestList.ID and
        /// FriendListNode.TEXT.
        /// </summary>
        public static readonly string SORT_NUM = "sort_num";
        public static readonly string DIRECTION = "direction";
        public static readonly string DIRECTION_CHARA_ID = "direction_chara_id";
        public static readonly string ACTION_TYPE = "action_type";
        public static readonly string CALCULATE_TYPE = "calculate_type";
        public static readonly string CALCULATE_VALUE = "calculate_value";
        public static readonly string EXECUTE_TIMING = "execute_timing";
        public static readonly string EXECUTE_CNT = "execute_cnt";
        public static readonly string CONDITION_TYPE = "condition_type";
        public static readonly string CONDITION_DETAIL = "condition_detail";
        public static readonly string CONDITION_VALUE = "condition_value";
        public static readonly string BAD = "bad";
        public static readonly string NICE = "nice";
        public static readonly string TITLE = "title";
        public static readonly string CHOICES_ID_LIST = "choices_id_list";
        public static readonly string ID = "id";
        public static readonly string TEXT = "text";
        public static readonly string SKIP_FLG = "skip_flg";

        /// <summary>
        /// PLAYER and ENEMY are the bare words "player" and "enemy". They are not the same as
        /// PLAYER_POINT ("player_point") and ENEMY_POINT further down, so an exact-match lookup
        /// with one never hits the other.
        /// </summary>
        public static readonly string PLAYER = "player";
        public static readonly string ENEMY = "enemy";

        /// <summary>
        /// BONUS_ELEMENT is "bonus_element", not BATTLE_BONUS_ELEMENT's "battle_bonus_element". The
        /// two fields after it are the words "attack" and "speed", not digits like the ELEMENT_
        /// values below.
        /// </summary>
        public static readonly string BONUS_ELEMENT = "bonus_element";
        public static readonly string BONUS_ELEMENT_ATTACK = "attack";
        public static readonly string BONUS_ELEMENT_SPEED = "speed";

        /// <summary>
        /// The element values are digit strings, not integers. A comparison must therefore be
        /// string to string: for example, "1".Equals(1) is false because the argument is a boxed
        /// int, while "1" == "1" is true.
        /// </summary>
        public static readonly string ELEMENT_FIGHTER = "1";
        public static readonly string ELEMENT_SPEEDER = "2";
        public static readonly string ELEMENT_ALLROUNDER = "3";

        // BattleLogic追加内容
        public static readonly string PLAYER_POINT = "player_point";
        /// <summary>
        /// Pairs with PLAYER_POINT under the same heading. The two keys differ only in their first
        /// word.
        /// </summary>
        public static readonly string ENEMY_POINT = "enemy_point";
        public static readonly string PATTAN = "pattan";
    }

    /// <summary>
    /// Nesting sets only the qualified name, for example
    /// GetQuestList.QuestList.StageList.DropList.TYPE; it has no effect on the strings.
    /// QuestList.ID, StageList.ID and DropList.ID are all the same "id", so picking the wrong
    /// level's ID still yields the same key.
    /// </summary>
    public class GetQuestList {
        public static readonly string NORMAL_QUEST = "normal_quest";
        public static readonly string SPECIAL_QUEST = "special_quest";
        public static readonly string OPEN_EVENT_ID = "open_event_id";
        /// <summary>
        /// "name" here is the same string as GetStageBossInfo.NAME, FriendListNode.NAME and
        /// Circle.CircleInfo.CIRCLE_NAME.
        /// </summary>
        public static readonly string NAME = "name";
        public static readonly string QUEST_LIST = "quest_list";
        public static readonly string BANNER_ASSET = "banner_asset";

        public class QuestList {
            public static readonly string ID = "id";
            public static readonly string QUEST_NAME_SERIAL = "quest_name_serial";
            public static readonly string QUEST_NAME = "quest_name";
            /// <summary>
            /// "status" is also the value of StageList.STATUS, RequestRaidBattleList.STATUS and
            /// Circle.ExeApiParam.POSITION_STATUS.
            /// </summary>
            public static readonly string STATUS = "status";
            public static readonly string START_TIME = "start_time";
            public static readonly string END_TIME = "end_time";
            public static readonly string BONUS_LIST = "bonus_list";
            public static readonly string STAGE_LIST = "stage_list";

            public class StageList {
                public static readonly string ID = "id";
                public static readonly string STAGE_NAME_SERIAL = "stage_name_serial";
                public static readonly string STAGE_NAME = "stage_name";
                public static readonly string STAMINA = "stamina";
                public static readonly string STATUS = "status";
                public static readonly string DEGREE = "degree";
                /// <summary>
                /// Both QUEST_SCENARIO_INFO and SCENRIO_INFO hold "quest_scenario_info", so either
                /// name reads the same entry. Change the two together, or code that uses different
                /// names will stop agreeing.
                /// </summary>
                public static readonly string QUEST_SCENARIO_INFO = "quest_scenario_info";
                public static readonly string DROP_LIST = "drop_list";

                public static readonly string SCENRIO_INFO = "quest_scenario_info";
                /// <summary>
                /// SCENARIO_NO, SCENARIO_URL and RESOURCES_DIR have the same strings as
                /// Tutorial.GetTutorialInit's SCENARIO_NO, SCENARIO_URL and SCENARIO_DIR, so a
                /// reader written for one matches the other.
                /// </summary>
                public class QuestScenarioInfo {
                    public static readonly string SCENARIO_NO = "scenario_no";
                    public static readonly string SCENARIO_STATUS = "scenario_status";
                    public static readonly string SCENARIO_URL = "scenario_url";
                    public static readonly string RESOURCES_DIR = "resources_dir";
                }

                /// <summary>
                /// TYPE is "type" and ID is "id". ID gives the same string as the ID fields of the
                /// two enclosing levels.
                /// </summary>
                public class DropList {
                    public static readonly string TYPE = "type";
                    public static readonly string ID = "id";
                }
            }
        }
    }

    //-------------------------------------------------------------
    // クエスト
    //-------------------------------------------------------------

    // クエストを実行するための事前情報取得リクエスト
    public class ExeReadyQuest {
        /// <summary>
        /// USER_QUEST_ID appears only in this class. USER_QUEST_PLAY_CONF, BEFORE_DEGREE and
        /// QUEST_BG_IMG below repeat in GetQuestPlayData with identical strings.
        /// </summary>
        public static readonly string USER_QUEST_ID = "user_quest_id";
        public static readonly string BEFORE_DEGREE = "before_degree";
        public static readonly string USER_QUEST_PLAY_CONF = "user_quest_play_conf";
        public static readonly string QUEST_BG_IMG = "quest_bg_img";
    }

    // クエストプレイデータ取得リクエスト
    public class GetQuestPlayData {
        /// <summary>
        /// The first three keys and BEFORE_DEGREE match ExeReadyQuest's strings. The rest of the
        /// class holds result keys for exp, degree, items, level-up and the navi card.
        /// </summary>
        public static readonly string USER_QUEST_PLAY_CONF = "user_quest_play_conf";
        public static readonly string USER_QUEST_PLAY_DATA = "user_quest_play_data";
        public static readonly string QUEST_BG_IMG = "quest_bg_img";
        public static readonly string ACTION_PT = "action_pt";
        public static readonly string QUEST_TITLE = "quest_title";
        /// <summary>
        /// EXP_PER_ED and EXP_PER_ST hold "exp_per_ed" and "exp_per_st". EXP_SHORT after them holds
        /// "exp_per_short", so its field name leaves out the "PER" part of its string; search by
        /// the string value when tracing this key.
        /// </summary>
        public static readonly string EXP_PER_ED = "exp_per_ed";
        public static readonly string EXP_PER_ST = "exp_per_st";
        public static readonly string EXP_SHORT = "exp_per_short";
        public static readonly string BEFORE_DEGREE = "before_degree";
        public static readonly string AFTER_DEGREE = "after_degree";
        public static readonly string GET_DEGREE = "get_degree";
        public static readonly string GET_EXP = "get_exp";
        /// <summary>
        /// The four GET_ITEM_ keys share the "get_item_" prefix, as does GET_ITEM_MESSAGE at the
        /// end of the class. ITEM_SALE_FLG and ITEM_SALE_NUM use "item_sale_" instead.
        /// </summary>
        public static readonly string GET_ITEM_ID = "get_item_id";
        public static readonly string GET_ITEM_LEVEL = "get_item_level";
        public static readonly string GET_ITEM_NUM = "get_item_num";
        public static readonly string GET_ITEM_TYPE = "get_item_type";
        public static readonly string ITEM_SALE_FLG = "item_sale_flg";
        public static readonly string ITEM_SALE_NUM = "item_sale_num";
        public static readonly string LEVELUP = "levelup";
        public static readonly string LEVELUP_MESSAGE = "levelup_message";
        public static readonly string NAVI_CARD_ID = "navi_card_id";
        public static readonly string NAVI_CARD_IMG = "navi_card_img";
        public static readonly string NAVI_CARD_NAME = "navi_card_name";
        public static readonly string NAVI_CARD_SERIF = "navi_card_serif";
        public static readonly string QUEST_CLEAR_FLG = "quest_clear_flg";
        public static readonly string RAID_BOSS_FLG = "raid_boss_flg";
        public static readonly string RAID_BOSS_TYPE = "raid_boss_type";
        public static readonly string GACHA_PT = "gacha_pt";
        public static readonly string GET_ITEM_MESSAGE = "get_item_message";
    }

    // クエスト終了通知リクエスト
    public class ExeQuestResult {
        /// <summary>
        /// NEXT_STAGE_ID is the only key in this class.
        /// </summary>
        public static readonly string NEXT_STAGE_ID = "next_stage_id";
    }

    //-------------------------------------------------------------
    // クエスト        END
    //-------------------------------------------------------------

    //-------------------------------------------------------------
    // ボスバトル
    //-------------------------------------------------------------

    public class GetStageBossInfo {
        /// <summary>
        /// BG_IMG below is "bg_img", while ExeStageBossBattle.BG_IMG is "battle_bg_img". The two
        /// classes' BG_IMG fields look up different keys even though the names match.
        /// </summary>
        public static readonly string STAGE_BOSS_INFO = "stage_boss_info";
        public static readonly string NAME = "name";
        public static readonly string MSG = "msg";
        public static readonly string BOSS_SILHOUETTE = "boss_silhouette";
        public static readonly string START_IMG = "start_img";
        public static readonly string BOSS_IMG = "boss_img";
        public static readonly string BG_IMG = "bg_img";
        public static readonly string HP = "hp";
    }

    /// <summary>
    /// The first three keys identify the result and the battle. The group after
    /// BATTLE_PRODUCTION_INFO holds PLAYER_ and ENEMY_ keys, and most of their strings are the same
    /// as RaidBattle's.
    /// </summary>
    public class ExeStageBossBattle {
        /// <summary>
        /// Holds "battle_result", the same string as RaidBattle.RAID_RESULT.
        /// </summary>
        public static readonly string BATTLE_RESULT = "battle_result";
        public static readonly string BOSS_BATTLE_ID = "boss_battle_id";
        public static readonly string STAGE_ID = "stage_id";

        public static readonly string BATTLE_PRODUCTION_INFO = "battle_production_info";
        public static readonly string PLAYER_CHARA_ID = "player_chara_id";
        public static readonly string PLAYER_CHARA_NAME = "player_chara_name";
        public static readonly string PLAYER_CONTRAIL_COLOR = "player_contrail_color";
        public static readonly string PLAYER_CONTRAIL_RIGHT = "player_contrail_right";
        public static readonly string PLAYER_CONTRAIL_LEFT = "player_contrail_left";
        public static readonly string PLAYER_ASSET_URL = "player_asset_url";
        public static readonly string TOUCH_HAND_ID = "touch_hand_id";
        public static readonly string TOUCH_HAND_IMG = "touch_hand_img";
        public static readonly string ENEMY_CHARA_ID = "enemy_chara_id";
        public static readonly string ENEMY_CHARA_NAME = "enemy_chara_name";
        public static readonly string ENEMY_CONTRAIL_COLOR = "enemy_contrail_color";
        public static readonly string ENEMY_CONTRAIL_RIGHT = "enemy_contrail_right";
        public static readonly string ENEMY_CONTRAIL_LEFT = "enemy_contrail_left";
        public static readonly string ENEMY_ASSET_URL = "enemy_asset_url";
        public static readonly string ENEMY_BOSS_IMG = "enemy_boss_img";
        /// <summary>
        /// Holds "battle_bg_img". GetStageBossInfo.BG_IMG and RaidBattle.BG_IMG both hold "bg_img"
        /// instead.
        /// </summary>
        public static readonly string BG_IMG = "battle_bg_img";
    }

    //-------------------------------------------------------------
    // ボスバトル        END
    //-------------------------------------------------------------

    //----------------------------------------------------------
    // サーバーAPI進化
    //-------------------------------------------------------

    public class Evolve {
        /// <summary>
        /// Holds "user_card_list", the same string as Evolve.CardEvolutionAnim.USER_CARD_LIST and
        /// RaidBattle-free lists elsewhere are named differently, such as BATTLE_USER_CARD_LIST.
        /// </summary>
        public static readonly string USER_CARD_LIST = "user_card_list";

        //進化対象カードの userCardID
        public static readonly string EVOLVE_USER_ID = "evo_user_card";

        //進化先のカードMaster
        public static readonly string EVOLVE_CARD_MSTER = "evo_card_master";

        //進化先のID
        public static readonly string EVOLVE_ID = "evo_id";

        //進化先の cardID
        public static readonly string EVOLVE_CARD_ID = "evo_card_id";

        //進化に必要なお金
        public static readonly string EVOLVE_PRICE = "price";

        //必要素材リスト
        public static readonly string EVOLVE_MATERIAL_LIST = "material_list";

        //素材アイテムの hogeMaster.id   ( アイテムID )
        public static readonly string EVOLVE_ITEM_ID = "item_id";

        //不足素材数
        public static readonly string EVOLVE_ITEM_NUM = "num";

        /// <summary>
        /// Holds "card_master", matching CardEvolutionAnim.CARD_MASTER, RaidBattle.CARD_MASTER and
        /// GetUserBattlePlayData.CARD_MASTER.
        /// </summary>
        public static readonly string CARD_MASTER = "card_master";

        /// <summary>
        /// ITEM_ID, USER_CARD_LIST and CARD_MASTER repeat the strings of Evolve's EVOLVE_ITEM_ID,
        /// USER_CARD_LIST and CARD_MASTER. BASE_CARD and EVO_CARD are "base_card" and "evo_card";
        /// neither is the same as Evolve.EVOLVE_CARD_ID, which is "evo_card_id".
        /// </summary>
        public class CardEvolutionAnim {
            //四置インジケータアニメーションに必要な情報
            public static readonly string MTRL_ITEM_ID_LIST = "mtrl_item_id_list";     // idリスト.ここに含まれるIDを持つCardは進化検索から外す
            public static readonly string ITEM_ID = "item_id";                          // サーバへ通知するitemId
            public static readonly string USER_CARD_LIST = "user_card_list";            // 持っているユーザーリスト
            public static readonly string BASE_CARD = "base_card";                      // 進化ベースのCardID
            public static readonly string EVO_CARD = "evo_card";                        // 進化後のCardID
            public static readonly string CARD_ID = "card_id";                          // userCardデータにあるキー文字列。コードの見通しをよくするため定数化した
            public static readonly string CARD_MASTER = "card_master";                  // Cardマスターデータのkey文字列を定数化した
        }     
    }

    //-------------------------------------------------------------
    // サーバーAPI進化        END
    //-------------------------------------------------------

    //----------------------------------------------------------
    // レイド
    //-------------------------------------------------------

    public class RaidBattle {
        /// <summary>
        /// Holds "battle_result", the same as ExeStageBossBattle.BATTLE_RESULT. RAIND_BATTLE_ID
        /// below holds "raid_battle_id", the same as ReadyRaidBattle.RAID_BATTLE_ID.
        /// </summary>
        public static readonly string RAID_RESULT = "battle_result";
        public static readonly string RAIND_BATTLE_ID = "raid_battle_id";

        /// <summary>
        /// BATTLE_PRODUCTION_INFO, PLAYER_ASSET_URL and ENEMY_ASSET_URL match ExeStageBossBattle's
        /// strings.
        /// </summary>
        public static readonly string BATTLE_PRODUCTION_INFO = "battle_production_info";
        public static readonly string PLAYER_ASSET_URL = "player_asset_url";
        public static readonly string ENEMY_ASSET_URL = "enemy_asset_url";

        public static readonly string PLAYER_CHARA_ID = "player_chara_id";
        public static readonly string PLAYER_CHARA_NAME = "player_chara_name";
        public static readonly string PLAYER_CONTRAIL_COLOR = "player_contrail_color";
        public static readonly string PLAYER_CONTRAIL_RIGHT = "player_contrail_right";
        public static readonly string PLAYER_CONTRAIL_LEFT = "player_contrail_left";
        public static readonly string TOUCH_HAND_ID = "touch_hand_id";
        public static readonly string TOUCH_HAND_IMG = "touch_hand_img";

        public static readonly string ENEMY_CHARA_ID = "enemy_chara_id";
        public static readonly string ENEMY_CHARA_NAME = "enemy_chara_name";
        /// <summary>
        /// Only this class defines the enemy hp keys "enemy_now_hp", "enemy_max_hp" and
        /// "enemy_after_hp".
        /// </summary>
        public static readonly string ENEMY_NOW_HP = "enemy_now_hp";
        public static readonly string ENEMY_MAX_HP = "enemy_max_hp";
        public static readonly string ENEMY_AFTER_HP = "enemy_after_hp";
        public static readonly string ENEMY_CONTRAIL_COLOR = "enemy_contrail_color";
        public static readonly string ENEMY_CONTRAIL_RIGHT = "enemy_contrail_right";
        public static readonly string ENEMY_CONTRAIL_LEFT = "enemy_contrail_left";
        public static readonly string ENEMY_BOSS_IMG = "enemy_boss_img";
        /// <summary>
        /// Holds "bg_img", unlike ExeStageBossBattle.BG_IMG's "battle_bg_img".
        /// </summary>
        public static readonly string BG_IMG = "bg_img";

        /// <summary>
        /// LEADER_SKILL_ACTIVE, SKILL_ACTIVE and DAMAGE are in this class and not in
        /// GetUserBattlePlayData. The card fields between them use the same strings as that class.
        /// </summary>
        public static readonly string LEADER_SKILL_ACTIVE = "leader_skill_active";
        public static readonly string BATTLE_USER_CARD_LIST = "battle_user_card_list";
        public static readonly string USER_CARD_ID = "user_card_id";
        public static readonly string CARD_ID = "card_id";
        public static readonly string LEVEL = "level";
        public static readonly string CARD_SKILL_LEVEL = "card_skill_level";
        public static readonly string LIMIT_BREAK_CNT = "limit_break_cnt";
        public static readonly string ADD_HP_CNT = "add_hp_cnt";
        public static readonly string ADD_AT_CNT = "add_at_cnt";
        public static readonly string ADD_DF_CNT = "add_df_cnt";
        public static readonly string DAMAGE = "damage";
        public static readonly string SKILL_ACTIVE = "skill_active";

        /// <summary>
        /// hp, attack and speed come as trend/def/max triples, as in GetUserBattlePlayData. Defense
        /// and recovery have only their _DEF key here. Critical uses "critical_per". CACHE_VERSION,
        /// VOICE_ASSET_URL and CARD_BG_IMG_PATH are not defined in GetUserBattlePlayData.
        /// </summary>
        public static readonly string CARD_MASTER = "card_master";
        public static readonly string RARITY = "rarity";
        public static readonly string ELEMENT = "element";
        public static readonly string HP_TREND = "hp_trend";
        public static readonly string HP_DEF = "hp_def";
        public static readonly string HP_MAX = "hp_max";
        public static readonly string ATTACK_TREND = "attack_trend";
        public static readonly string ATTACK_DEF = "attack_def";
        public static readonly string ATTACK_MAX = "attack_max";
        public static readonly string DEFENSE_DEF = "defense_def";
        public static readonly string RECOVERY_DEF = "recovery_def";
        public static readonly string CRITICAL_PER = "critical_per";
        public static readonly string SPEED_TREND = "speed_trend";
        public static readonly string SPEED_DEF = "speed_def";
        public static readonly string SPEED_MAX = "speed_max";
        public static readonly string LEADER_SKILL_ID = "leader_skill_id";
        public static readonly string CARD_SKILL_ID = "card_skill_id";
        public static readonly string CHARACTER_ID = "character_id";
        public static readonly string CACHE_VERSION = "cache_version";
        public static readonly string CARD_ASSET_URL = "card_asset_url";
        public static readonly string VOICE_ASSET_URL = "voice_asset_url";
        public static readonly string CARD_IMG_PATH = "card_img_path";
        public static readonly string CARD_BG_IMG_PATH = "card_bg_img_path";
    }

    /// <summary>
    /// RAID_BATTLE_ID is the only key, with the same string as UserRaidBattleInfo.RAID_BATTLE_ID
    /// and RequestRaidBattleList.RAID_BATTLE_ID.
    /// </summary>
    public class ReadyRaidBattle {
        public static readonly string RAID_BATTLE_ID = "raid_battle_id";
    }

    public class RequestRaidBattleHelp {
        /// <summary>
        /// The string is "battle_help_friend_msg" and is used exactly as written.
        /// </summary>
        public static readonly string BTTLE_HELP_FRIEND_MSG = "battle_help_friend_msg";
    }

    public class UserRaidBattleInfo {
        public static readonly string RAID_BATTLE_INFO = "raid_battle_info";
        public static readonly string RAID_BATTLE_ID = "raid_battle_id";
        public static readonly string RAID_BOSS_NAME = "raid_boss_name";
        public static readonly string RAID_BOSS_MSG = "raid_boss_msg";
        /// <summary>
        /// RAID_BATTLE_LEVEL holds "raid_boss_level", the same string as
        /// RequestRaidBattleList.RAID_BOSS_LEVEL. The field names differ, but the key is one and
        /// the same.
        /// </summary>
        public static readonly string RAID_BATTLE_LEVEL = "raid_boss_level";
        public static readonly string RAID_BOSS_HP = "raid_boss_hp";
        public static readonly string RAID_BOSS_HP_MAX = "raid_boss_hp_max";
        public static readonly string RAID_BOSS_ELEMENT = "raid_boss_element";
        /// <summary>
        /// LIMIT_TIME is "limit_time". RequestRaidBattleList uses END_RAID_TIME, "end_raid_time",
        /// so the two classes name their time keys differently.
        /// </summary>
        public static readonly string LIMIT_TIME = "limit_time";
        public static readonly string RAID_BOSS_SILHOUETTE = "raid_boss_silhouette";
        public static readonly string RAID_BOSS_IMG = "raid_boss_img";
        public static readonly string DISCOVERY_FLG = "discovery_flg";
        public static readonly string HELP_STATUS = "help_status";
        public static readonly string BATTLE_COUNT = "battle_count";
        public static readonly string BG_IMG = "bg_img";
    }

    /// <summary>
    /// Three distinct strings. Anything compared against them must match exactly, underscores
    /// included, for example "full_attack".
    /// </summary>
    public class BattleChoiceList {
        public static readonly string FIRST_ATTACK = "first_attack";
        public static readonly string NORMAL_ATTACK = "normal_attack";
        public static readonly string FULL_ATTACK = "full_attack";
    }

    /// <summary>
    /// RAID_BATTLE_ID, RAID_BOSS_NAME, RAID_BOSS_HP, RAID_BOSS_HP_MAX and RAID_BOSS_LEVEL have the
    /// same strings as UserRaidBattleInfo. DISCOVERY_MID, END_RAID_TIME, STATUS, RAID_BATTLE_TYPE
    /// and RAID_BATTLE_TITLE appear only here.
    /// </summary>
    public class RequestRaidBattleList {
        public static readonly string RAID_BATTLE_ID = "raid_battle_id";
        public static readonly string RAID_BATTLE_TYPE = "raid_battle_type";
        public static readonly string DISCOVERY_MID = "discovery_mid";
        public static readonly string RAID_BOSS_LEVEL = "raid_boss_level";
        public static readonly string RAID_BOSS_HP = "raid_boss_hp";
        public static readonly string RAID_BOSS_NAME = "raid_boss_name";
        public static readonly string RAID_BOSS_HP_MAX = "raid_boss_hp_max";
        public static readonly string END_RAID_TIME = "end_raid_time";
        public static readonly string STATUS = "status";
        public static readonly string RAID_BATTLE_TITLE = "raid_battle_title";
    }

    public class FriendListNode {
        public static readonly string NAME = "name";
        public static readonly string MID = "mid";
        public static readonly string LEVEL = "level";
        public static readonly string SCREEN_ID = "screen_id";
        public static readonly string LAST_UPDATE = "last_update";
        public static readonly string PROFILE_TEXT = "profile_text";
        public static readonly string LEADER_CARD = "leader_card";
        /// <summary>
        /// These three take their values from UserCard when FriendListNode's static fields are
        /// initialized, not from literals written here. Reading any of them first runs UserCard's
        /// static initialization.
        /// </summary>
        public static readonly string CARD_ID = UserCard.CARD_ID;
        public static readonly string CARD_LEVEL = UserCard.LEVEL;
        public static readonly string CARD_LIMIT_BREAK_CNT = UserCard.LIMIT_BREAK_CNT;
        public static readonly string ACTION = "action";

        /// <summary>
        /// The three ACTION_ values all start with "action_". NEW_FRIEND below is "newfriend" with
        /// no underscore, so it follows a different pattern.
        /// </summary>
        public static readonly string ACTION_APPLYING = "action_applying";
        public static readonly string ACTION_APPROVAL = "action_approval";

        public static readonly string ACTION_DENIAL = "action_denial";
        public static readonly string NEW_FRIEND = "newfriend";
        public static readonly string IMAGE = "image";
        public static readonly string TEXT = "text";
    }

    /// <summary>
    /// Keys of a menu button node; CreateFriendButtonModel reads these.
    /// </summary>
    public class createList {
        public static readonly string CHANGE_SCENE_TYPE = "scene";
    }

    /// <summary>
    /// ACTION is "action", the same as FriendListNode.ACTION. FRIEND_TEXT is "friendtext", not
    /// FriendListNode.TEXT's "text".
    /// </summary>
    public class Common {
        public static readonly string ACTION = "action";
        public static readonly string FRIEND_TEXT = "friendtext";
    }

    //スタンプ一括情報;
    public class StampGroup {
        /// <summary>
        /// GROUP_ID is "group_id", the same string as Circle.Facility.GROUP_ID.
        /// </summary>
        public static readonly string GROUP_ID = "group_id";
        public static readonly string ASSET_PATH = "asset_path";
        public static readonly string STAMP_LIST = "stamp_list";
        public static readonly string STAMP_GROUP_LIST = "stamp_group_list";
    }

    //----------------------------------------------------------
    // Tutorial
    //-------------------------------------------------------

    public class Tutorial {
        /// <summary>
        /// SCENARIO_URL, SCENARIO_DIR and SCENARIO_NO have the same strings as GetQuestList's
        /// QuestScenarioInfo fields. SCENARIO_DIR is "resources_dir", so its name and its string do
        /// not match.
        /// </summary>
        public class GetTutorialInit {
            public static readonly string ASSET_BUNDLE_URL = "asset_bundle_url";
            public static readonly string SCENARIO_LIST = "scenario_list";
            public static readonly string SCENARIO_URL = "scenario_url";
            public static readonly string SCENARIO_DIR = "resources_dir";
            public static readonly string SCENARIO_NO = "scenario_no";

            /// <summary>
            /// The 21 fields COUNT01 to COUNT21 hold "1" to "21". The suffixes are zero-padded but
            /// the values are not: COUNT05 is "5", not "05", so building the key by zero-padding a
            /// number will not match.
            /// </summary>
            public static readonly string SCENARIO_LIST_COUNT01 = "1";
            public static readonly string SCENARIO_LIST_COUNT02 = "2";
            public static readonly string SCENARIO_LIST_COUNT03 = "3";
            public static readonly string SCENARIO_LIST_COUNT04 = "4";
            public static readonly string SCENARIO_LIST_COUNT05 = "5";
            public static readonly string SCENARIO_LIST_COUNT06 = "6";
            public static readonly string SCENARIO_LIST_COUNT07 = "7";
            public static readonly string SCENARIO_LIST_COUNT08 = "8";
            public static readonly string SCENARIO_LIST_COUNT09 = "9";
            public static readonly string SCENARIO_LIST_COUNT10 = "10";
            public static readonly string SCENARIO_LIST_COUNT11 = "11";
            public static readonly string SCENARIO_LIST_COUNT12 = "12";
            public static readonly string SCENARIO_LIST_COUNT13 = "13";
            public static readonly string SCENARIO_LIST_COUNT14 = "14";
            public static readonly string SCENARIO_LIST_COUNT15 = "15";
            public static readonly string SCENARIO_LIST_COUNT16 = "16";
            public static readonly string SCENARIO_LIST_COUNT17 = "17";
            public static readonly string SCENARIO_LIST_COUNT18 = "18";
            public static readonly string SCENARIO_LIST_COUNT19 = "19";
            public static readonly string SCENARIO_LIST_COUNT20 = "20";
            public static readonly string SCENARIO_LIST_COUNT21 = "21";

            /// <summary>
            /// The three master keys are copied from Card.MASTER, Character.MASTER and Skill.MASTER
            /// when the class is initialized. TutorialDataMaster reads the same three sources, so
            /// neither class holds a literal of its own.
            /// </summary>
            public static readonly string CARD_MASTER = Card.MASTER;
            public static readonly string CHARACTER_MASTER = Character.MASTER;
            public static readonly string SKILL_MASTER = Skill.MASTER;
        }

        public class TutorialDataMaster {

            public static readonly string CARD_MASTER = Card.MASTER;
            public static readonly string CHARA_MASTER = Character.MASTER;
            public static readonly string SKILL_MASTER = Skill.MASTER;

        }
		
		/// <summary>
		/// CARD_ID and CHARACTER_ID are the same strings as GetUserBattlePlayData's fields. SERIF
		/// is "serif", also used in SelectChara.
		/// </summary>
		public class GetTutorialChara {
			public static readonly string SELECT_LIST = "select_list";
			public static readonly string CARD_ID = "card_id";
			public static readonly string CHARACTER_ID = "character_id";
			public static readonly string SERIF = "serif";
		}
		public class SelectChara {
			/// <summary>
			/// SelectChara and TutorialFilter use camelCase keys such as "charaId" and "setActive",
			/// unlike the snake_case keys in the rest of the namespace. A snake_case spelling would
			/// not match them.
			/// </summary>
			public static readonly string CHARA_ID = "charaId";
			public static readonly string NAME = "name";
			public static readonly string TEXT1 = "text1";
			public static readonly string TEXT2 = "text2";
			public static readonly string TEXT3 = "text3";
			public static readonly string TEXT4 = "text4";
			public static readonly string SERIF = "serif";
		}
		public class TutorialFilter {
			public static readonly string SET_ACTIVE = "setActive";
			public static readonly string TEXT = "text";
			public static readonly string SPRITE = "sprite";
			public static readonly string NOW_PAGE = "nowPage";
			public static readonly string MAX_PAGE = "maxPage";
		}
    }

    /// <summary>
    /// TOP_IMAGE and IS_DXP are the only keys, "top_image" and "is_dxp".
    /// </summary>
    public class TitleInfo {
        public static readonly string TOP_IMAGE = "top_image";
        public static readonly string IS_DXP = "is_dxp";
    }

    /// <summary>
    /// All ten keys start with "recover_", so no two of them collide with keys in other classes.
    /// </summary>
    public class ItemDiaUseRecover {
        /// <summary>
        /// The string is "recover_thumnail". Lookups match it character for character, so a key
        /// spelled like the field name would not be found.
        /// </summary>
        public static readonly string RECOVER_THUMBNAIL = "recover_thumnail";
        public static readonly string RECOVER_DECLARATION = "recover_declaration";
        public static readonly string RECOVER_CONFIRM = "recover_confirm";
        public static readonly string RECOVER_USEITEM = "recover_useitem";
        public static readonly string RECOVER_CURRENTITEM = "recover_currentitem";
        public static readonly string RECOVER_AFTERITEM = "recover_afteritem";
        public static readonly string RECOVER_ITEMNAME = "recover_itemname";
        public static readonly string RECOVER_CURRENTPOINT = "recover_currentpoint";
        public static readonly string RECOVER_AFTERPOINT = "recover_afterpoint";
        public static readonly string RECOVER_ITEM_ID = "recover_item_id";
    }
    //----------------------------------------------------------
    // マッチング戦  - showdown
    //-------------------------------------------------------

    public class MatchingBattleEvent {
        /// <summary>
        /// Several names here do not follow their strings: SELECT_TEAM_NUMBER is "select_team_no",
        /// SELECT_CARD_NUMBER is "select_number", and NOW_SELECT_ASSIST_TEAM_NUMBER is
        /// "now_select_team_number".
        /// </summary>
        public static readonly string SELECT_TEAM_NUMBER = "select_team_no";

        public static readonly string SELECT_CARD_NUMBER = "select_number";
        public static readonly string SELECT_USER_CARD_ID = "select_user_card_id";
        public static readonly string ACTIVE_TEAM_NO = "active_team_no";

        public static readonly string NOW_SELECT_ASSIST_TEAM_NUMBER = "now_select_team_number";
        /// <summary>
        /// MATCHING_MAX_DECK_COST holds "user_max_deck_cost" and MATCHING_DECK_COST holds
        /// "deck_cost". Neither string has the "matching" part of its field name.
        /// </summary>
        public static readonly string MATCHING_MAX_DECK_COST = "user_max_deck_cost";
        public static readonly string MATCHING_DECK_COST = "deck_cost";
        public static readonly string SELECT_CHARA_COST = "select_chara_cost";
        /// <summary>
        /// The strings are "deck_max_attack", "deck_max_deffence" and "deck_max_speed".
        /// Circle.UserInfoInCircle holds "deck_attack", "deck_defence" and "deck_speed" instead, so
        /// the two sets never match.
        /// </summary>
        public static readonly string MATCHING_DECK_ATTACK = "deck_max_attack";
        public static readonly string MATCHING_DECK_DEFFENCE = "deck_max_deffence";
        public static readonly string MATCHING_DECK_SPEED = "deck_max_speed";

        public static readonly string MATCHING_DECK_LIST = "deck_list";
        public static readonly string MATCHING_ORIGIN_DECK_LIST = "origin_deck_list";
        /// <summary>
        /// ASSIST_DECK_FLG holds "assistdeck_flg", with no underscore between its first two words.
        /// </summary>
        public static readonly string ASSIST_DECK_FLG = "assistdeck_flg";
        public static readonly string NUMBER_ON_MAIN_DECK = "number_on_main_deck";
    }

    // サークル
    public class Circle {

        /// <summary>
        /// Most of these names say CIRCLE, but their strings use "guild", for example "guild_list".
        /// CIRCLE_ID here is "gid", while CircleInfo.CIRCLE_ID is "guild_id", so the two fields
        /// cannot be swapped for each other.
        /// </summary>
        public static readonly string CIRCLE_LIST = "guild_list";
        public static readonly string CIRCLE_NAME = "guild_name";
        public static readonly string CIRCLE_COMMENT = "comment";
        public static readonly string POLICY_TYPE = "policy_type";
        public static readonly string AUTO_APPROVAL = "auto_approval";
        public static readonly string CIRCLE_ID = "gid";
        public static readonly string CHAT_MESSAGE = "message";
        /// <summary>
        /// The three _TEXT_ID keys differ only in their middle word: "chat", "circle_name" and
        /// "circle_comment".
        /// </summary>
        public static readonly string CHAT_TEXT_ID = "chat_text_id";
        public static readonly string CIRCLE_NAME_TEXT_ID = "circle_name_text_id";
        public static readonly string CIRCLE_COMMENT_TEXT_ID = "circle_comment_text_id";

        /// <summary>
        /// CIRCLE_NAME, CIRCLE_LEVEL and LEADER_CARD use the generic strings "name", "level" and
        /// "leader_card", the same as FriendListNode's NAME, LEVEL and LEADER_CARD.
        /// </summary>
        public class CircleInfo {
            public static readonly string CIRCLE_INFO = "guild_info";
            public static readonly string CIRCLE_ID = "guild_id";
            public static readonly string CIRCLE_NAME = "name";
            public static readonly string CIRCLE_LEVEL = "level";
            public static readonly string AFFILIATION_COUNT = "cnt";
            /// <summary>
            /// TOTAL_EXPERIENCE holds "point", the same string as
            /// UserInfoInCircle.INVESTMENT_POINT.
            /// </summary>
            public static readonly string TOTAL_EXPERIENCE = "point";
            public static readonly string GAUGE_POINT = "gauge_point";
            public static readonly string MAX_GAUGE_POINT = "gauge_point_max";
            public static readonly string MEMBER_SLOT_COUNT = "member_slot";
            public static readonly string MASTER_INFO = "guild_master_info";
            /// <summary>
            /// CIRCLE_LEADER is "guild_leader" and CIRCLE_LEADER_MID is "leader". They are two
            /// separate keys.
            /// </summary>
            public static readonly string CIRCLE_LEADER = "guild_leader";
            public static readonly string CIRCLE_LEADER_MID = "leader";
            public static readonly string LEADER_CARD = "leader_card";
            /// <summary>
            /// APPROVAL_MEMBER_COUNT's "new_circle_approval" is a prefix of APPROVAL_FLAG's
            /// "new_circle_approval_flag". A prefix or contains match would take one for the other;
            /// an exact match keeps them apart.
            /// </summary>
            public static readonly string APPROVAL_FLAG = "new_circle_approval_flag";
            public static readonly string APPROVAL_MEMBER_COUNT = "new_circle_approval";
        }

        /// <summary>
        /// Five list keys. All start with "guild_" except INVITE_MEMBER_LIST, which is
        /// "invite_member_list".
        /// </summary>
        public class MemberList {
            public static readonly string CIRCLE_MEMBER_LIST = "guild_member_list";
            public static readonly string SUB_MASTER_LIST = "guild_sub_master_list";

            public static readonly string ATTACKER_LIST = "guild_attacker_list";
            public static readonly string DEFENDER_LIST = "guild_defender_list";
            public static readonly string INVITE_MEMBER_LIST = "invite_member_list";
        }


        public class UserInfoInCircle {
            public static readonly string CIRCLE_STATUS = "guild_status";
            public static readonly string DECK_SPEED = "deck_speed";
            public static readonly string DECK_ATTACK = "deck_attack";
            public static readonly string DECK_DEFENCE = "deck_defence";
            /// <summary>
            /// LAST_LOGIN holds "last_update", the same as FriendListNode.LAST_UPDATE.
            /// INVESTMENT_MONEY is "money".
            /// </summary>
            public static readonly string LAST_LOGIN = "last_update";
            public static readonly string INVESTMENT_POINT = "point";
            public static readonly string INVESTMENT_MONEY = "money";
            public static readonly string USER_LEADER_CARD = "leader_card";
        }

        /// <summary>
        /// GROUP_ID is "group_id" but SELECT_GROUP_ID is "group". SELECT_FACILITY_ID is "facility"
        /// and FACILITY_LIST is "facility_list". Each pair holds two separate keys.
        /// </summary>
        public class Facility {
            public static readonly string GROUP_ID = "group_id";
            public static readonly string SELECT_GROUP_ID = "group";
            public static readonly string FACILITY_LIST = "facility_list";

            public static readonly string SELECT_FACILITY_ID = "facility";
            public static readonly string CIRCLE_USER_FACILITY = "user_facility";
            /// <summary>
            /// CONSUMED_GOLD holds "cost", not "gold".
            /// </summary>
            public static readonly string CONSUMED_GOLD = "cost";
        }

        //サーバーAPI共通であるパラメーター;
        public class CircleApiParam {
            public static readonly string STAT = "stat";
            public static readonly string SEARCH_TYPE = "search_type";


            /// <summary>
            /// APPLYING is the bare "applying". FriendListNode.ACTION_APPLYING is
            /// "action_applying", so the two do not match.
            /// </summary>
            public static readonly string APPLYING = "applying";
            public static readonly string INVITE = "invite";
        }

        //実行型サーバーAPI共通で使用するパラメーター;
        public class ExeApiParam {
            /// <summary>
            /// API_MODE holds "mode". POSITION_STATUS further down holds "status", the same string
            /// as GetQuestList.QuestList.STATUS.
            /// </summary>
            public static readonly string API_MODE = "mode";

            //招待コード;
            public static readonly string INVITE_CODE = "invite_cd";

            //退会;
            public static readonly string EXPULS = "expuls";

            //団長引き継ぎ;
            public static readonly string TAKE_OVER = "takeover";

            //承認;
            public static readonly string APPROVE = "approve";

            //拒否;
            public static readonly string DENIAL = "denial";

            //解雇;
            public static readonly string DISCHARGE = "discharge";

            //解散;
            public static readonly string BREAK = "break";

            //加入;
            public static readonly string JOIN = "join";

            //離脱;
            public static readonly string QUIT = "quit";

            //自動加入申請承認;
            public static readonly string POSITION_STATUS = "status";

            //承認拒否 / 自動加入申請拒否    2:承認, 3:拒否;
            public static readonly string ROLE = "role";
        }
    }//    end     サークル

    //設定画面        

    public class SecretCommand {
        /// <summary>
        /// COMMAND_INFO and COMMAND_ID are this class's two keys and share the "command_" prefix.
        /// </summary>
        public static readonly string COMMAND_INFO = "command_info";
        public static readonly string COMMAND_ID = "command_id";
    }
}
