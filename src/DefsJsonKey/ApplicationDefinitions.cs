/*
 * Holds the string names of JSON fields, grouped into classes by payload or screen, so code that
 * reads or writes those payloads can name a field through a member instead of repeating the
 * literal. Every member is a static readonly string, not a const. Values are therefore assigned
 * when each class is first initialized and read at run time rather than copied into callers, and
 * they cannot be used as switch case labels or attribute arguments. Some members alias a member of
 * Card or Character, so editing that source changes every alias, while many keys repeat the same
 * text as separate literals that must each be edited. No class here holds anything but these
 * static string fields; nested classes only group names.
 */
namespace DefsJsonKey
{
	/// <summary>
	/// Groups keys for battle result data. The add_ variants are separate keys from the plain
	/// totals, so reading win_cnt never yields add_win_cnt or the reverse.
	/// </summary>
	public class BattleResult
	{
        public static readonly string BATTLE_RESULT     = "battle_result";
        /// <summary>
        /// The wire strings shorten count to cnt, as most count keys in this namespace do, so a
        /// text search of payloads for "count" will not find them.
        /// </summary>
        public static readonly string WIN_COUNT         = "win_cnt";
        public static readonly string LOSE_COUNT        = "lose_cnt";
        public static readonly string ADD_WIN_COUNT     = "add_win_cnt";
        public static readonly string ADD_LOSE_COUNT    = "add_lose_cnt";

        /// <summary>
        /// All keys here except FRIEND_FLG carry a supporter_ prefix in the string itself. The
        /// field name and the string differ only for SUPPORTER_PRPFILE and LEADER_CARD.
        /// </summary>
        public class Supporter
        {
            public static readonly string SUPPORTER_MID     = "supporter_mid";
            public static readonly string SUPPORTER_NAME    = "supporter_name";
            public static readonly string SUPPORTER_LEVEL   = "supporter_level";
            /// <summary>
            /// The field is spelled PRPFILE while the string is supporter_profile_text; callers use
            /// the field as spelled, and the JSON key is the string.
            /// </summary>
            public static readonly string SUPPORTER_PRPFILE = "supporter_profile_text";
            public static readonly string FRIEND_FLG        = "friend_flg";
            /// <summary>
            /// LEADER_CARD reads the key supporter_leader_card, so the supporter_ prefix is present
            /// on the wire even though the field name leaves it out.
            /// </summary>
            public static readonly string LEADER_CARD       = "supporter_leader_card";
        }
	}

    /// <summary>
    /// Keys for an accumulated points event top: reward and ranking lists, flags, point totals and
    /// notice text at this level. The nested classes name the fields of related structures such as
    /// event info, reward entries and matching battle data.
    /// </summary>
    public class AccumulatedPointsEventTop
    {
        // 共通
        public static readonly string EXPERIENCE_REWARD_LIST    = "experience_reward_list";
        public static readonly string RANKING_REWARD_LIST       = "ranking_reward_list";
        /// <summary>
        /// These two field names are shorter than their strings,
        /// matching_battle_win_point_reward_list and matching_battle_middle_ranking_reward_list, so
        /// look them up by field rather than by guessing the text.
        /// </summary>
        public static readonly string MATCHING_REWARD_LIST      = "matching_battle_win_point_reward_list";
        public static readonly string MATCHING_MID_REWARD_LIST  = "matching_battle_middle_ranking_reward_list";
        public static readonly string OPEN_FLG                  = "open_flg";
        /// <summary>
        /// Same text as ExperienceRewardModel.EXPERIENCE_POINT below, but a separate literal;
        /// changing one leaves the other as it was.
        /// </summary>
        public static readonly string EXPERIENCE_POINT          = "experience_point";
        public static readonly string RANKING                   = "ranking";
        public static readonly string NOTICE_TEXT               = "notice_text";
        public static readonly string FLAPPY_EVENT_ID           = "flappy_event_id";    // お知らせページに飛ばす用
        /// <summary>
        /// Named MATCHING_EVENT_FLG, but the key is matching_battle_flg, without the word event.
        /// </summary>
        public static readonly string MATCHING_EVENT_FLG        = "matching_battle_flg";
        public static readonly string RANKING_LIST              = "ranking_list";

        public class CircleEvent
        {
            /// <summary>
            /// CIRCLE_EVENT_RANK, next, maps to circle_ranking rather than circle_event_rank; the
            /// other three strings in this class follow their field names.
            /// </summary>
            public static readonly string CIRCLE_EVENT_FLG          = "circle_event_flg";
            public static readonly string CIRCLE_EVENT_RANK         = "circle_ranking";
            public static readonly string CIRCLE_EVENT_POINT        = "circle_event_point";
            public static readonly string CIRCLE_RANKING_REWARD_LIST= "circle_ranking_reward_list";
        }
        public class EventModel
        {
            /// <summary>
            /// EVENT_INFO is event_info. START_TIME/END_TIME and PAGE_START_TIME/PAGE_END_TIME are
            /// two distinct key pairs, and neither pair is derived from the other here. start_time
            /// and end_time also appear in GetBannerList as independent literals.
            /// </summary>
            public static readonly string EVENT_INFO        = "event_info";
            public static readonly string EVENT_ID          = "event_id";
            public static readonly string EVENT_TYPE        = "event_type";
            public static readonly string ASSET_URL         = "asset_url";      // パキア用
            public static readonly string START_TIME        = "start_time";
            public static readonly string END_TIME          = "end_time";
            public static readonly string PAGE_START_TIME   = "page_start_time";
            public static readonly string PAGE_END_TIME     = "page_end_time";
            public static readonly string RANKING_OPEN_TIME = "ranking_open_time";  // ミッション用
            public static readonly string RANKING_FLG       = "ranking_flg";        // ミッション用
            public static readonly string EXCHANGE_FLG      = "exchange_flg";       // ミッション用
            public static readonly string REWARD_FLG        = "reward_flg";         // ミッション用
        }

