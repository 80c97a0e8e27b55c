/*
 * Holds fixed string names, grouped into public classes, with nested classes for the names that
 * sit under an outer name. For example, GachaDetailList.GachaList holds GACHA_INFO, and its nested
 * GachaInfo class holds the names used beneath it. Every member is a public static readonly
 * string, so nothing here changes after type initialization, and no instance or call order is
 * needed. A few fields copy another class's field or the string form of ItemModel.Category
 * members, and those copies are taken when the holding class is first initialized. Many strings
 * recur in several classes, and changing one literal leaves the equal literals elsewhere
 * untouched.
 */
using System;

namespace DefsJsonKey
{
//-----------------------------------------------------------
    public class GachaOpenList
    {
		/// <summary>
		/// LIST has the same text as GachaDetailList.GACHA_LIST, and GROUP_ID matches
		/// GachaList.GACHA_GROUP_ID and GachaResult.GACHA_GROUP_ID. They are separate fields, so
		/// editing the string in one class leaves the others as they are.
		/// </summary>
		public static readonly string LIST					= "gacha_list";			// ガチャ一覧
		public static readonly string GROUP_ID				= "gacha_group_id";		// ガチャグループID
		/// <summary>
		/// The same start_time and end_time pair recurs at each level of the gacha names: here, in
		/// TabList, in GachaList and in GachaInfo. Each level has its own fields even though the
		/// strings are equal.
		/// </summary>
		public static readonly string START_TIME			= "start_time";			// 表示開始時間
		public static readonly string END_TIME				= "end_time";			// 表示終了時間
		public static readonly string BANNER_IMG			= "banner_img";			// バナー画像URL
    }

    /// <summary>
    /// Three top-level names: a currency block, a tab list and a gacha list. The nested classes
    /// below carry the names used beneath each of them, following the same nesting.
    /// </summary>
    public class GachaDetailList
    {
		/// <summary>
		/// The block named here splits again into the two parts named by CategoryUserPoint.VIEW and
		/// CategoryUserPoint.CALC. Their inner names are in the View and Calc classes.
		/// </summary>
		public static readonly string CATEGORY_USER_POINT	= "category_user_point";// 通貨情報
		public static readonly string TAB_LIST			    = "tab_list";			// ガチャTabリスト
		public static readonly string GACHA_LIST			= "gacha_list";			// ガチャListリスト

        /// <summary>
        /// VIEW and CALC name two sub-parts. View lists two entries, one WALLET and one POINT. Calc
        /// lists three, with the wallet split into WALLET_FREE and WALLET_PAY.
        /// </summary>
        public class CategoryUserPoint
        {
            /// <summary>
            /// These are static readonly rather than const, so none of the names in this file can
            /// be used as a constant case label in a switch or as an attribute argument. Matching
            /// against them needs if/else or a lookup table.
            /// </summary>
            public static readonly string VIEW = "view";
            public static readonly string CALC = "calc";

			public class View 
			{
				/// <summary>
				/// Unlike most of the file, these values are upper case and equal to their own
				/// field names. Ordinary C# string comparison is case-sensitive, so only the exact
				/// text WALLET or POINT matches.
				/// </summary>
				public static readonly string WALLET = "WALLET";	// 通貨
				public static readonly string POINT = "POINT";	// ポイント
			}

			public class Calc
			{
                /// <summary>
                /// WALLET_FREE and WALLET_PAY extend View.WALLET with a suffix, and POINT_POINT
                /// does the same for View.POINT. Each is its own literal, so changing a View string
                /// does not carry over to these.
                /// </summary>
                public static readonly string WALLET_FREE = "WALLET_FREE";  // 無償WALLET
                public static readonly string WALLET_PAY = "WALLET_PAY";    // 有償WALLET
				public static readonly string POINT_POINT = "POINT_POINT";	// ユーザーポイント
			}
        }

        /// <summary>
        /// Names used within each entry of the list named by GachaDetailList.TAB_LIST. TAB_ID holds
        /// the same tab_id text as GachaList.TAB_ID, so entries of both lists carry the tab under
        /// one name.
        /// </summary>
        public class TabList
        {
			public static readonly string TAB_ID				= "tab_id";				//Tab ID
			public static readonly string INFO 					= "info";				//Message
			public static readonly string CHACHE_VERSION 		= "chache_version";		//cache Version
			/// <summary>
			/// Also the text of Skill.SkillAction.SORT_NUM. They are separate fields that hold
			/// equal strings.
			/// </summary>
			public static readonly string SORT_NUM 				= "sort_num";			//並び順
			public static readonly string START_TIME 			= "start_time";			//表示開始時間
			public static readonly string END_TIME 				= "end_time";   		//表示終了時間
			public static readonly string TAB_IMG 				= "tab_img";   		    //TAB画像URL
        }

        /// <summary>
        /// Names used within each entry of the list named by GachaDetailList.GACHA_LIST. GACHA_INFO
        /// names the part whose own names are in the nested GachaInfo class below.
        /// </summary>
        public class GachaList
        {
			public static readonly string GACHA_GROUP_ID		= "gacha_group_id";   	//ガチャグループID
			public static readonly string START_TIME			= "start_time";   		//表示開始時間
			public static readonly string END_TIME 				= "end_time";   		//表示終了時間
			public static readonly string TAB_ID	 			= "tab_id";   			//ガチャTab ID
			public static readonly string GACHA_INFO	 		= "gacha_info";   		//ガチャ情報

			/// <summary>
			/// Names read under gacha_info. RECOMMEND_INFO and DETAIL_LIST each lead to a further
			/// nested class below, RecommendInfo and DetailList, which hold the names one level
			/// deeper.
			/// </summary>
			public class GachaInfo
			{
				public static readonly string GACHA_TITLE				= "gacha_title";   		// ガチャタイトル
				public static readonly string TICKET_NUM				= "ticket_num";   		// 回せるのチケット数
				public static readonly string GACHA_CATEGORY			= "gacha_category";  	// ガチャ区分
				public static readonly string COLOR_ID					= "color_id";   		// カラーID
				public static readonly string GACHA_EXPLA 				= "gacha_expla";   		// ガチャ説明
				public static readonly string START_TIME				= "start_time";   		// 表示開始時間
				public static readonly string END_TIME 					= "end_time";   		// 表示終了時間
                public static readonly string PRIOD_TEXT                = "priod_text";         // 期間説明
                public static readonly string SUGOROKU_ID               = "sugoroku_id";        // すごろくID
                public static readonly string DETAIL_IMG				= "detail_img";   		// 詳細画像URL
                /// <summary>
                /// The field called ISSTEP reads step_up_flg, a string not built from the field
                /// name. A text search for the name must use step_up_flg rather than the field
                /// name.
                /// </summary>
                public static readonly string STEPCOUNT                 = "step_count";         // ステップ回数
                public static readonly string ISSTEP                    = "step_up_flg";        // ステップアップフラグ
                public static readonly string RECOMMEND_INFO			= "recommend_info";		// おすすめ情報
				public static readonly string PANEL_LIST				= "panel_list";   		// パネルListリスト
                public static readonly string GACHA_TYPE_ID             = "gacha_type_id";              // ガチャタイプID
                /// <summary>
                /// The three restricted_ names form a group of id, URL and text. Only RESTRICTED_ID
                /// carries a note about being null, so code reading that name has to handle a null
                /// value.
                /// </summary>
                public static readonly string RESTRICTED_ID             = "restricted_id";              // 制限文言ID（詳細ではNULL）
                public static readonly string RESTRICTED_URL            = "restricted_url";               // 制限文言URL
                public static readonly string RESTRICTED_TEXT           = "restricted_text";          // 制限文言
                /// <summary>
                /// Names the list whose entry names are in the nested DetailList class.
                /// Help.DETAIL_LIST holds the same detail_list text in a separate class.
                /// </summary>
                public static readonly string DETAIL_LIST               = "detail_list";


