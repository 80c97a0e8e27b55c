namespace Api
{
	/// <summary>
	/// APIに付けるパラメーターのキー
	/// </summary>
	public class AddParamKey
	{
		public static readonly string EXE_BOX_RESET_GACHA_GROUP_ID = "exe_box_reset_gacha_group_id";
		public static readonly string EXE_CARD_EVOLUTION_BASE_ID = "exe_card_evolution_base_id";
		public static readonly string EXE_CARD_EVOLUTION_EVOL_ID = "exe_card_evolution_evol_id";
		public static readonly string EXE_GACHA_CNT = "exe_gacha_cnt";
		public static readonly string EXE_GACHA_GROUP_ID = "exe_gacha_group_id";
		public static readonly string EXE_GACHA_ID = "exe_gacha_id";
		public static readonly string EXE_RAID_BATTLE_ATTACK_TYPE = "exe_raid_battle_attack_type";
		public static readonly string EXE_READY_RAID_BATTLE_ID = "exe_ready_raid_battle_id";
		public static readonly string EXE_READY_RAID_BATTLE_TYPE = "exe_ready_raid_battle_type";
		public static readonly string EXE_READY_USER_BATTLE_DECK = "exe_ready_user_battle_deck";
		public static readonly string EXE_READY_USER_BATTLE_OMID = "exe_ready_user_battle_omid";
		public static readonly string EXE_READY_USER_BATTLE_SMID = "exe_ready_user_battle_smid";
		public static readonly string EXE_SATGE_ID = "exe_satge_id";
		public static readonly string EXE_TUTORIAL_END_LEADERID = "exe_tutorial_end_leaderid";
		public static readonly string EXE_USER_BATTLE_RESULT_RESULT = "exe_user_battle_result_result";
		public static readonly string EXE_USER_BATTLE_RESULT_SCORE1 = "exe_user_battle_result_score1";
		public static readonly string EXE_USER_BATTLE_RESULT_SCORE2 = "exe_user_battle_result_score2";
		public static readonly string EXE_USER_CARD_LOCK_ID = "exe_user_card_lock_id";
		public static readonly string EXE_USER_CARD_LOCK_STATUS = "exe_user_card_lock_status";
		public static readonly string EXE_USER_EQUIPMENT_ID = "exe_user_equipment_id";
		public static readonly string EXE_USE_ITEM_CATEGORY_KEY = "exe_use_item_category_key";
		public static readonly string EXE_USE_ITEM_ID_KEY = "exe_use_item_id_key";
		public static readonly string EXE_USE_ITEM_NUM_KEY = "exe_use_item_num_key";
		public static readonly string EXE_USE_ITEM_SUB_CATEGORY_KEY = "exe_use_item_sub_category_key";
		public static readonly string GET_USER_CARD_DETAIL_ID = "get_user_card_detail_id";
		public static readonly string GET_USER_QUEST_ID = "get_user_quest_id";
		public static readonly string GET_USER_SUPPORTER_LIST_ID = "get_user_supporter_list_id";
		public static readonly string ID = "id";
		public static readonly string REG_SIMPLE_TUTORIAL_ID = "reg_simple_tutorial_id";
		public static readonly string REQUEST_RAID_BATTLE_TYPE = "request_raid_battle_type";
		public static readonly string TRANSACTION_ID = "transaction_id";
	}
}