        public class RewardModel
        {
            /// <summary>
            /// Each key in RewardModel is its field name in lower case with the reward_ prefix
            /// kept, for example REWARD_NUM holds reward_num.
            /// </summary>
            public static readonly string REWARD_TYPE   = "reward_type";
            public static readonly string REWARD_NAME   = "reward_name";
            public static readonly string REWARD_ID     = "reward_id";
            public static readonly string REWARD_NUM    = "reward_num"; 
            public static readonly string REWARD_LEVEL  = "reward_level";   // エクスタシー用
        }
        public class ExperienceRewardModel
        {
            /// <summary>
            /// The two keys of ExperienceRewardModel. RECEIVED_FLG ends in _flg, the suffix most
            /// flag keys in this namespace use.
            /// </summary>
            public static readonly string EXPERIENCE_POINT  = "experience_point";
            public static readonly string RECEIVED_FLG      = "received_flg";
        }

        public class RankingRewardModel
        {
            /// <summary>
            /// RankingRewardModel names three keys. REWARD is the bare string reward, unlike the
            /// reward_ prefixed keys in RewardModel.
            /// </summary>
            public static readonly string RANK_MIN  = "rank_min";
            public static readonly string RANK_MAX  = "rank_max";
            public static readonly string REWARD    = "reward";
        }
        public class MatchingEventModel
        {
            /// <summary>
            /// Only the list keys, MATCHING_EVENT_INFO, DAILY_RANKING_LIST and DAILY_RANGE_LIST,
            /// carry the matching_battle prefix on the wire. The other keys in this class are
            /// short, generic strings.
            /// </summary>
            public static readonly string MATCHING_EVENT_INFO       = "matching_battle_event_info";
            public static readonly string DAILY_RANK                = "daily_rank";
            /// <summary>
            /// MIDTERM_RANK reads middle_rank, and WIN_POINT_MAX and WIN_POINT_MIN below read
            /// point_max and point_min, dropping the win part that the field names carry.
            /// </summary>
            public static readonly string MIDTERM_RANK              = "middle_rank";
            public static readonly string TOTAL_WIN_POINT           = "total_win_point";
            public static readonly string DAILY_POINT               = "daily_point";
            public static readonly string WIN_POINT_MAX             = "point_max";
            public static readonly string WIN_POINT_MIN             = "point_min";
            public static readonly string DAILY_RANKING_LIST        = "matching_battle_event_daily_ranking_list";
            public static readonly string MATCHING_MEMBER_LIST      = "matching_member_list";
            public static readonly string DAILY_RANGE_LIST          = "matching_battle_event_daily_range_list";
        }
    }

    /// <summary>
    /// Counts in NoticeBadge use the cnt suffix. SCENARIO_COUNT is unread_scenario_cnt, and
    /// CIRCLE_APPROVAL_FLAG ends in flag rather than the flg used elsewhere, so a search for _flg
    /// will not find it.
    /// </summary>
    public class NoticeBadge
    {
        // get_notice_badge
        public static readonly string NEWS_UNREAD_COUNT     = "news_unread_cnt";
        public static readonly string PRESENT_COUNT         = "present_cnt";
        public static readonly string APPROVE_COUNT         = "approve_cnt";
        public static readonly string NEWFRIEND_COUNT       = "newfriend_cnt";
        public static readonly string RAID_COUNT            = "raid_cnt";
        public static readonly string MISSION_COUNT         = "mission_cnt";
        public static readonly string SCENARIO_COUNT        = "unread_scenario_cnt";
        public static readonly string CIRCLE_APPROVAL_FLAG  = "new_circle_approval_flag";    // サークルがシーズンに参加した時
    }

    /// <summary>
    /// Declared internal, unlike the other classes, so these keys are visible only inside the same
    /// assembly.
    /// </summary>
    internal class Advice
    {
        // advice_info
        public static readonly string ADVICE_INFO   = "advice_info";
        /// <summary>
        /// ADVICE_TEXT maps to message, the same text as GetLoginBonusInfo.MESSAGE. CATEGORY and
        /// DETAIL_ID below repeat GetBannerList's strings; each is its own literal.
        /// </summary>
        public static readonly string ADVICE_TEXT   = "message";
        public static readonly string CATEGORY      = "category";
        public static readonly string DETAIL_ID     = "detail_id";
        public static readonly string VIEW_TYPE     = "view_type";  // 未使用
    }

    /// <summary>
    /// Keys for scenario screens. The nested classes group the keys by list or selector, and the
    /// three direct fields name the scenario title list and stage name keys.
    /// </summary>
    public class Scenario
    {
        public class CharaList
        {
            /// <summary>
            /// CATEGORY1 to CATEGORY4 differ only by their trailing digit, so the strings run from
            /// category1 through category4.
            /// </summary>
            public static readonly string CHARACTER_LIST = "character_list";
            public static readonly string CATEGORY1     = "category1";
            public static readonly string CATEGORY2     = "category2";
            public static readonly string CATEGORY3     = "category3";    // 栞
            public static readonly string CATEGORY4     = "category4";    // プロデュース

        }

        /// <summary>
        /// The lower-case class name is used as it stands. The last three keys alias Character.ID,
        /// Character.NAME and Character.NAME_YOMI, so they follow any change to those members.
        /// </summary>
        public class characterSelect
        {
            public static readonly string UNREAD_COUNT      = "unread_cnt";
            public static readonly string DEFAULT_CARD_ID   = "default_card_id";
            /// <summary>
            /// Reading CHARACTER_ID first runs Character's static initialization, because accessing
            /// a static field of another class triggers it.
            /// </summary>
            public static readonly string CHARACTER_ID      = Character.ID;
            public static readonly string CHARACTER_NAME    = Character.NAME;
            public static readonly string CHARACTER_YOMI    = Character.NAME_YOMI;
        }

        /// <summary>
        /// Named SCENARIO_LIST, but the string is scenario_title_list, the same text as
        /// Card.SCENARIO_TITLE_LIST, held as an independent literal.
        /// </summary>
        public static readonly string SCENARIO_LIST   = "scenario_title_list";
        public static readonly string STAGE_NAME = "stage_name";
        /// <summary>
        /// STAGE_NAME_SERIAL is a separate key from STAGE_NAME; stage_name_serial is not built from
        /// stage_name here.
        /// </summary>
        public static readonly string STAGE_NAME_SERIAL = "stage_name_serial";