				/// <summary>
				/// Names under recommend_info. Entries of card_list use the CardList names below.
				/// The same card_list text is also held by GachaResult.UNIT_LIST.
				/// </summary>
				public class RecommendInfo
				{
					public static readonly string CARD_LIST					= "card_list";		// カード情報リスト
					public static readonly string PROVISION_INFO			= "provision_info";	// 提供先情報
                    public static readonly string PROVISION_LIST            = "provision_list"; // 提供先情報リスト

					public class CardList
					{
						/// <summary>
						/// CARD_ID holds card_id, the same text used by GachaResult.CARD_ID,
						/// CardLimitBreakAnim.CARD_ID and several other classes in this file.
						/// </summary>
						public static readonly string CARD_ID				= "card_id";		// カードID
						public static readonly string EVO_CARD_ID			= "evo_card_id";   	// リミットカードのカードID
						public static readonly string RECOMMEND_URL			= "recommend_url";  // 選択時に開くURL
					}
				}

                /// <summary>
                /// Names within each entry of detail_list. GACHA_ID here holds the same gacha_id
                /// text as GachaResult.GACHA_ID.
                /// </summary>
                public class DetailList
                {
                    public static readonly string GACHA_ID              = "gacha_id";               //ガチャID
                    public static readonly string GACHA_BTN_TITLE       = "gacha_btn_title";        //通常ボタンタイトル
                    public static readonly string GACHA_BTN_NAME        = "gacha_btn_name";         //通常ボタン名
                    public static readonly string SET_FLG               = "set_flg";                //まとめフラグ
                    public static readonly string UNIT_PRICE            = "unit_price";             //単価
                    public static readonly string GACHA_CNT             = "gacha_cnt";              //ガチャ回数
                    public static readonly string GACHA_POPUP_URL       = "gacha_popup_url";        //ガチャ演出
                    public static readonly string IS_WALLET             = "is_wallet";              //ウォレットチェック
                    public static readonly string GACHA_STATUS          = "gacha_status";           //ガチャ状態
                    /// <summary>
                    /// The field IS_BOX_RESET reads box_reset_flg, so the word order differs from
                    /// the field name. The same _flg suffix appears in step_up_flg, new_flg and
                    /// lock_flg elsewhere in this file.
                    /// </summary>
                    public static readonly string IS_BOX_RESET          = "box_reset_flg";          //ガチャBOXリセットフラグ
                }
			}
        }
    }

    /// <summary>
    /// BEFORE_PT/AFTER_PT and BEFORE_WALLET/AFTER_WALLET come in before and after pairs. The wallet
    /// pair holds the same strings as ItemExeCardLimitUp.BEFORE_WALLET and AFTER_WALLET.
    /// </summary>
    public class GachaResult
    {
		public static readonly string GACHA_GROUP_ID		= "gacha_group_id";   	// ガチャグループID
		public static readonly string GACHA_ID				= "gacha_id";   		// ガチャID
		public static readonly string BEFORE_PT				= "before_gacha_pt";  	// ガチャ前のPT
		public static readonly string AFTER_PT				= "after_gacha_pt";   	// ガチャ後のPT
        public static readonly string BEFORE_WALLET         = "before_wallet";      // ガチャ前のWALLET
        public static readonly string AFTER_WALLET          = "after_wallet";       // ガチャ後のWALLET
        /// <summary>
        /// The field named UNIT_LIST holds card_list, not a unit_ string, and matches
        /// RecommendInfo.CARD_LIST.
        /// </summary>
        public static readonly string UNIT_LIST             = "card_list";          // カードリスト
		public static readonly string CARD_ID 				= "card_id";   			// カードID
		/// <summary>
		/// The field GURASHU_ID reads equipment_id, the same text as Equipment.EQUIPMENT_ID.
		/// </summary>
		public static readonly string GURASHU_ID			= "equipment_id";   	// グラシュID
		/// <summary>
		/// FIRST_GET reads new_flg, the same text as UserCard.NEW_FLG.
		/// </summary>
		public static readonly string FIRST_GET				= "new_flg";   			// 初取得フラグ
		public static readonly string CARD_MASTER			= "card_master";   		// カードマスター情報
		public static readonly string CHARA_MASTER			= "chara_master";   	// キャラクターマスター情報
        /// <summary>
        /// Only the bare word type is stored here. It is distinct from the gacha_type_id name held
        /// by GachaInfo.GACHA_TYPE_ID.
        /// </summary>
        public static readonly string GACHA_TYPE			= "type";               // ガチャグループタイプ
    }

//-----------------------------------------------------------
    public class PurchaseOpenList
    {
		/// <summary>
		/// Names for the product list and its entries. DESCRIPTION and PRODUCT_DESCRIPTION both
		/// hold description, so a read through either field fetches the same name from whatever it
		/// is applied to.
		/// </summary>
		public static readonly string PURCHASE_PRODUCT_LIST			    = "product_list";               // 販売商品一覧
		public static readonly string STATUS		    				= "status";                     // 決済ストア判定
		public static readonly string QUANTITY					        = "quantity";               	// 購入数量
        public static readonly string FREE                              = "free";                       // 無償ポイント
		public static readonly string AMOUNT						    = "amount";           			// 購入金額
		public static readonly string BONUS   	             			= "bonus";      				// ボーナス量
		public static readonly string MAD_CVPOINT_ID					= "mad_cvpoint_id"; 			// 課金商品ID
		public static readonly string CURRENCY   						= "currency";      				// 購入通貨
		public static readonly string PRODUCT_NAME   					= "product_name";      			// 商品名
		public static readonly string INCREASE 	             			= "increase";  		     		// 商品キャッチ
		public static readonly string NOTE 	            				= "note";  		     			// 商品補足
		/// <summary>
		/// INCREASE_FLG is its own name, increase_flg, and is not derived from INCREASE. Each is
		/// read separately.
		/// </summary>
		public static readonly string INCREASE_FLG 	            		= "increase_flg";  		     	// アイテム存在フラグ
		public static readonly string DESCRIPTION 	            		= "description";  		     	// アイテム説明文
		public static readonly string ITEM_TYPE 	            		= "item_type";  		     	// アイテムタイプ
		public static readonly string ITEM_ID 	            			= "item_id";  		     			// アイテムID
		public static readonly string PRODUCT_DESCRIPTION 	            = "description";  		     		// 商品説明文
    }
	
//-----------------------------------------------------------
	public class GetDeckList
	{	
		/// <summary>
		/// ACTIVE_TEAM_NO names a single team number. TEAM_LIST and ORIGIN_TEAM_LIST name two
		/// separate lists whose texts differ only by the origin_ prefix.
		/// </summary>
		public static readonly string ACTIVE_TEAM_NO					= "active_team_no";				// 　最後に出撃を行ったチームNo
		public static readonly string TEAM_LIST							= "team_list";					// 　チームリスト
        public static readonly string ORIGIN_TEAM_LIST                  = "origin_team_list";           // 　オリジンチームリスト
    }	

//-----------------------------------------------------------
    public class UserCard
    {
        /// <summary>
        /// LIST and DETAIL name the card collection and a single card, and the remaining fields
        /// name per-card values. DETAIL equals CardLimitBreakAnim.USERCARD_DETAIL.
        /// </summary>
        public static readonly string LIST = "user_card_list";
        public static readonly string DETAIL = "user_card_detail";
        public static readonly string USER_CARD_ID = "user_card_id";
        /// <summary>
        /// Copied from Card.ID when UserCard is first initialized, so its text follows Card and is
        /// not written here. If Card's own initializer read a UserCard field, this would see null,
        /// since C# runs each static initializer once and a cycle exposes the half-set class.
        /// </summary>
        public static readonly string CARD_ID = Card.ID;
        public static readonly string SET_USER_EQUIPMENT_ID = "set_user_equipment_id";
        public static readonly string LEVEL = "level";
        public static readonly string EXP = "exp";
        public static readonly string USE_FLG = "use_flg";
        public static readonly string NEW_FLG = "new_flg";
		public static readonly string LOCK_FLG = "lock_flg";
        /// <summary>
        /// SKILL_LEVEL reads card_skill_level, with a card_ prefix that the field name lacks.
        /// </summary>
        public static readonly string SKILL_LEVEL = "card_skill_level";
        public static readonly string FRIEND_SHIP = "friendship_pt";
        public static readonly string LIMIT_BREAK_CNT = "limit_break_cnt";
        public static readonly string STATUS = "status";
        /// <summary>
        /// Six add_*_cnt counters, one for each stat. CardCompositionResult carries base_ and
        /// after_ forms of only the hp, at and df counters.
        /// </summary>
        public static readonly string ADD_HP_COUNT = "add_hp_cnt";
        public static readonly string ADD_ATTACK_COUNT = "add_at_cnt";
        public static readonly string ADD_DEFENSE_COUNT = "add_df_cnt";
        public static readonly string ADD_SPEED_COUNT = "add_sp_cnt";
        public static readonly string ADD_EVADE_COUNT = "add_evade_cnt";
        public static readonly string ADD_TECHNIQUE_COUNT = "add_technique_cnt";
    }

