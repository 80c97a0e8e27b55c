namespace DefsClient
{
    /// <summary>
    /// Image names for the tutorial. The first four are descriptive sprite names, and the rest are
    /// three-digit strings. The numbers do not follow the order of the fields; for example,
    /// USER_BATTLE_SELECT_OPPONENT6 is "121". Each value must match its asset name exactly,
    /// including the leading zeros.
    /// </summary>
    public class TutorialUserBattleAtlasNames
    {
        /// <summary>
        /// 四人対戦説明画像
        /// </summary>
        public static readonly string BATTLE = "tutorial_1_battle";
        /// <summary>
        /// 対戦相手選択画面
        /// </summary>
        public static readonly string SELECT = "tutorial_2_select";
        /// <summary>
        /// 応援権利画面
        /// </summary>
        public static readonly string SUPPORT = "tutorial_3_support";
        /// <summary>
        /// より愛を込めて画像
        /// </summary>
        public static readonly string LOVE = "tutorial_4_love";

        /// <summary>
        /// 対人チュートリアル1
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_EXPLAIN1 = "001";
        /// <summary>
        /// 対人チュートリアル2
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_EXPLAIN2 = "002";
        /// <summary>
        /// 対人チュートリアル3
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_EXPLAIN3 = "003";
        /// <summary>
        /// 対人チュートリアル4
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_EXPLAIN4 = "004";
        /// <summary>
        /// 対人チュートリアル5
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_EXPLAIN5 = "005";
        /// <summary>
        /// TUTORIAL_SCENARIO_1
        /// </summary>
        public static readonly string SCENARIO1 = "011";
        /// <summary>
        /// TUTORIAL_CARD_COMPOSITION_1
        /// </summary>
        public static readonly string CARD_COMPOSITION1 = "021";
        /// <summary>
        /// TUTORIAL_CARD_COMPOSITION_2
        /// </summary>
        public static readonly string CARD_COMPOSITION2 = "022";
        /// <summary>
        /// TUTORIAL_CARD_COMPOSITION_EVOLUTION_3
        /// </summary>
        public static readonly string CARD_COMPOSITION_EVOLUTION3 = "023";
        /// <summary>
        /// TUTORIAL_GACHA_1
        /// </summary>
        public static readonly string GACHA1 = "031";
        /// <summary>
        /// TUTORIAL_GACHA_2
        /// </summary>
        public static readonly string GACHA2 = "032";
        /// <summary>
        /// 対人戦の応援権利使用方法の説明1
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_SUPPORT1 = "041";
        /// <summary>
        /// 対人戦の応援権利使用方法の説明2
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_SUPPORT2 = "042";
        /// <summary>
        /// 対人戦の応援権利使用方法の説明3
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_SUPPORT3 = "043";
        /// <summary>
        /// TUTORIAL_CARD_DECK_1
        /// </summary>
        public static readonly string CARD_DECK1 = "051";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_1
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT1 = "061";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_2
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT2 = "062";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_3
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT3 = "063";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_4
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT4 = "064";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_5
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT5 = "065";
        /// <summary>
        /// TUTORIAL_USER_BATTLE_SELECT_OPPONENT_6
        /// </summary>
        public static readonly string USER_BATTLE_SELECT_OPPONENT6 = "121";
        /// <summary>
        /// TUTORIAL_SCENARIO_TOP_1
        /// </summary>
        public static readonly string SCENARIO_TOP1 = "071";
        /// <summary>
        /// TUTORIAL_GACHA_DETAIL_1
        /// </summary>
        public static readonly string GACHA_DETAIL1 = "081";
        /// <summary>
        /// TUTORIAL_GACHA_DETAIL_2
        /// </summary>
        public static readonly string GACHA_DETAIL2 = "082";
        /// <summary>
        /// TUTORIAL_QUEST_1
        /// </summary>
        public static readonly string QUEST1 = "091";
        /// <summary>
        /// TUTORIAL_CARD_1
        /// </summary>
        public static readonly string CARD1 = "101";
        /// <summary>
        /// TUTORIAL_CARD_2
        /// </summary>
        public static readonly string CARD2 = "102";
        /// <summary>
        /// TUTORIAL_CARD_3
        /// </summary>
        public static readonly string CARD3 = "103";
        /// <summary>
        /// TUTORIAL_CARD_4
        /// </summary>
        public static readonly string CARD4 = "104";
        /// <summary>
        /// TUTORIAL_XEDITION_1
        /// </summary>
        public static readonly string XEDITION1 = "111";
        /// <summary>
        /// TUTORIAL_XEDITION_2
        /// </summary>
        public static readonly string XEDITION2 = "112";
        /// <summary>
        /// TUTORIAL_MATCHING_BATTLE_1
        /// </summary>
        public static readonly string MATCHING_BATTLE1 = "131";
        /// <summary>
        /// TUTORIAL_MATCHING_BATTLE_2
        /// </summary>
        public static readonly string MATCHING_BATTLE2 = "132";
        /// <summary>
        /// TUTORIAL_CIRCLE_1
        /// </summary>
        public static readonly string CIRCLE1 = "141";
        /// <summary>
        /// TUTORIAL_CIRCLE_2
        /// </summary>
        public static readonly string CIRCLE2 = "142";
        /// <summary>
        /// TUTORIAL_EQUIP_1
        /// </summary>
        public static readonly string EQUIP1 = "151";
        /// <summary>
        /// TUTORIAL_EQUIP_2
        /// </summary>
        public static readonly string EQUIP2 = "152";
        /// <summary>
        /// TUTORIAL_EQUIP_3
        /// </summary>
        public static readonly string EQUIP3 = "153";
        /// <summary>
        /// TUTORIAL_EQUIP_4
        /// </summary>
        public static readonly string EQUIP4 = "154";
        /// <summary>
        /// TUTORIAL_EQUIP_5
        /// </summary>
        public static readonly string EQUIP5 = "155";
    }
}