        public class SelectButton
        {
            /// <summary>
            /// Every field in SelectButton has a SCENARIO_ prefix, but card_id, card_name,
            /// open_condition, restricted_flg and resources_dir have no scenario_ part on the wire.
            /// SCENARIO_CARD_ID is the same card_id text as Card.ID.
            /// </summary>
            public static readonly string SCENARIO_CARD_ID          = "card_id";
            public static readonly string SCENARIO_NUMBER           = "scenario_no";
            public static readonly string SCENARIO_CARD_NAME        = "card_name";
            public static readonly string SCENARIO_TITLE            = "scenario_title";
            public static readonly string SCENARIO_CONDITION        = "open_condition";
            public static readonly string SCENARIO_STATUS           = "scenario_status";
            public static readonly string SCENARIO_RESTRICTED_FLG   = "restricted_flg";
            public static readonly string SCENARIO_RESOURCES_DIR    = "resources_dir";
            public static readonly string SCENARIO_URL              = "scenario_url";
        }

        public class Quest
        {
            /// <summary>
            /// ID is the generic key id, the same text as Scenario.Event.ID; the two are
            /// independent literals.
            /// </summary>
            public static readonly string ID                    = "id";
            public static readonly string QUEST_NAME            = "quest_name";
            public static readonly string QUEST_SCENARIO_INFO   = "quest_scenario_info";
            
        }

        public class Event
        {
            /// <summary>
            /// BANNER_URL is banner_url, identical to GetBannerList.BANNER_URL but declared
            /// separately.
            /// </summary>
            public static readonly string EVENT_LIST            = "event_list";
            public static readonly string ID                    = "id";
            public static readonly string BANNER_URL            = "banner_url";
            public static readonly string EVENT_TITLE           = "event_title";
            public static readonly string EVENT_SCENARIO_INFO   = "event_scenario_info";

        }
  	}

    public class CreateUser
    {
        /// <summary>
        /// The strings in CreateUser are short and generic (key, data1, data2), so only the field
        /// names distinguish their roles in code.
        /// </summary>
        public static readonly string ACCESS_CHECK_KEY      = "key";
        public static readonly string CREATE_DATA1          = "data1";
        public static readonly string CREATE_DATA2          = "data2";
        public static readonly string ASSUME_FLG            = "assume_flg"; // 選択時に"1"を引数とする、多キャラ時用の挙動
    }

	public class CommonBootInfo
	{
        /// <summary>
        /// Keys for boot-time resource groups. The wire strings use prefixes, snd_ for sounds and
        /// tuto_ for tutorial items, where the field names spell out BGM, SE, NAVI_VOICE and
        /// TUTORIAL.
        /// </summary>
        public static readonly string ASSET_BUNDLE          = "asset_bundle";
		public static readonly string THUMBNAIL             = "thumbnail";
		public static readonly string TUTORIAL_IMG          = "tuto_img";
        public static readonly string TEXTS                 = "texts";
        public static readonly string TIPS                  = "tips";
		public static readonly string TUTORIAL_TIPS         = "tuto_tips";
        public static readonly string BGM                   = "snd_bgm";
        public static readonly string SE                    = "snd_se";
		public static readonly string NAVI_VOICE            = "snd_navi";
		/// <summary>
		/// TUTORIAL_VOICE carries both prefixes, snd_tuto, so it belongs with the sound keys on the
		/// wire.
		/// </summary>
		public static readonly string TUTORIAL_VOICE        = "snd_tuto";
        public static readonly string ITEM                  = "item";
        public static readonly string EQUIPMENT             = "equipment";
		public static readonly string NAVI_IMG              = "navi_img";
		public static readonly string GACHA_BG_CHARA        = "gacha_bg_chara";
		public static readonly string GACHA_BG_EQUIP        = "gacha_bg_equip";
        public static readonly string IS_INVITE_VIEW        = "is_invite_view"; // japanと一緒
        public static readonly string BOOT_VER              = "boot_ver";       // japanと一緒
        public static readonly string REVIEW_VERSION        = "review_version"; // japanと一緒
        /// <summary>
        /// SIMPLE_TUTORIAL_ID_LIST is the only key in this class whose string is the full field
        /// name in lower case with no shortening.
        /// </summary>
        public static readonly string SIMPLE_TUTORIAL_ID_LIST = "simple_tutorial_id_list";
    }

    /// <summary>
    /// Button has no fields of its own; its nested Action class holds the four gesture keys.
    /// </summary>
    public class Button
    {

        public class Action
        {
            /// <summary>
            /// Click and long-press keys each come in a plain and a protection variant. In the
            /// string the word protection sits between the gesture and action, for example
            /// click_protection_action, and the long-press strings use camel case, longPress.
            /// </summary>
            public static readonly string CLICK_ACTION              = "click_action";                   //クリック時   
            public static readonly string PROTECTION_CLICK_ACTION   = "click_protection_action";       //クリック時     
            public static readonly string LONG_PRESS_ACTION         = "longPress_action";               //長押し時    
            public static readonly string PROTECTION_LONG_PRESS_ACTION = "longPress_protection_action"; //長押し時
        }
    }

    /// <summary>
    /// Besides its nested groups, Thumbnail holds user card keys directly. These repeat Card's user
    /// card strings as separate literals rather than referring to Card, so an edit in one class
    /// does not reach the other.
    /// </summary>
    public class Thumbnail
    {
        public class ThumbnailAction
        {
            /// <summary>
            /// Same four strings as Button.Action, written out again rather than referenced.
            /// </summary>
            public static readonly string CLICK_ACTION                  = "click_action";                   //クリック時   
            public static readonly string PROTECTION_CLICK_ACTION       = "click_protection_action";       //クリック時     
            public static readonly string LONG_PRESS_ACTION             = "longPress_action";               //長押し時    
            public static readonly string PROTECTION_LONG_PRESS_ACTION  = "longPress_protection_action"; //長押し時
        }