    /// <summary>
    /// USERCARD_DETAIL, CARD_ID, CARD_MASTER and MTRL_CARD_ID_LIST hold the same four strings as
    /// the like-named fields of CardComposition.CardCompositionAnim. That class adds ELEMENT and
    /// COMP_RESULT.
    /// </summary>
    public class CardLimitBreakAnim
    {
        public static readonly string USERCARD_DETAIL       = "user_card_detail";       // ユーザーカードステータス
        public static readonly string CARD_ID               = "card_id";                // カードマスターID
        public static readonly string CARD_MASTER           = "card_master";            // カードマスター
        public static readonly string MTRL_CARD_ID_LIST     = "mtrl_card_id_list";      // 素材カードリスト
    }

    public class CardLimitBreackResult
    {
        /// <summary>
        /// This pair follows the base_ and after_ pattern used throughout
        /// CardComposition.CardCompositionResult.
        /// </summary>
        public static readonly string BASE_LIMIT_BREAK_COUTN    = "base_limit_break_cnt";       // 進化前リミットブレイク回数
        public static readonly string AFTER_LIMIT_BREAK_COUTN   = "after_limit_break_cnt";      // 進化後リミットブレイク回数
    }

    /// <summary>
    /// These names are camelCase, apart from the last two, which are snake_case. Attack, defense,
    /// speed and cost come as after/add pairs, while technique and evade come as pre/add pairs.
    /// </summary>
    public class EquippedCardStatus
    {
        /// <summary>
        /// afterAttack and afterDefense are also held by CompoBaseCard.AFTER_ATTACK and
        /// CompoBaseCard.AFTER_DEFENSE.
        /// </summary>
        public static readonly string AFTER_ATTACK      = "afterAttack";        // 実行後色んな攻撃力
        public static readonly string ADD_ATTACK        = "addAttack";          // 増加した攻撃力
        public static readonly string AFTER_DEFENSE     = "afterDefense";       // 実行後防御力
        public static readonly string ADD_DEFENSE       = "addDefense";         // 増加した防御力
        public static readonly string AFTER_SPEED       = "afterSpeed";         // 実行後速さ
        public static readonly string ADD_SPEED         = "addSpeed";           // 増加した速さ
        public static readonly string PRE_TECHNIQUE     = "preTechnique";       // 実行前の技量
        public static readonly string ADD_TECHNIQUE     = "addTechnique";       // 増加した技量
        public static readonly string PRE_EVADE         = "preEvade";           // 実行前の加護
        public static readonly string ADD_EVADE         = "addEvade";           // 増加した加護
        public static readonly string AFTER_COST        = "afterCost";          // 実行後のコスト
        public static readonly string ADD_COST          = "addCost";            // 増加したコスト
        /// <summary>
        /// Parallels CompoBaseCard.IS_SELECT_MATERIAL, which uses the same isSelect prefix for
        /// material cards.
        /// </summary>
        public static readonly string IS_SELECT_EQUIPMENT   = "isSelectEquipment";      // 装着可能グラシュ判定
        /// <summary>
        /// EQUIP_LIMIT_BREAK_COUNT holds limit_break_cnt, the same text as
        /// UserCard.LIMIT_BREAK_CNT. EQUIP_RARITY equals Equipment.RARITY.
        /// </summary>
        public static readonly string EQUIP_LIMIT_BREAK_COUNT   = "limit_break_cnt";    // 装着グラシュのLimitBreak数
        public static readonly string EQUIP_RARITY              = "rarity";             // 装着グラシュのレアリティ
    }

    /// <summary>
    /// COMP_RESULT in both nested classes holds comp_result, and CardCompositionAnim also repeats
    /// comp_result. COMP_EXP here is comp_exp, but CardCompositionResult.COMP_EXP is get_exp, so
    /// the two fields with the same name point at different names.
    /// </summary>
    public class CardComposition
    {
        public static readonly string COMP_EXP              = "comp_exp";     // 増加した経験値
        public static readonly string COMP_RESULT           = "comp_result";  // 合成結果
        public static readonly string TOTAL_PRICE           = "total_price";  // 合成にかかる総額ゴールド
        /// <summary>
        /// Copied from UserInfo.MONEY when CardComposition is first initialized. An initialization
        /// cycle between the two classes would leave one side reading null.
        /// </summary>
        public static readonly string MONEY                 = UserInfo.MONEY; // 残金

        public class CardCompositionAnim
        {
            public static readonly string USER_CARD_DETAIL      = "user_card_detail";     // ユーザーの持つカードの詳細情報
            public static readonly string CARD_ID               = "card_id";              // カードの固有ID
            public static readonly string CARD_MASTER           = "card_master";          // カードのマスター情報
            /// <summary>
            /// element is also the text of Skill.SkillAction.ELEMENT.
            /// </summary>
            public static readonly string ELEMENT               = "element";              // elemente名
            public static readonly string COMP_RESULT           = "comp_result";          // 合成結果
            public static readonly string MTRL_CARD_ID_LIST     = "mtrl_card_id_list";    // 合成で選んだID
        }

