using UnityEngine;

namespace DefsJsonKey
{
	public class GachaAnim
	{
		/// <summary>
		/// ガチャのグループID
		/// </summary>
		public static readonly string GACHA_GROUP_ID = "gacha_group_id";
		
		/// <summary>
		/// ガチャのID
		/// </summary>
		public static readonly string GACHA_ID = "gacha_id";
		
		/// <summary>
		///　ガチャを回す前の所持PT
		/// </summary>
		public static readonly string BEFORE_PT = "before_gacha_pt";
		
		/// <summary>
		/// ガチャを回した後の所持PT
		/// </summary>
		public static readonly string AFTER_PT = "after_gacha_pt";
		
		/// <summary>
		/// 前の所持金
		/// </summary>
		public static readonly string BEFORE_WALLET = "before_wallet";
		
		/// <summary>
		/// 後の所持金
		/// </summary>
		public static readonly string AFTER_WALLET = "after_wallet";
		
		/// <summary>
		/// 獲得したユニットのリスト
		/// </summary>
		public static readonly string UNIT_LIST = "card_list";
		
		/// <summary>
		/// ユニットID
		/// </summary>
		public static readonly string CARD_ID = "card_id";
		
		/// <summary>
		/// 初回取得フラグ
		/// </summary>
		public static readonly string FIRST_GET = "new_flg";
		
		/// <summary>
		/// 属性
		/// </summary>
		public static readonly string COLOR = "color";
		
		/// <summary>
		/// レベル
		/// </summary>
		public static readonly string LEVEL = "level";
		
		/// <summary>
		/// HPの現在値
		/// </summary>
		public static readonly string HP_TREND = "hp_trend";
		
		/// <summary>
		/// HPの初期値
		/// </summary>
		public static readonly string HP_DEF = "hp_def";
		
		/// <summary>
		/// HPの最大値
		/// </summary>
		public static readonly string HP_MAX = "hp_max";
		
		/// <summary>
		/// 力の現在値
		/// </summary>
		public static readonly string ATTACK_TREND = "attack_trend";
		
		/// <summary>
		/// 防御の現在値
		/// </summary>
		public static readonly string DEFENSE_TREND = "defense_trend";
		
		/// <summary>
		/// 防御の初期値
		/// </summary>
		public static readonly string DEFENSE_DEF = "defense_def";
		
		/// <summary>
		/// 防御の最大値
		/// </summary>
		public static readonly string DEFENSE_MAX = "defense_max";
		
		/// <summary>
		/// 回復力の現在値
		/// </summary>
		public static readonly string RECOVERY_TREND = "recovery_trend";
		
		/// <summary>
		/// 回復力の初期値
		/// </summary>
		public static readonly string RECOVERY_DEF = "recovery_def";
		
		/// <summary>
		/// 回復力の最大値
		/// </summary>
		public static readonly string RECOVERY_MAX = "recovery_max";
		
		/// <summary>
		/// クリティカル
		/// </summary>
		public static readonly string CRITICAL_PER = "critical_per";
		
		/// <summary>
		/// ユニットのアセットのURL
		/// </summary>
		public static readonly string CARD_ASSET_URL = "card_asset_url";
		
		/// <summary>
		/// ユニットのイメージ画像のパス
		/// </summary>
		public static readonly string CARD_IMG_PATH = "card_img_path";
		
		/// <summary>
		/// ユニットの背景画像のパス
		/// </summary>
		public static readonly string CARD_BG_IMG_PATH = "card_bg_img_path";
		
		/// <summary>
		/// ユニット名のパス
		/// </summary>
		public static readonly string CARD_NAME_IMG_PATH = "card_name_img_path";
		
		/// <summary>
		/// チーム名
		/// </summary>
		public static readonly string CLUB_NAME = "club_name";
		

	}
}