        public class ThumbnailBook
        {
            /// <summary>
            /// GET_CARD_LIST has the same text, get_card_id_list, as Card.CardBook.GET_CARD_LIST
            /// and CardBox.GET_CARD_LIST, each declared on its own.
            /// </summary>
            public static readonly string GET_CARD_LIST         = "get_card_id_list";
            public static readonly string GET_EQUIPMENT_ID_LIST = "get_equipment_id_list";            // 装備は不要だが、見た目を揃えるため定義のみ
        }
        // card_masterデータ定義
        public class ThumbnailMaster
        {
            /// <summary>
            /// ThumbnailMaster mixes sources. The seven stat groups, attack, defense, speed,
            /// technique, evade, hp and recovery, each with _TREND, _DEF and _MAX, alias Card,
            /// while CARD_MASTER, ELEMENT, RARITY, LEVEL_UP_TYPE, PRICE, COST, MATERIAL_FLG and
            /// CHARACTER_ID are literals. Renaming a Card string changes only the aliases.
            /// </summary>
            public static readonly string CARD_MASTER       = "card_master";
            public static readonly string ELEMENT           = "element";
            public static readonly string RARITY            = "rarity";
            /// <summary>
            /// Reading this alias runs Card's static initialization first, so the value comes from
            /// Card's initializer.
            /// </summary>
            public static readonly string ATTACK_TREND      = Card.ATTACK_TREND;
            public static readonly string ATTACK_DEF        = Card.ATTACK_DEF;
            public static readonly string ATTACK_MAX        = Card.ATTACK_MAX;
            public static readonly string DEFENSE_TREND     = Card.DEFENSE_TREND;
            public static readonly string DEFENSE_DEF       = Card.DEFENSE_DEF;
            public static readonly string DEFENSE_MAX       = Card.DEFENSE_MAX;
            public static readonly string SPEED_TREND       = Card.SPEED_TREND;
            public static readonly string SPEED_DEF         = Card.SPEED_DEF;
            public static readonly string SPEED_MAX         = Card.SPEED_MAX;
            public static readonly string TECHNIQUE_TREND   = Card.TECHNIQUE_TREND;
            public static readonly string TECHNIQUE_DEF     = Card.TECHNIQUE_DEF;
            public static readonly string TECHNIQUE_MAX     = Card.TECHNIQUE_MAX;
            /// <summary>
            /// TECHNIQUE_TEXT and EVADE_TEXT are literals with the same text as Card.TECHNIQUE_TEXT
            /// and Card.EVADE_TEXT, not aliases of them.
            /// </summary>
            public static readonly string TECHNIQUE_TEXT    = "technique_text";
            public static readonly string EVADE_TREND       = Card.EVADE_TREND;
            public static readonly string EVADE_DEF         = Card.EVADE_DEF;
            public static readonly string EVADE_MAX         = Card.EVADE_MAX;
            public static readonly string EVADE_TEXT        = "evade_text";
            /// <summary>
            /// CRITICAL_PERCENT, critical_per, has no counterpart in Card; Card.CardMaster declares
            /// the same literal separately.
            /// </summary>
            public static readonly string CRITICAL_PERCENT  = "critical_per";
            public static readonly string LEVEL_UP_TYPE     = "level_up_type";
            public static readonly string PRICE             = "price";
            public static readonly string COST              = "cost";
            public static readonly string MATERIAL_FLG      = "material_flg";
            /// <summary>
            /// CHARACTER_ID stays character_id whatever Character.ID holds, whereas
            /// Card.CHARACTER_ID and Card.CardMaster.CHARACTER_ID follow Character.ID.
            /// </summary>
            public static readonly string CHARACTER_ID      = "character_id";
            /// <summary>
            /// Named LIMIT_COUNT_MAX here, but the string limit_max_cnt is the same as
            /// Card.LIMIT_MAX_CNT.
            /// </summary>
            public static readonly string LIMIT_COUNT_MAX   = "limit_max_cnt";
            public static readonly string HP_TREND          = Card.HP_TREND;
            public static readonly string HP_DEF            = Card.HP_DEF;
            public static readonly string HP_MAX            = Card.HP_MAX;
            public static readonly string RECOVERY_TREND    = Card.RECOVERY_TREND;
            public static readonly string RECOVERY_DEF      = Card.RECOVERY_DEF;
            public static readonly string RECOVERY_MAX      = Card.RECOVERY_MAX;
        }

        /// <summary>
        /// From here on the user card keys match Card's user card strings one for one, except that
        /// Card also has SKILL_LEVEL, card_skill_level, which this class lacks.
        /// </summary>
        public static readonly string USER_CARD_LIST        = "user_card_list";
        public static readonly string USER_CARD_ID          = "user_card_id";
        public static readonly string CARD_ID               = "card_id";
        public static readonly string LIMIT_BREAK_COUNT     = "limit_break_cnt";
        public static readonly string DECK_NUMBER           = "deck_number";
        public static readonly string LEVEL                 = "level";
        public static readonly string USE_FLG               = "use_flg";
        public static readonly string NEW_FLG               = "new_flg";
        public static readonly string LOCK_FLG              = "lock_flg";
        public static readonly string SECRET_FLG            = "is_secret";         // 未使用
        public static readonly string ADD_HP_COUNT          = "add_hp_cnt";
        /// <summary>
        /// The strings shorten the stat names to add_at_cnt, add_sp_cnt and add_df_cnt, while
        /// ADD_HP_COUNT keeps hp.
        /// </summary>
        public static readonly string ADD_ATTACK_COUNT      = "add_at_cnt";
        public static readonly string ADD_SPEED_COUNT       = "add_sp_cnt";
        public static readonly string ADD_DEFENSE_COUNT     = "add_df_cnt";
        /// <summary>
        /// FRIENDSHIP_POINT ends in _pt, not _point, the same as Card.FRIENDSHIP_POINT.
        /// </summary>
        public static readonly string FRIENDSHIP_POINT      = "friendship_pt";
    }

    public class GetBannerList
    {
        /// <summary>
        /// Keys for banner data: two list keys and the fields of a banner. START_TIME and END_TIME
        /// repeat EventModel's strings, and CATEGORY and DETAIL_ID repeat Advice's, each as its own
        /// literal.
        /// </summary>
        public static readonly string BANNER_LIST       = "banner_list";
        public static readonly string BANNER_EVENT_LIST = "banner_event_list";
        public static readonly string BANNER_URL        = "banner_url";
        public static readonly string CATEGORY          = "category";
        public static readonly string DETAIL_ID         = "detail_id";
        public static readonly string START_TIME        = "start_time";
        public static readonly string END_TIME          = "end_time";
        /// <summary>
        /// BANNER_NOTE is the only key here with no counterpart in another class.
        /// </summary>
        public static readonly string BANNER_NOTE       = "banner_note";
    }