        /// <summary>
        /// Six base_/after_ pairs: card level, equipment level, skill level and the hp, at and df
        /// counts. These sit beside the single COMP_EXP and COMP_RESULT names.
        /// </summary>
        public class CardCompositionResult
        {
            public static readonly string COMP_EXP = "get_exp";             // 獲得経験値
            public static readonly string COMP_BASE_CARD_LEVEL = "base_card_level";          // 合成される方のレベル
            public static readonly string COMP_AFTER_CARD_LEVEL = "after_card_level";         // 合成後のカードレベル

            /// <summary>
            /// This pair spells equipment in full, matching the equipment_ prefix used in the
            /// Equipment class.
            /// </summary>
            public static readonly string COMP_BASE_EQUIP_LEVEL = "base_equipment_level";   // 装備グラシュのレベル
            public static readonly string COMP_AFTER_EQUIP_LEVEL = "after_equipment_level";  // 装備グラシュの最大装備レベル

            public static readonly string COMP_BASE_SKILL_LEVEL = "base_skill_level";       // スキルレベル
            public static readonly string COMP_AFTER_SKILL_LEVEL = "after_skill_level";     // 合成後のスキルレベル

            public static readonly string COMP_BASE_ADD_HP_COUNT = "base_add_hp_cnt";       // 進化前の追加HP配分回数
            public static readonly string COMP_AFTER_ADD_HP_COUNT = "after_add_hp_cnt";     // 進化後の追加HP配分回数

            public static readonly string COMP_BASE_ADD_ATTACK_COUNT = "base_add_at_cnt";       // 進化前の追加Attack配分回数
            public static readonly string COMP_AFTER_ADD_ATTACK_COUNT = "after_add_at_cnt";     // 進化後の追加Attack配分回数

            public static readonly string COMP_BASE_ADD_DEFENSE_COUNT = "base_add_df_cnt";       // 進化前の追加Defense配分回数
            public static readonly string COMP_AFTER_ADD_DEFENSE_COUNT = "after_add_df_cnt";     // 進化後の追加Defense配分回数

			public static readonly string COMP_RESULT = "comp_result";									// 合成結果
        }
    }

    /// <summary>
    /// camelCase names in pre/after pairs for limit break, level, skill level, compose limit, hp,
    /// attack and defense. The slider, material, gold and exp names stand alone.
    /// </summary>
    public class CompoBaseCard
    {
        public static readonly string NAME = "name";
        public static readonly string PRE_LIMIT_BREAK = "preLimitBreak";
        public static readonly string AFTER_LIMIT_BREAK = "afterLimitBreak";
        public static readonly string PRE_LV = "preLevel";
        public static readonly string AFTER_LV = "afterLevel";
        public static readonly string PRE_SKILL_LV = "preSkillLevel";
        public static readonly string AFTER_SKILL_LV = "afterSkillLevel";
        /// <summary>
        /// SLIDER_MAX_VALUE and SLIDER_NOW_VALUE form a max and current pair. REMAINING_EXP is a
        /// separate name and is not built from them.
        /// </summary>
        public static readonly string SLIDER_MAX_VALUE = "sliderMaxValue";
        public static readonly string SLIDER_NOW_VALUE = "sliderNowValue";
        public static readonly string REMAINING_EXP = "remainingExp";
        public static readonly string MATERIAL_COUNT = "materialCount";
        public static readonly string USE_GOLD = "useGold";
        public static readonly string GET_EXP = "getExp";

        public static readonly string AFTER_CARD_COMPO_LIMIT = "afterCardCompoLimit";       // 合成後のカードリミット
        public static readonly string PRE_CARD_COMPO_LIMIT = "preCardCompoLimit";          // 合成前のカードリミット
        public static readonly string CARD_COMPO_LIMIT_MAX = "cardCompoLimitMax";          // カードリミットの最大値

        public static readonly string PRE_HP = "preHp";                 // 合成前に配分されているHP
        public static readonly string AFTER_HP = "afterHp";             // 合成後に配分されているHP

        public static readonly string PRE_ATTACK = "preAttack";         // 合成前に配分されているAttack
        public static readonly string AFTER_ATTACK = "afterAttack";     // 合成後に配分されているAttack

        public static readonly string PRE_DEFENSE = "preDefense";       // 合成前に配分されているDefense
        public static readonly string AFTER_DEFENSE = "afterDefense";   // 合成後に配分されているDefense

        public static readonly string IS_SELECT_MATERIAL        = "isSelectMaterial";     // 既に選択中の素材カード判定
    }

    /// <summary>
    /// Names for equipment masters, owned equipment and evolution. SET_USER_CARD_ID here mirrors
    /// UserCard.SET_USER_EQUIPMENT_ID by its set_ prefix, one name on each side of the card and
    /// equipment link.
    /// </summary>
    public class Equipment
    {
        public static readonly string MASTER = "equipment_master";
        public static readonly string DETAIL = "user_equipment_detail";
        public static readonly string LEVEL_UP_MASTER = "level_up_master";
        public static readonly string USER_EQUIPMENT_LIST = "user_equipment_list";
        /// <summary>
        /// The string uses the short evo_ prefix, as EVO_EQUIPMENT below does.
        /// </summary>
        public static readonly string EVOLVE_EQUIPMENT_MSTER = "evo_equipment_master";
        public static readonly string EQUIPMENT_ID = "equipment_id";
        public static readonly string USER_EQUIPMENT_ID = "user_equipment_id";
        public static readonly string SET_USER_CARD_ID = "set_user_card_id";
        public static readonly string LIMIT_TYPE = "equipment_limit_type";
        /// <summary>
        /// Three available_ names cover element, character id and card id. The field called
        /// AVAILABLE_TYPE reads available_character_element.
        /// </summary>
        public static readonly string AVAILABLE_TYPE = "available_character_element";
        public static readonly string AVAILABLE_CHARACTER = "available_character_id";
        public static readonly string AVAILABLE_CARD = "available_card_id";
        public static readonly string DESCRIPTION = "description";
        public static readonly string ASSET_URL = "equipment_asset_url";
        public static readonly string EQUIPPED_CARD_NAME = "set_user_card_name_level";
        public static readonly string BASE_EQUIPMENT = "base_equipment";
        public static readonly string EVO_EQUIPMENT = "evo_equipment";
        public static readonly string MTRL_EQUIPMENT_ID_LIST = "mtrl_equipment_id_list";

        /// <summary>
        /// The bare word name is also held by Character.NAME, ItemUserList.NAME and
        /// CompoBaseCard.NAME.
        /// </summary>
        public static readonly string GURASHU_NAME = "name";
        /// <summary>
        /// Three _def names for attack, speed and defense, then two _text names for technique and
        /// evade. The field DEFENCE_DEF stores defense_def.
        /// </summary>
        public static readonly string ATTACK_DEF = "attack_def";
        public static readonly string SPEED_DEF = "speed_def";
        public static readonly string DEFENCE_DEF = "defense_def";
        public static readonly string TECHNIQUE_TEXT = "technique_text";
        public static readonly string EVADE_TEXT = "evade_text";
        public static readonly string RARITY                    = "rarity";
        /// <summary>
        /// The bare word equipment, distinct from every equipment_ prefixed name in this class.
        /// </summary>
        public static readonly string EQUIP_IN_LIST             = "equipment";
        public static readonly string EQUIPMENT_NAME_IMAGE_PATH = "equipment_name_img_path";

    }
	