    public class UserInfo
    {
        /// <summary>
        /// USER_INFO_KEY names user_info, the same text as SimpleUserInfo.USER_INFO_KEY. The
        /// action_ and battle_ families each have _pt, _max and _time keys, six separate fields in
        /// all.
        /// </summary>
        public static readonly string USER_INFO_KEY     = "user_info";
        /// <summary>
        /// MEMBER_ID maps to mid, a different key from USER_ID, user_id, further down; the two are
        /// not interchangeable.
        /// </summary>
        public static readonly string MEMBER_ID         = "mid";
        public static readonly string NICKNAME          = "nickname";
        public static readonly string EXP               = "exp";
        public static readonly string LEVEL             = "level";
        public static readonly string ACTION_PT         = "action_pt";
        public static readonly string ACTION_MAX        = "action_max";
        public static readonly string ACTION_TIME       = "action_time";
        public static readonly string BATTLE_PT         = "battle_pt";
        public static readonly string BATTLE_MAX        = "battle_max";
        public static readonly string BATTLE_TIME       = "battle_time";
        /// <summary>
        /// TEAM_COST, team_cost, is also the string behind DeckModel.MAX_DECK_COST.
        /// </summary>
        public static readonly string TEAM_COST         = "team_cost";
        public static readonly string ACTIVE_TEAM_ID    = "active_team_id";
        public static readonly string MONEY             = "money";
        public static readonly string GACHA_PT          = "gacha_pt";
        public static readonly string UNIT_CNT          = "unit_cnt";       // 未使用
        public static readonly string UNIT_MAX          = "unit_max";       // 未使用
        public static readonly string DEPOSIT_CNT       = "deposit_cnt";    // 未使用
        public static readonly string DEPOSIT_MAX       = "deposit_max";    // 未使用
        public static readonly string FRIEND_CNT        = "friend_cnt";     // japanと一緒
        public static readonly string FRIEND_MAX        = "friend_max";     // japanと一緒
        public static readonly string ELEMENT_DEFAULT   = "element_default";// japnaと一緒
        public static readonly string USER_ID           = "user_id";        // japnaと一緒
        public static readonly string STATUS            = "status";         // japnaと一緒
        public static readonly string CARRIER           = "carrier";        // japnaと一緒
        public static readonly string PROFILE_TEXT      = "profile_text";   // japnaと一緒
        public static readonly string TUTORIAL_GACHA_ID = "tuto_gacha_id";  // japanと一緒
        /// <summary>
        /// TUTORIAL_CLEAR_TIME is the abbreviated key tutclr_time.
        /// </summary>
        public static readonly string TUTORIAL_CLEAR_TIME   = "tutclr_time";// japanと一緒
        public static readonly string INVITE_TIME           = "invite_time";// japanと一緒
        public static readonly string AGREE_TIME            = "agree_time"; // japanと一緒
        public static readonly string SCREEN_ID             = "screen_id";  // japanと一緒
        public static readonly string LEVEL_EXP         = "level_exp";      // japanと一緒
        public static readonly string NEXT_EXP          = "next_exp";       // japanと一緒
        /// <summary>
        /// WALLET, WALLET_FREE and WALLET_PAY are three independent keys; nothing here combines
        /// them.
        /// </summary>
        public static readonly string WALLET            = "wallet";         // japanと一緒
        public static readonly string WALLET_FREE       = "wallet_free";    // japanと一緒
        public static readonly string WALLET_PAY        = "wallet_pay";     // japanと一緒
        public static readonly string UNIT_LIMIT        = "unit_limit";     // japanと一緒
        public static readonly string USE_INVITE        = "use_invite";     // japanと一緒
        public static readonly string BOOK_REG_CNT      = "book_reg_cnt";   // japanと一緒
        public static readonly string PLAY_DAY_CNT      = "play_day_cnt";   // japanと一緒
        public static readonly string USER_CARD_INFO    = "user_card_info";
        /// <summary>
        /// CARD_MASTER aliases Card.MASTER, so it follows that string, while USER_CARD_INFO above
        /// is a plain literal.
        /// </summary>
        public static readonly string CARD_MASTER       = Card.MASTER;
    }

    /// <summary>
    /// SimpleUserInfo repeats fourteen of UserInfo's keys with identical strings but as separate
    /// literals; every key here also appears in UserInfo.
    /// </summary>
    public class SimpleUserInfo  // japanと一緒
    {
        public static readonly string USER_INFO_KEY     = "user_info";
        public static readonly string LEVEL             = "level";
        public static readonly string EXP               = "exp";
        public static readonly string LEVEL_EXP         = "level_exp";
        public static readonly string NEXT_EXP          = "next_exp";
        public static readonly string ACTION_PT         = "action_pt";
        public static readonly string ACTION_MAX        = "action_max";
        public static readonly string ACTION_TIME       = "action_time";
        public static readonly string BATTLE_PT         = "battle_pt";
        public static readonly string BATTLE_MAX        = "battle_max";
        public static readonly string BATTLE_TIME       = "battle_time";
        public static readonly string WALLET            = "wallet";
        public static readonly string MONEY             = "money";
        public static readonly string GACHA_PT          = "gacha_pt";
    }

    public class GetLoginBonusInfo
    {
        /// <summary>
        /// Keys for login bonus data. LOGIN_BONUS_INFO, LOGIN_BONUS and TOTAL_LOGIN_BONUS are three
        /// distinct keys, as are the lists DIALOG_LIST, BONUS_DETAIL_LIST and EVENT_BONUS_LIST.
        /// </summary>
        public static readonly string LOGIN_BONUS_INFO  = "login_bonus_info";
        public static readonly string BONUS_TITLE       = "bonus_title";
        public static readonly string PERIOD_TEXT       = "period_text";
        public static readonly string BONUS_INDEX       = "bonus_index";
        public static readonly string DIALOG_LIST       = "dialog_list";
        public static readonly string LOGIN_BONUS       = "login_bonus";
        public static readonly string TITLE             = "title";
        /// <summary>
        /// MESSAGE is message, the same text as Advice.ADVICE_TEXT.
        /// </summary>
        public static readonly string MESSAGE           = "message";
        public static readonly string SEND_TYPE         = "send_type";
        public static readonly string SEND_ID           = "send_id";
        public static readonly string MAIN_CATEGORY     = "main_category";          // japanと一緒 MAIN_CATEGORY_BUNDLE_CHARA or MAIN_CATEGORY_BUNDLE_TOOL を値に持つ
        public static readonly string SUB_CATEGORY      = "sub_category";           // japanと一緒 SUB_CATEGORY_CHARA_GEM or SUB_CATEGORY_CHARA_GEM_10... を値に持つ
        /// <summary>
        /// NUM is the bare key num, and SEND_TYPE and SEND_ID above are separate keys, not parts of
        /// one value.
        /// </summary>
        public static readonly string NUM               = "num";
        public static readonly string IMG_URL           = "img_url";
        public static readonly string NAVI_START_MESSAGE= "navi_start_message";
        public static readonly string NAVI_END_MESSAGE  = "navi_end_message";
        public static readonly string TOTAL_LOGIN_BONUS = "total_login_bonus";
        public static readonly string BONUS_DETAIL_LIST = "bonus_detail_list";
        /// <summary>
        /// BONUS_CYCLE_FLG uses the _flg suffix shared by most flag keys in this namespace.
        /// </summary>
        public static readonly string BONUS_CYCLE_FLG   = "bonus_cycle_flg";
        public static readonly string BONUS_BG_IMG      = "bonus_bg_img";
        public static readonly string EVENT_BONUS_LIST  = "event_bonus_list";
    }

    public class Card
    {
        /// <summary>
        /// Central card key set that Thumbnail.ThumbnailMaster, Card.CardMaster, UserInfo and
        /// CardBox alias in part. Every field here is a literal except CHARACTER_ID, which aliases
        /// Character.ID.
        /// </summary>
        public static readonly string MASTER                = "card_master";
        public static readonly string DETAIL                = "card_detail";    // japanと一緒
        /// <summary>
        /// ID and CARD_ID, further down, are both card_id, so either member reads the same field.
        /// </summary>
        public static readonly string ID                    = "card_id";
        public static readonly string ELEMENT               = "element";
        public static readonly string RARITY                = "rarity";
        public static readonly string COST                  = "cost";
        /// <summary>
        /// Seven stats, hp, attack, defense, recovery, technique, evade and speed, each get _trend,
        /// _def and _max keys, twenty-one in all; technique and evade also have _text keys.
        /// </summary>
        public static readonly string HP_TREND              = "hp_trend";
        public static readonly string HP_DEF                = "hp_def";
        public static readonly string HP_MAX                = "hp_max";
        public static readonly string ATTACK_TREND          = "attack_trend";
        public static readonly string ATTACK_DEF            = "attack_def";
        public static readonly string ATTACK_MAX            = "attack_max";
        public static readonly string DEFENSE_TREND         = "defense_trend";
        public static readonly string DEFENSE_DEF           = "defense_def";
        public static readonly string DEFENSE_MAX           = "defense_max";
        public static readonly string RECOVERY_TREND        = "recovery_trend";
        public static readonly string RECOVERY_DEF          = "recovery_def";
        public static readonly string RECOVERY_MAX          = "recovery_max";
        public static readonly string TECHNIQUE_TREND       = "technique_trend";
        public static readonly string TECHNIQUE_DEF         = "technique_def";
        public static readonly string TECHNIQUE_MAX         = "technique_max";
        public static readonly string TECHNIQUE_TEXT        = "technique_text";
        public static readonly string EVADE_TREND           = "evade_trend";
        public static readonly string EVADE_DEF             = "evade_def";
        public static readonly string EVADE_MAX             = "evade_max";
        public static readonly string EVADE_TEXT            = "evade_text";
        public static readonly string SPEED_TREND           = "speed_trend";
        public static readonly string SPEED_DEF             = "speed_def";
        public static readonly string SPEED_MAX             = "speed_max";
        public static readonly string PRICE                 = "price";
        /// <summary>
        /// SERIF1 to SERIF3 use serif, while FRIENDSHIP_MAX_SELIF and its string
        /// friendship_max_selif use selif, so a search for serif will not find that key.
        /// </summary>
        public static readonly string SERIF1                = "serif1";
        public static readonly string SERIF2                = "serif2";
        public static readonly string SERIF3                = "serif3";
        public static readonly string FRIENDSHIP_MAX_SELIF  = "friendship_max_selif";
        public static readonly string MATERIAL_FLG          = "material_flg";
        public static readonly string LEADER_SKILL_ID       = "leader_skill_id";
        public static readonly string CARD_SKILL_ID         = "card_skill_id";
        public static readonly string CARD_ASSET_URL        = "card_asset_url";
        public static readonly string CARD_NAME_LIST        = "card_name_list";
        public static readonly string CHARA_NAME_LIST       = "chara_name_list";
        /// <summary>
        /// The string sdchara_asset_url is also held, as a separate literal, by
        /// Card.CardCharacter.SDCHARA_ASSET_URL.
        /// </summary>
        public static readonly string CARD_SDCHARACTER_ASSET_URL ="sdchara_asset_url";
        public static readonly string CARD_HOME_ASSET_URL   = "card_home_asset_url";
        public static readonly string VOICE_ASSET_URL       = "voice_asset_url";
        public static readonly string CARD_IMAGE_PATH       = "card_img_path";
        public static readonly string CARD_TRANSP_IMAGE_PATH = "card_transp_img_path";
        public static readonly string CARD_NAME_IMAGE_PATH  = "card_name_img_path";
        /// <summary>
        /// Aliases Character.ID, so it is the one Card field whose value is set by another class's
        /// initializer.
        /// </summary>
        public static readonly string CHARACTER_ID          = Character.ID;
        public static readonly string LIMIT_MAX_CNT         = "limit_max_cnt";
        public static readonly string LEVEL_UP_TYPE         = "level_up_type";
        public static readonly string NAME                  = "name";
        public static readonly string COMP_BASE_EXP         = "comp_base_exp";
        public static readonly string SKILL_LV_UP_CARD_ID_LIST = "skill_lv_up_card_id_list";
        public static readonly string FRIENDSHIP_MAX_POINT  = "friendship_max_pt";
        /// <summary>
        /// Same text as Scenario.SCENARIO_LIST, held as an independent literal.
        /// </summary>
        public static readonly string SCENARIO_TITLE_LIST   = "scenario_title_list";
        public static readonly string EQUIPPED_CARD_ID      = "equipped_card_id";
        /// <summary>
        /// The user card keys from here to the end of Card repeat the strings of Thumbnail's direct
        /// fields, with SKILL_LEVEL as the only addition.
        /// </summary>
        public static readonly string USER_CARD_LIST        = "user_card_list";
        public static readonly string USER_CARD_ID          = "user_card_id";
        public static readonly string CARD_ID               = "card_id";
        public static readonly string LIMIT_BREAK_COUNT     = "limit_break_cnt";
        public static readonly string DECK_NUMBER           = "deck_number";
        public static readonly string LEVEL                 = "level";
        /// <summary>
        /// SKILL_LEVEL is card_skill_level, a different key from CARD_SKILL_ID, card_skill_id.
        /// </summary>
        public static readonly string SKILL_LEVEL           = "card_skill_level";
        public static readonly string USE_FLG               = "use_flg";
        public static readonly string NEW_FLG               = "new_flg";
        public static readonly string LOCK_FLG              = "lock_flg";
        public static readonly string SECRET_FLG            = "is_secret";         // japanと一緒 未使用
        public static readonly string ADD_HP_COUNT          = "add_hp_cnt";
        public static readonly string ADD_ATTACK_COUNT      = "add_at_cnt";
        public static readonly string ADD_SPEED_COUNT       = "add_sp_cnt";
        public static readonly string ADD_DEFENSE_COUNT     = "add_df_cnt";
        public static readonly string FRIENDSHIP_POINT      = "friendship_pt";