	/// <summary>
	/// ID, SEND_ID, MESSAGE, TITLE, SEND_TIME, RECEIVE_TIME and LIMIT_TIME hold the same strings as
	/// the like-named fields of ScenarioTransferred. SEND_TYPE matches ScenarioTransferred.TYPE.
	/// </summary>
	public class Present
	{
		public static readonly string LIST			= "present_list";					// プレゼントリスト
		public static readonly string ID 			= "id";		  						// プレゼントID
		public static readonly string SEND_TYPE		= "send_type";			  			// 送信者タイプ
		public static readonly string SEND_ID 		= "send_id";			    		// 送信者ID
		public static readonly string MESSAGE 		= "message";		  				// 本文
		public static readonly string TITLE 		= "title";			    			// タイトル
		public static readonly string SEND_TIME 	= "send_time";      			    // 送信時間
		public static readonly string RECEIVE_TIME 	= "receive_time";  			        // 受信時間
        public static readonly string LIMIT_TIME 	= "limit_time";                     // 受取期限
    }

    /// <summary>
    /// DETAIL and MASTER use the chara_ prefix, and MASTER equals GachaResult.CHARA_MASTER. ID
    /// holds the longer character_id.
    /// </summary>
    public class Character
    {
        public static readonly string DETAIL                = "chara_detail";               // キャラ詳細ステータス
        public static readonly string MASTER                = "chara_master";               // キャラマスタ
        public static readonly string ID                    = "character_id";               // キャラクタID
        public static readonly string NAME                  = "name";                       // キャラ名
        public static readonly string NAME_YOMI             = "name_yomi";                  // キャラ名読み
        public static readonly string CHARACTER_TYPE        = "character_type";             // キャラタイプ　girl,boy
        public static readonly string HEIGHT                = "height";                     // 身長
        public static readonly string WEIGHT                = "weight";                     // 体重
        /// <summary>
        /// The three size names begin with a digit, so they could not be C# identifiers. They are
        /// reachable only as strings like these.
        /// </summary>
        public static readonly string BUST_SIZE             = "3size_b";                    // スリーサイズ　バスト
        public static readonly string WAIST_SIZE            = "3size_w";                    // スリーサイズ　ウエスト
        public static readonly string HIP_SIZE              = "3size_h";                    // スリーサイズ　ヒップ
        public static readonly string FAVORITE              = "favorite";                   // お気に入り
        public static readonly string PERSONALITY           = "personality";                // 性格
        public static readonly string HOBBY                 = "hobby";                      // 趣味
        public static readonly string CLUB_NAME             = "club_name";                  // クラブ名
        public static readonly string CV_NAME               = "cv_name";                    // 担当声優
    }

    /// <summary>
    /// KEY, UPDATE_TIME, STATUS, IMAGE_URL, TITLE and DETAIL hold the same strings as in
    /// InformationDetail. This class adds three list names.
    /// </summary>
    public class News
    {
        public static readonly string LIST                  = "news_list";                 // お知らせ
        public static readonly string NOTIFICATION_LIST     = "notification_list";         // インフォメーション
        public static readonly string INFORMATION_LIST      = "information_list";          // お知らせ情報
        public static readonly string KEY                   = "key";                       // 管理番号
        public static readonly string UPDATE_TIME           = "update_time";               // 作成時間
        public static readonly string STATUS                = "status";                    // 既読か未読ステータス
        public static readonly string IMAGE_URL             = "image_url";                 // 画像URL
        public static readonly string TITLE                 = "title";                     // タイトル
        public static readonly string DETAIL                = "detail";                    // 内容
    }

    /// <summary>
    /// Shares six strings with News and adds DESCRIPTION, which holds the same description text as
    /// Equipment.DESCRIPTION.
    /// </summary>
    public class InformationDetail
    {
        public static readonly string DESCRIPTION           = "description";                // 説明文
        public static readonly string KEY                   = "key";                        // 管理キー
        public static readonly string UPDATE_TIME           = "update_time";                // 作成時間
        public static readonly string STATUS                = "status";                     // ステータス
        public static readonly string IMAGE_URL             = "image_url";                  // 画像URL
        public static readonly string TITLE                 = "title";                      // タイトル
        public static readonly string DETAIL                = "detail";                     // 詳細
    }
//-----------------------------------------------------------
	public class ThumbnailItem
	{
		/// <summary>
		/// ITEM_ID and ITEM_TEXT copy ItemUserList fields. Initializing ThumbnailItem therefore
		/// runs ItemUserList's initializer too, including its ItemModel.Category ToString calls. An
		/// exception there would surface as a TypeInitializationException.
		/// </summary>
		public static readonly string ITEM_ID				= ItemUserList.ITEM_ID;			// アイテムID
		/// <summary>
		/// MAX_NUM and PLAYER_NUM are camelCase, unlike the copied snake_case fields.
		/// BannerItem.Button.PLAYER_NUM copies PLAYER_NUM.
		/// </summary>
		public static readonly string MAX_NUM				= "maxNum";   					// 持てる上限
		public static readonly string PLAYER_NUM			= "playerNum";   				// 使用可能回数
		public static readonly string ITEM_TEXT				= ItemUserList.ITEM_TEXT;		// アイテム説明文
	}

//-----------------------------------------------------------
	public class ItemExeUse
	{
		/// <summary>
		/// BEFORE_ITEM_NUM and AFTER_ITEM_NUM hold the same strings as in FriendshipItemExeUse, so
		/// the two classes read item counts under one name.
		/// </summary>
		public static readonly string BEFORE_ITEM_NUM		= "before_item_num";			// 使用前の回復アイテム数
		public static readonly string AFTER_ITEM_NUM		= "after_item_num";   			// 使用後の回復アイテム数
		public static readonly string BEFORE_RECOVERY_PT	= "before_recovery_pt";  		// 使用前の回復PT
		public static readonly string AFTER_RECOVERY_PT		= "after_recovery_pt";   		// 使用後の回復PT
	}

//-----------------------------------------------------------
	public class ItemExeCardLimitUp
	{
		public static readonly string BEFORE_WALLET			= "before_wallet";				// 使用前のWALLET
		public static readonly string AFTER_WALLET			= "after_wallet";   			// 使用後のWALLET
		/// <summary>
		/// The card limits read before_unit_max and after_unit_max, with unit in the string where
		/// the field names say CARD.
		/// </summary>
		public static readonly string BEFORE_CARD_MAX		= "before_unit_max";  			// 使用前のカード最大所持数
		public static readonly string AFTER_CARD_MAX		= "after_unit_max";   			// 使用後のカード最大所持数
		public static readonly string BEFORE_EQUIP_MAX		= "before_equipment_max";  		// 使用前のグラシュ最大所持数
		public static readonly string AFTER_EQUIP_MAX		= "after_equipment_max";   		// 使用後のグラシュ最大所持数
	}

//-----------------------------------------------------------
	public class FriendshipItemExeUse
	{
		public static readonly string BEFORE_ITEM_NUM			= "before_item_num";			// 使用前の好感度アイテム数
		public static readonly string AFTER_ITEM_NUM			= "after_item_num";   			// 使用後の好感度アイテム数
		public static readonly string BEFORE_FRIENDSHIP_PT		= "before_friendship_pt";  		// 使用前の好感度PT
		public static readonly string AFTER_FRIENDSHIP_PT		= "after_friendship_pt";   		// 使用後の好感度PT
		public static readonly string MAX_FRIENDSHIP_PT			= "max_friendship_pt";   		// キャラクターの好感度MAX値
        /// <summary>
        /// Same text as UserCard.LIMIT_BREAK_CNT and EquippedCardStatus.EQUIP_LIMIT_BREAK_COUNT.
        /// </summary>
        public static readonly string LIMIT_BREAK_CNT           = "limit_break_cnt";            // カードのリミットブレイク回数
        public static readonly string CARD_MASTER               = "card_master";                // カードのマスター情報