        public class CardUserBattle
        {
            /// <summary>
            /// DEFENSE_ORDER reads the shortened key def_order. The other four keys in this class
            /// follow their field names in lower case.
            /// </summary>
            public static readonly string DEFENSE_ORDER     = "def_order";
            public static readonly string IS_USED           = "is_used";
            public static readonly string BATTLE_STATE      = "battle_state";
            public static readonly string PLAY_ROUND        = "play_round";
            public static readonly string ACTIVE_SKILL      = "active_skill";
        }
        public class CardMaster
        {
            /// <summary>
            /// Card.CardMaster is a separate type from Card, so reading any alias here runs Card's
            /// static initialization first.
            /// </summary>
            public static readonly string CARD_MASTER       = Card.MASTER;
            public static readonly string ELEMENT           = Card.ELEMENT;
            public static readonly string RARITY            = Card.RARITY;
            public static readonly string ATTACK_TREND      = Card.ATTACK_TREND;
            public static readonly string ATTACK_DEF        = Card.ATTACK_DEF;
            public static readonly string ATTACK_MAX        = Card.ATTACK_MAX;
            public static readonly string DEFENSE_TREND     = Card.DEFENSE_TREND;
            public static readonly string DEFENSE_DEF       = Card.DEFENSE_DEF;
            public static readonly string DEFENSE_MAX       = Card.DEFENSE_MAX;
            public static readonly string SPEED_TREND       = Card.SPEED_TREND;
            public static readonly string SPEED_DEF         = Card.SPEED_DEF;
            public static readonly string SPEED_MAX         = Card.SPEED_MAX;
            public static readonly string TECHNIQUE_TREND   = Card.TECHNIQUE_TREND;
            public static readonly string TECHNIQUE_DEF     = Card.TECHNIQUE_DEF;
            public static readonly string TECHNIQUE_MAX     = Card.TECHNIQUE_MAX;
            public static readonly string EVADE_TREND       = Card.EVADE_TREND;
            public static readonly string EVADE_DEF         = Card.EVADE_DEF;
            public static readonly string EVADE_MAX         = Card.EVADE_MAX;
            /// <summary>
            /// CRITICAL_PERCENT is a literal because Card has no such member. SERIF1 through
            /// SKILL_LV_UP_CARD_ID_LIST are also literals, even though Card holds the same strings.
            /// </summary>
            public static readonly string CRITICAL_PERCENT  = "critical_per";
            public static readonly string LEVEL_UP_TYPE     = Card.LEVEL_UP_TYPE;
            public static readonly string PRICE             = Card.PRICE;
            public static readonly string COST              = Card.COST;
            public static readonly string MATERIAL_FLG      = Card.MATERIAL_FLG;
            /// <summary>
            /// This is a two-step alias: Card.CHARACTER_ID is itself Character.ID, so the value
            /// comes from Character.
            /// </summary>
            public static readonly string CHARACTER_ID      = Card.CHARACTER_ID;
            public static readonly string SERIF1            = "serif1";
            public static readonly string SERIF2            = "serif2";
            public static readonly string SERIF3            = "serif3";
            public static readonly string FRIENDSHIP_MAX_SELIF = "friendship_max_selif";
            public static readonly string LEADER_SKILL_ID   = "leader_skill_id";
            public static readonly string CARD_SKILL_ID     = "card_skill_id";
            public static readonly string CARD_ASSET_URL    = "card_asset_url";
            public static readonly string CARD_HOME_ASSET_URL = "card_home_asset_url";
            public static readonly string VOICE_ASSET_URL   = "voice_asset_url";
            public static readonly string CARD_IMAGE_PATH   = "card_img_path";
            public static readonly string CARD_NAME_IMAGE_PATH = "card_name_img_path";
            public static readonly string LIMIT_MAX_CNT     = "limit_max_cnt";
            public static readonly string NAME              = "name";
            /// <summary>
            /// CARD_THUMBNAIL_PATH, card_thumbnail_path, is declared only in this class.
            /// </summary>
            public static readonly string CARD_THUMBNAIL_PATH = "card_thumbnail_path";
            public static readonly string COMP_BASE_EXP     = "comp_base_exp";
            public static readonly string SKILL_LV_UP_CARD_ID_LIST = "skill_lv_up_card_id_list";
            public static readonly string RECOVERY_TREND    = Card.RECOVERY_TREND;
            public static readonly string RECOVERY_DEF      = Card.RECOVERY_DEF;
            public static readonly string RECOVERY_MAX      = Card.RECOVERY_MAX;
            public static readonly string HP_TREND          = Card.HP_TREND;
            public static readonly string HP_DEF            = Card.HP_DEF;
            public static readonly string HP_MAX            = Card.HP_MAX;
        }

        public class CardCharacter
        {
            /// <summary>
            /// Keys for character data. ID is the literal character_id, not an alias of
            /// Character.ID or Card.CHARACTER_ID, and NAME is name, the same text as Card.NAME.
            /// </summary>
            public static readonly string DETAIL        = "chara_detail";
            public static readonly string MASTER        = "chara_master";
            public static readonly string ID            = "character_id";
            public static readonly string NAME          = "name";
            public static readonly string NAME_YOMI     = "name_yomi";
            public static readonly string CHARACTER_TYPE= "character_type";
            public static readonly string HEIGHT        = "height";
            public static readonly string WEIGHT        = "weight";
            /// <summary>
            /// These strings begin with a digit, which JSON keys allow, so they cannot be mapped
            /// onto a same-named C# member and must be read by string lookup.
            /// </summary>
            public static readonly string BUST_SIZE     = "3size_b";
            public static readonly string WAIST_SIZE    = "3size_w";
            public static readonly string HIP_SIZE      = "3size_h";
            public static readonly string FAVORITE      = "favorite";
            public static readonly string PERSONALITY   = "personality";
            public static readonly string HOBBY         = "hobby";
            public static readonly string CLUB_NAME     = "club_name";
            public static readonly string SDCHARA_ASSET_URL ="sdchara_asset_url";
        }

        public class CardBook
        {
            /// <summary>
            /// Same get_card_id_list text as Thumbnail.ThumbnailBook.GET_CARD_LIST and
            /// CardBox.GET_CARD_LIST, declared separately.
            /// </summary>
            public static readonly string GET_CARD_LIST     = "get_card_id_list";
        }
    }
    public class HomeBootInfo
    {
        /// <summary>
        /// The first four keys name the top-level parts of the home boot data, and the keys after
        /// the blank line name per-card fields.
        /// </summary>
        public static readonly string HOME_CHARA_LIST   = "home_chara_list";
        public static readonly string SUPPORTER_INFO    = "supporter_info";
        public static readonly string NEWS_OPEN_KEY     = "news_open_key";
        public static readonly string SELECTED_CHARA_ID = "selected_chara_id";

        public static readonly string CARD_ID               = "card_id";
        public static readonly string RARITY                = "rarity";
        public static readonly string CARD_NAME             = "card_name";
        public static readonly string SERIF1                = "serif1";
        public static readonly string SERIF2                = "serif2";
        public static readonly string SERIF3                = "serif3";
        public static readonly string CARD_IMG_PATH         = "card_img_path";
        public static readonly string CARD_BG_IMG_PATH      = "card_bg_img_path";
        /// <summary>
        /// CARD_ASSET_URL here is card_home_asset_url, the text of Card.CARD_HOME_ASSET_URL, not of
        /// Card.CARD_ASSET_URL, card_asset_url.
        /// </summary>
        public static readonly string CARD_ASSET_URL        = "card_home_asset_url";
        public static readonly string CARD_BG_ASSET_URL     = "card_home_bg_asset_url";
        public static readonly string VOICE_ASSET_URL       = "voice_asset_url";
        /// <summary>
        /// The two SHOP_LINK_ keys have no counterpart elsewhere in this namespace.
        /// </summary>
        public static readonly string SHOP_LINK_CHARACTER_ID    = "shop_link_character_id";
        public static readonly string SHOP_LINK_CHARACTER_TALK  = "shop_link_character_talk";
    }

	public class DeckModel
	{
        // "商品を変更する"で使う
        public static readonly string SELECT_TEAM_NUMBER    = "select_team_no";
        /// <summary>
        /// SELECT_TEAM_NUMBER is select_team_no, but SELECT_CARD_NUMBER is select_number, with no
        /// card part in the string.
        /// </summary>
        public static readonly string SELECT_CARD_NUMBER    = "select_number";
        public static readonly string SELECT_USER_CARD_ID   = "select_user_card_id";
        public static readonly string DECK_COST             = "deck_cost";
        /// <summary>
        /// MAX_DECK_COST reads team_cost, the same key as UserInfo.TEAM_COST, not a deck_ key.
        /// </summary>
        public static readonly string MAX_DECK_COST         = "team_cost";

        public class ParamApi
        {
            //get_team_list,set_teamのレスポンス
            public static readonly string DECK_MAX              = "max";
            /// <summary>
            /// Unlike the other members, this holds a value rather than a key: the string "5". Code
            /// that needs a number must parse it; for example, int.Parse gives 5.
            /// </summary>
            public static readonly string DECK_MAX_DEFAULT      = "5";
            /// <summary>
            /// DECK_MAX and DECK_ACTIVE_NUMBER map to the bare keys max and active, so their
            /// meaning depends on the object they are read from.
            /// </summary>
            public static readonly string DECK_ACTIVE_NUMBER    = "active";
        }

	}

    public class CardLevelUpMaster
    {
        /// <summary>
        /// CardLevelUpMaster's only key, level_up_master, is a literal not shared with any other
        /// class here.
        /// </summary>
        public static readonly string MASTER = "level_up_master";
    }

    public class CardBox
    {
        /// <summary>
        /// MASTER aliases Card.MASTER, while GET_CARD_LIST is a literal, so only MASTER follows a
        /// change in Card.
        /// </summary>
        public static readonly string MASTER                = Card.MASTER;
        public static readonly string GET_CARD_LIST         = "get_card_id_list";
        public static readonly string AFTER_DEPOSIT_MAX     = "after_deposit_max";
    }
}