		/// <summary>
		/// Same text as GetUserBattleResult.FRIENDSHIP_MAX_LIST.
		/// </summary>
		public static readonly string FRIENDSHIP_MAX_LIST		= "friendship_max_list";   		// 好感度MAXリスト

		/// <summary>
		/// Holds the same four strings as GetUserBattleResult.FriendshipMaxList. The classes are
		/// separate, so editing one leaves the other unchanged.
		/// </summary>
		public class FriendshipMaxList
		{
			public static readonly string CARD_ID				= "card_id";					// カードマスターにあるカードID
			public static readonly string SELIF 				= "selif";			   			// キャラクターの好感度MAX時台詞
			public static readonly string CARD_IMG_URL			= "card_img_url";   			// カード画像URL
			public static readonly string VOICE_ASSET_URL		= "voice_asset_url";   			// 台詞ボイスURL
		}
	}

//-----------------------------------------------------------
	public class NoticeList
	{
		/// <summary>
		/// Three _cnt counts, one each for presents, raids and scenarios.
		/// </summary>
		public static readonly string PRESENT_COUNT				= "present_cnt";				// 未受け取りのプレゼント
		public static readonly string RAID_COUNT				= "raid_cnt";					// 終了済のレイド戦
		public static readonly string UNREAD_SCENARIO_COUNT		= "unread_scenario_cnt";		// 未読のストーリー
	}

//----------------------------------------------------
	public class Skill
	{
		/// <summary>
		/// Most names carry a skill_ prefix, but LEVEL_MAX is the bare level_max. EXPLANATION reads
		/// skill_expla.
		/// </summary>
		public static readonly string MASTER					= "skill_master";					// スキルマスタ
		public static readonly string ID						= "skill_id";						// スキルID
		public static readonly string TYPE						= "skill_type";						// 固定スキル / リーダースキル
		public static readonly string NAME						= "skill_name";						// スキル名
		public static readonly string EXPLANATION				= "skill_expla";					// スキル説明文
		public static readonly string LEVEL_MAX					= "level_max";						// LvひとまずはMAX固定

		public class SkillAction
		{
			public static readonly string SKILL_ACTION_MASTER	= "skill_action_master";			// Skill_Action配列
			public static readonly string SORT_NUM				= "sort_num";						// 並び順
			public static readonly string DIRECTION				= "direction";						// 使用場所
            public static readonly string DIRECTION_CHARA_ID    = "direction_chara_id";             // 適用対象
			public static readonly string ELEMENT				= "element";						// 現状メイン演出拡張(1/2/9のみ値定義がある)
			public static readonly string ACTION_TYPE			= "action_type";					// 基本的に通常攻撃(1/2/3)と固定値

			/* 次の選択タイプのキーだけは配列で来る可能性があるのでSkillModelで考慮する事 */

			public static readonly string EFFECT_CONTENTS_TYPE	= "effect_contents_type";			// スキル判定時、行う効果処理判断プラス植え付け効果の値
			/// <summary>
			/// CALCULATE_LIST names a list. The calculate_ names below come as value and rate pairs
			/// for the base, minimum and maximum.
			/// </summary>
			public static readonly string CALCULATE_LIST		= "calculate_list";					// 固定効果配列
			public static readonly string CALCULATE_TYPE		= "calculate_type";					// 固定効果処理判断
			public static readonly string CALCULATE_VALUE		= "calculate_value";				// 固定効果値
			public static readonly string CALCULATE_RATE		= "calculate_rate";					// 固定効果率
			public static readonly string CALCULATE_MIN_VALUE	= "calculate_min_value";			// 最低値
			public static readonly string CALCULATE_MIN_RATE	= "calculate_min_rate";				// 最低率
			public static readonly string CALCULATE_MAX_VALUE	= "calculate_max_value";			// 最高値
			public static readonly string CALCULATE_MAX_RATE	= "calculate_max_rate";				// 最高率
			/// <summary>
			/// UserBattle.FlyingCircusModel holds the same two strings with _list appended:
			/// execute_timing_list and loss_effect_timing_list.
			/// </summary>
			public static readonly string EXECUTE_TIMING		= "execute_timing";					// 実行タイミング処理判断
			public static readonly string EXECUTE_COUNT			= "execute_cnt";					// 実行数値
			public static readonly string LOSS_EFFECT_TIMING	= "loss_effect_timing";				// 効果ロスタイミング処理判断
			public static readonly string EFFECT_DURATION		= "effect_duration";				// 効果持続時間
		}
	}

//-----------------------------------------------------------
	public class GetUserBattleResult
	{
		public static readonly string USER_BATTLE_INFO		= "user_battle_info";			// ユーザーバトル情報
		public static readonly string FRIENDSHIP_MAX_LIST		= "friendship_max_list";		// 友情覚醒メッセージリスト
		public static readonly string CARD_MASTER				= "card_master";				// カードマスター

		public class UserBattleInfo
		{
			public static readonly string BATTLE_RESULT		= "battle_result";			// バトル結果
			public static readonly string WIN_CNT			= "win_cnt";				// 自身の現在の勝利数
			public static readonly string LOSE_CNT			= "lose_cnt";				// 自身の現在の敗北数
			public static readonly string ADD_WIN_CNT		= "add_win_cnt";			// 増えた勝利数
			public static readonly string ADD_LOSE_CNT		= "add_lose_cnt";			// 増えた敗北数
			/// <summary>
			/// These use a supporter_ prefix, while UserBattle.SupportInfoModel uses support_, so
			/// supporter_name and support_name are different names.
			/// </summary>
			public static readonly string SUPPORTER_MID		= "supporter_mid";			// 助っ人のMID
			public static readonly string SUPPORTER_NAME	= "supporter_name";			// 助っ人の名前
			public static readonly string SUPPORTER_LEVEL	= "supporter_level";		// 助っ人の団員ランク
			public static readonly string SUPPORTER_LEADER_CARD		= "supporter_leader_card";		// 助っ人のカードステータス
			public static readonly string FRIEND_FLG				= "friend_flg";					// 助っ人判別フラグ
			/// <summary>
			/// The slot number is appended with no separator. Slot 3 reads card_id3,
			/// st_friendship_pt3 and ed_friendship_pt3, and the numbers run from 1 to 5.
			/// </summary>
			public static readonly string CARD_ID1					= "card_id1";					// 1枚目のカードID
			public static readonly string ST_FRIENDSHIP_PT1			= "st_friendship_pt1";			// 1枚目のバトル更新前の好感度値
			public static readonly string ED_FRIENDSHIP_PT1			= "ed_friendship_pt1";			// 1枚目のバトル更新後の好感度値
			public static readonly string CARD_ID2					= "card_id2";					// 2枚目のカードID
			public static readonly string ST_FRIENDSHIP_PT2			= "st_friendship_pt2";			// 2枚目のバトル更新前の好感度値
			public static readonly string ED_FRIENDSHIP_PT2			= "ed_friendship_pt2";			// 2枚目のバトル更新後の好感度値
			public static readonly string CARD_ID3					= "card_id3";					// 3枚目のカードID
			public static readonly string ST_FRIENDSHIP_PT3			= "st_friendship_pt3";			// 3枚目のバトル更新前の好感度値
			public static readonly string ED_FRIENDSHIP_PT3			= "ed_friendship_pt3";			// 3枚目のバトル更新後の好感度値
			public static readonly string CARD_ID4					= "card_id4";					// 4枚目のカードID
			public static readonly string ST_FRIENDSHIP_PT4			= "st_friendship_pt4";			// 4枚目のバトル更新前の好感度値
			public static readonly string ED_FRIENDSHIP_PT4			= "ed_friendship_pt4";			// 4枚目のバトル更新後の好感度値
			public static readonly string CARD_ID5					= "card_id5";					// 5枚目のカードID
			public static readonly string ST_FRIENDSHIP_PT5			= "st_friendship_pt5";			// 5枚目のバトル更新前の好感度値
			public static readonly string ED_FRIENDSHIP_PT5			= "ed_friendship_pt5";			// 5枚目のバトル更新後の好感度値

			/// <summary>
			/// USER_CARD_ID, LEVEL and LIMIT_BREAK_CNT hold the same strings as the like-named
			/// UserCard fields.
			/// </summary>
			public class SupporterLeaderCard
			{
				public static readonly string USER_CARD_ID	= "user_card_id";		// ユーザーカードID
				public static readonly string CARD_ID		= "card_id";			// カードID
				public static readonly string LEVEL			= "level";				// レベル
				public static readonly string LIMIT_BREAK_CNT	= "limit_break_cnt";		// リミットブレイク回数
			}
		}
		/// <summary>
		/// Duplicates FriendshipItemExeUse.FriendshipMaxList string for string, in a separate
		/// class.
		/// </summary>
		public class FriendshipMaxList
		{
			public static readonly string CARD_ID				= "card_id";					// カードマスターにあるカードID
			public static readonly string SELIF 				= "selif";			   			// キャラクターの好感度MAX時台詞
			public static readonly string CARD_IMG_URL			= "card_img_url";   			// カード画像URL
			public static readonly string VOICE_ASSET_URL		= "voice_asset_url";   			// 台詞ボイスURL
		}
	}

//-----------------------------------------------------------
	public class BannerItem
	{
		/// <summary>
		/// All three fields copy ItemUserList. The nested Button class has its own initializer, and
		/// its PLAYER_NUM pulls in ThumbnailItem, then ItemUserList and then ItemModel.Category.
		/// </summary>
		public static readonly string NAME				= ItemUserList.NAME;				// アイテム名称
		public static readonly string ITEM_TEXT			= ItemUserList.ITEM_TEXT;			// アイテム説明文
		public static readonly string COUNT_NAME		= ItemUserList.COUNT_NAME;			// 回数付き名称

		public class Button
		{
			/// <summary>
			/// CATEGORY is plain lowercase, while the other three Button names are camelCase.
			/// </summary>
			public static readonly string CATEGORY			= "category";					// アイテムカテゴリ
			public static readonly string EXECUTION_NUM		= "executionNum";				// 使用時に減るのアイテム数
			public static readonly string PLAYER_NUM		= ThumbnailItem.PLAYER_NUM;		// 使用可能回数
			public static readonly string ACTION_NAME_LIST	= "actionNameList";				// アイテム使用予測
		}
	}
//-----------------------------------------------------------
	public class ItemUserList
	{
        /// <summary>
        /// CATEGORY_RECOV and CATEGORY_EVO are not literals but the ToString text of
        /// ItemModel.Category.RECOV and EVO. If Category is an enum, that text is the member name,
        /// and renaming those members changes these strings.
        /// </summary>
        public static readonly string   ITEM_LIST_KEY     = "item_list";
        public static readonly string   CATEGORY_RECOV    = ItemModel.Category.RECOV.ToString();
        public static readonly string   CATEGORY_EVO      = ItemModel.Category.EVO.ToString();
        public static readonly string   ITEM_ID           = "item_id";                    // アイテムNo
        public static readonly string   NAME              = "name";                       // 名称
        public static readonly string   SUB_CATEGORY      = "sub_category";               // アイテムタイプ
        public static readonly string   NUM               = "num";                        // 現在数
        public static readonly string   USE_MAX           = "use_max";                    // 最大消費数
        public static readonly string   COUNT_NAME        = "count_name";                 // 回数付き名称
		public static readonly string   ITEM_TEXT		    = "item_text";					// アイテム説明文
		/// <summary>
		/// Two flags, one for AP and one for BP, that differ only in that letter pair.
		/// </summary>
		public static readonly string   RECOVERY_AP_ITEM_FLG	= "recovery_ap_item_flg";	    // AP回復アイテム判定フラグ
		public static readonly string   RECOVERY_BP_ITEM_FLG	= "recovery_bp_item_flg";	    // BP回復アイテム判定フラグ
    }

//-----------------------------------------------------------
    public class Help
    {
        /// <summary>
        /// TITLE and DETAIL_TITLE both hold title. Which one is read depends on the entry it is
        /// applied to, a title_list entry or a detail_list entry.
        /// </summary>
        public static readonly string TITLE_LIST            = "title_list";         // タイトルリスト
        public static readonly string DETAIL_LIST           = "detail_list";        // 詳細リスト

        public static readonly string KEY                   = "key";                // キー
        public static readonly string TITLE                 = "title";              // タイトル
        public static readonly string DETAIL_TITLE          = "title";              // タイトル
        public static readonly string TEXT                  = "text";               // 本文
    }

    /// <summary>
    /// Same text as UserBattle.USER_BATTLE_ID.
    /// </summary>
    public class ExeReadyUserBattle
    {
        public static readonly string USER_BATTLE_ID        = "user_battle_id";     // ユーザーバトルID
    }

    public class UserBattle
    {
        public static readonly string USER_BATTLE_ID        = "user_battle_id";     // ユーザーバトルID
        public static readonly string RESULT_IMAGE_PATH     = "result_path";        // リザルト画像パス
        public static readonly string USE_BP                = "use_bp";             // 使用BP


        /// <summary>
        /// FLYING_CIRCUS_MODEL names the part whose names are in FlyingCircusModel. Card lists,
        /// facilities and circle levels come as player, enemy and support triples, while victory
        /// points and names are only player and enemy pairs.
        /// </summary>
        public class UserBattleModel
        {
            public static readonly string USER_BATTLE_CONF      = "user_battle_conf";       // 全体情報
            public static readonly string ENEMY_VICTORY_POINT   = "enemy_victory_point";    // 勝利ポイント
            public static readonly string PLAYER_VICTORY_POINT  = "player_victory_point";   // プレイヤー勝利ポイント
            public static readonly string BATTLE_PLAYER_NAME    = "battle_player_name";     // プレイヤー名
            public static readonly string BATTLE_ENEMY_NAME     = "battle_enemy_name";      // 敵プレイヤー名
            public static readonly string SUPPORT_FRIEND_FLG    = "support_friend_flg";     // 助っ人フラグ
            public static readonly string SUPPORT_COUNT         = "support_count";          // サポーター数 
            public static readonly string PLAYER_USER_CARD_LIST = "player_user_card_list";     // 自分のチーム
            public static readonly string SUPPORT_USER_CARD_LIST= "support_user_card_list";    // 自分の使役フレンド
            public static readonly string PLAYER_FACILITY       = "player_facility";         // 自分の施設
            public static readonly string ENEMY_USER_CARD_LIST  = "enemy_user_card_list";   // 敵のチーム
            public static readonly string ENEMY_FACILITY     = "enemy_facility";             // 敵の施設
            public static readonly string FLYING_CIRCUS_MODEL   = "flying_circus_model";    // フライイングサーカス用定義
            public static readonly string ROUND_COUNT           = "round_count";            // 最大ラウンド数
            public static readonly string SUPPORT_FACILITY      = "support_facility";       // 使役フレンド施設
            public static readonly string CALL_AGAIN_API_URL    = "call_again_api_url";     // 再度APIをコールするURL
            public static readonly string IS_EXECUTION_LEADER_SKILL     = "is_execution_leader_skill";     // リーダースキル演出を実行できるかのFlg
            public static readonly string PLAYER_CIRCLE_LEVEL         = "player_circle_level";    // サークルレベル
            public static readonly string ENEMY_CIRCLE_LEVEL          = "enemy_circle_level";     // サークルレベル
            public static readonly string SUPPORT_CIRCLE_LEVEL        = "support_circle_level";   // サークルレベル
        }

        /// <summary>
        /// Enemy and player pairs for the selected card and the points, plus several is_ flags.
        /// </summary>
        public class FlyingCircusModel
        {
            public static readonly string ENEMY_SELECT_CARD     = "enemy_select_card";          // 敵選択カード
            public static readonly string PLAYER_SELECT_CARD    = "player_select_card";         // プレイヤー選択カード
            public static readonly string IS_FRONT_PLAYER       = "is_front_player";            // 表かどうか
            public static readonly string PLAYER_POINT          = "player_point";               // プレイヤー得点
            public static readonly string ENEMY_POINT           = "enemy_point";                // 敵得点
            public static readonly string IS_SHORTCUT           = "is_shortcut";                // ショートカット
            public static readonly string IS_DOGFIGHT           = "is_dogfight";                // ドッグファイト
            public static readonly string BUOY_COUNT            = "buoy_count";                 // ブイ個数
            public static readonly string IS_SUCCESS            = "is_success";                 // 成否
            public static readonly string USERBATTLE_ANIM_STATE = "userbattle_anim_state";      // ユーザーバトルアニメ
            public static readonly string EXECUTE_TIMING_LIST   = "execute_timing_list";        // 通常攻撃実行タイミングリスト
            public static readonly string LOSS_EFFECT_TIMING_LIST   = "loss_effect_timing_list";    // スキル効果減少タイミングリスト
        }

        public class Calculation
        {
            /// <summary>
            /// RARITY_SUPPORT_OTHER and RARITY_SUPPORT_FRIEND are plain words, unlike the battle_
            /// prefixed names around them.
            /// </summary>
            public static readonly string BATTLE_RARITY_SUPPORT     = "battle_rarity_support";      // サポート団員のレアリティ
            public static readonly string RARITY_SUPPORT_OTHER      = "other";                      // サポート団員のレアリティ「その他」
            public static readonly string RARITY_SUPPORT_FRIEND     = "friend";                     // サポート団員のレアリティ「フレンド」
            public static readonly string BATTLE_NORMAL_DAMAGE      = "battle_normal_damage";       // 通常攻撃ダメージ値
            public static readonly string BATTLE_CRITICAL_DAMAGE    = "battle_critical_damage";     // クリティカルダメージ値
            public static readonly string BATTLE_BONUS_ELEMENT      = "battle_bonus_element";       // ボーナス属性
        }

        /// <summary>
        /// Five stat names use the support_ prefix. The fifth is support_evasion, where
        /// EquippedCardStatus uses evade.
        /// </summary>
        public class SupportInfoModel
        {
            public static readonly string SUPPORT_THUMBNAIL         = "support_thumbnail";      // サムネイル画像URL
            public static readonly string SUPPORT_NAME              = "support_name";           // 助っ人の名前
            public static readonly string SUPPORT_TECHNIQUE         = "support_technique";      // 助っ人の技量
            public static readonly string SUPPORT_EVASION           = "support_evasion";        // 助っ人の加護
            public static readonly string SUPPORT_SPEED             = "support_speed";          // 助っ人の速さ
            public static readonly string SUPPORT_ATTACK            = "support_attack";         // 助っ人の攻撃力
            public static readonly string SUPPORT_DEFENSE           = "support_defense";        // 助っ人の防御力
            public static readonly string SUPPORT_PARTICIPATION     = "support_participation";  // 助っ人の参加状態
        }
    }

    public class ScenarioTransferred
    {
        /// <summary>
        /// Same send_type text as Present.SEND_TYPE.
        /// </summary>
        public static readonly string TYPE                  = "send_type";                  // 送付種別
        /// <summary>
        /// ITEM and CARD are values of send_type, not keys.
        /// </summary>
        public static readonly string ITEM                  = "I";                          // アイテム
        public static readonly string CARD                  = "C";                          // カード
        public static readonly string ID                    = "id";                         // ID
        public static readonly string SEND_ID               = "send_id";                    // 送付物ID
        public static readonly string SEND_NUM              = "send_num";                   // 送付数
        public static readonly string SEND_TIME             = "send_time";                  // 送付時間
        public static readonly string MESSAGE               = "message";                    // メッセージ
        public static readonly string TITLE                 = "title";                      // タイトル
        public static readonly string LIMIT_TIME            = "limit_time";                 // 受け取り期限
        public static readonly string RECEIVE_TIME          = "receive_time";               // 受け取った時間
        public static readonly string STATUS                = "status";                     // 受け取り状態
        public static readonly string ACTION                = "action";                     // クリック後に実行する関数名
    }

    /// <summary>
    /// Names split into raid_ fields and discovery_ fields. DISCOVERY_CARD_ID and
    /// DISCOVERY_LIMIT_BREAK_CNT go with DISCOVERY_NAME.
    /// </summary>
    public class RivalHistory
    {
        public static readonly string RAID_BATTLE_ID            = "raid_battle_id";             // レイドバトルID
        public static readonly string END_RAID_TIME             = "end_raid_time";              // レイド終了時間
        public static readonly string RAID_BOSS_NAME            = "raid_boss_name";             // レイドボス名
        public static readonly string RAID_BOSS_LEVEL           = "raid_boss_level";            // レイドボスレベル
        public static readonly string DISCOVERY_NAME            = "discovery_name";             // 発見者名
        public static readonly string DISCOVERY_CARD_ID         = "discovery_card_id";          // 発見者のカードID
        public static readonly string RESULT_MESSAGE            = "result_message";             // 結果メッセージ
        public static readonly string MVP_USER_NAME             = "mvp_user_name";              // MVPのユーザー名
        public static readonly string DISCOVERY_FLG             = "discovery_flg";              // 発見者フラグ
        public static readonly string DISCOVERY_LIMIT_BREAK_CNT = "discovery_limit_break_cnt";  // 発見者カードの凸数
    }
}
