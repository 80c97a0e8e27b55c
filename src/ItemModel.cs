using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item enums, lookup tables and icon-name helpers; DeSerialize and Serialize do nothing here.
/// </summary>
public class ItemModel : Model
{
	/// <summary> 回復アイテム </summary>
	public enum RecoveryItemId
	{
		/// <summary>
		/// スタミナ回復（大）
		/// </summary>
		ActionPtAll = ItemId.RecoveryActionPtAll,
		/// <summary>
		/// スタミナ回復（中）
		/// </summary>
		ActionPtRate50 = ItemId.RecoveryActionPtRate50,
		/// <summary>
		/// スタミナ回復（小）
		/// </summary>
		ActionPtRate30 = ItemId.RecoveryActionPtRate30,
		/// <summary>
		/// バトルポイント回復（大）
		/// </summary>
		BattlePtAll = ItemId.RecoveryBattlePtAll,
		/// <summary>
		/// バトルポイント回復（中）
		/// </summary>
		BattlePtRate50 = ItemId.RecoveryBattlePtRate50,
		/// <summary>
		/// バトルポイント回復（小）
		/// </summary>
		BattlePtRate30 = ItemId.RecoveryBattlePtRate30,
	}

	/// <summary> アイテム </summary>
	public enum ItemId
	{
		/// <summary>
		/// ItemId values are pinned because the icon names and RecoveryItemId/DearDegreeItemId
		/// derive from them.
		/// </summary>
		None = 0,

		//通貨
		WalletFree = 1,
		WalletPay = 2,
		GachaPt = 3,

		//回復
		RecoveryActionPtAll = 5,
		RecoveryActionPtRate50 = 6,
		RecoveryActionPtRate30 = 7,
		RecoveryBattlePtAll = 8,
		RecoveryBattlePtRate50 = 9,
		RecoveryBattlePtRate30 = 10,

		//絆アイテム
		FRIEND10 = 101,
		FRIEND30 = 102,
		FRIEND50 = 103,

		//ガチャチケット
		Ticket = 3004,
    }

	/// <summary> 絆職用アイテムID </summary>
	public enum DearDegreeItemId
	{
		/// <summary> 絆10 </summary>
		FRIEND10 = ItemId.FRIEND10,
		/// <summary> 絆30 </summary>
		FRIEND30 = ItemId.FRIEND30,
		/// <summary> 絆50 </summary>
		FRIEND50 = ItemId.FRIEND50,
	}

	/// <summary>
	/// Null is first so a missing JSON value maps to the enum default; ItemList treats that default
	/// as "not set yet".
	/// </summary>
	public enum Category
	{
		/// <summary> Json未入力 </summary>
		Null,
		/// <summary> 未指定 </summary>
		None,
		/// <summary> 石 </summary>
		WALLET,
		/// <summary> 妖魔生成pt </summary>
		POINT,
		/// <summary> カネ </summary>
		GOLD,

		//*******画面表示対象
		/// <summary> 回復 </summary>
		RECOV,
		/// <summary> 進化 </summary>
		EVO,
		/// <summary> 絆 </summary>
		FRIEND,
        ///<summary> リミットブレイク </summary>
        LIMITBREAK,
	}
	/// <summary>
	/// Null as default mirrors Category; None means no filter in ItemList.
	/// </summary>
	public enum SubCategory
	{
		/// <summary> Json未入力 </summary>
		Null,
		/// <summary> 未指定 </summary>
		None,
		/// <summary> 無料 </summary>
		FREE,
		/// <summary> 有料 </summary>
		PAY,
		/// <summary> スタミナ </summary>
		AP,
		/// <summary> バトルポイント </summary>
		BP,
		/// <summary> 英雄強化１ </summary>
		EVO1,

		// 絆
		/// <summary> 絆名前違い1 </summary>
		FRIEND1,
		/// <summary> ファイター職アイテム </summary>
		FIGHTER_N,
		/// <summary> ファイター職　下位アイテム </summary>
		FIGHTER_R,
		/// <summary> ファイター職　上位アイテム </summary>
		FIGHTER_SR,
		/// <summary> ファイター職　汎用アイテム </summary>
		FIGHTER_SSR,
		/// <summary> ファイター職　最上位アイテム </summary>
		FIGHTER_ALL,
		/// <summary> スピーダー職アイテム </summary>
		SPEEDER_N,
		/// <summary> スピーダー職　下位アイテム </summary>
		SPEEDER_R,
		/// <summary> スピーダー職　上位アイテム </summary>
		SPEEDER_SR,
		/// <summary> スピーダー職　汎用アイテム </summary>
		SPEEDER_SSR,
		/// <summary> スピーダー職　最上位アイテム </summary>
		SPEEDER_ALL,
		/// <summary> オールラウンダー職アイテム </summary>
		ALLROUNDER_N,
		/// <summary> オールラウンダー職　下位アイテム </summary>
		ALLROUNDER_R,
		/// <summary> オールラウンダー職　上位アイテム </summary>
		ALLROUNDER_SR,
		/// <summary> オールラウンダー職　汎用アイテム </summary>
		ALLROUNDER_SSR,
		/// <summary> オールラウンダー職　最上位アイテム </summary>
		ALLROUNDER_ALL,
		/// <summary> 汎用アイテム </summary>
		ALL_N,
		/// <summary> 下位アイテム </summary>
		ALL_R,
		/// <summary> 上位アイテム </summary>
		ALL_SR,
		/// <summary> 汎用アイテム </summary>
		ALL_SSR,
		/// <summary> 最上位アイテム </summary>
		ALL_ALL,
	}

	public static readonly Dictionary<SubCategory, string> _itemSubCategoryPlayerName = new Dictionary<SubCategory, string>()
	{
		{ SubCategory.AP, DefsStr.ConceptName.PLAYER_ACTION_PT },
		{ SubCategory.BP, DefsStr.ConceptName.PLAYER_BATTLE_PT }
	};

	// アイテムIDに対する回復率
	public static readonly Dictionary<RecoveryItemId, float> recoveryItemIdListRecoveryRate = new Dictionary<RecoveryItemId, float>()
	{
		{ RecoveryItemId.ActionPtAll,   1f   },
		{ RecoveryItemId.ActionPtRate50,0.5f },
		{ RecoveryItemId.ActionPtRate30,0.3f },
		{ RecoveryItemId.BattlePtAll,   1f   },
		{ RecoveryItemId.BattlePtRate50,0.5f },
		{ RecoveryItemId.BattlePtRate30,0.3f }
	};

	/// <summary> 絆職用アイテムIDに対する上がる値 </summary>
	public static readonly Dictionary<DearDegreeItemId, int> dearDegreeItemRate = new Dictionary<DearDegreeItemId, int>()
	{
		{ DearDegreeItemId.FRIEND10, 10 },
		{ DearDegreeItemId.FRIEND30, 30 },
		{ DearDegreeItemId.FRIEND50, 50 }
	};

	public override void DeSerialize(Dictionary<string, object> item)
	{
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	#region ImageUtil
	public static string getItemIconName(ItemId itemId)
	{
		return getItemIconName((int)itemId);
	}

	public static string getItemIconName(int itemId)
	{
		// Zero-padded to four digits, e.g. id 5 gives "0005" and 3004 stays "3004".
		return itemId.ToString("0000");
	}

	public static string getItemIconFrameNoneName(ItemId itemId)
	{
		return getItemIconFrameNoneName((int)itemId);
	}

	public static string getItemIconFrameNoneName(int itemId)
	{
		// e.g. id 101 gives "frame_none0101".
		return "frame_none" + itemId.ToString("0000");
	}

    public static string getLoginItemIconName(ItemId itemId, int num = 0)
    {
        return getLoginItemIconName((int)itemId, num);
    }

    public static string getLoginItemIconName(int itemId, int num = 0)
    {
        // e.g. item 3, num 12 gives "0003_0012".
        return itemId.ToString("0000") + "_" + num.ToString("0000");
    }

    public static string getItemIconFontPath(Category mainCategory, SubCategory subCategory)
    {
        switch (mainCategory)
        {
            case Category.RECOV:
                // Any RECOV subcategory other than AP, including None, uses the battle font.
                return subCategory == SubCategory.AP ? DefsClient.ItemIconFontNames.STAMINA_FONT_PATH : DefsClient.ItemIconFontNames.BATTLE_FONT_PATH;
            default:
                return DefsClient.ItemIconFontNames.OTHER_ITEM_FONT_PATH;
        }
    }
    #endregion

	public static int getPlayerPoint(int itemId, ItemModel.SubCategory subCategory)
	{
		var point = 0;
		// Only recovery item ids return a current point; any other id gives 0.
		if(Enum.IsDefined(typeof(ItemModel.RecoveryItemId), itemId))
		{
			// Subcategories other than AP read battle points.
			point = subCategory == ItemModel.SubCategory.AP ?
				SceneManager.Instance._ObjMainMenu._ActionPoint : SceneManager.Instance._ObjMainMenu._BattlePoint;
		}

		return point;
	}

	public static int getPlayerMaxPoint(int itemId, ItemModel.SubCategory subCategory)
	{
		var point = 0;
		if(Enum.IsDefined(typeof(ItemModel.RecoveryItemId), itemId))
		{
			point = subCategory == ItemModel.SubCategory.AP ?
				SceneManager.Instance._ObjMainMenu._ActionPointMax : SceneManager.Instance._ObjMainMenu._BattlePointMax;
		}

		return point;
	}

	public static string getPlayerPtName(ItemModel.SubCategory subCategory)
	{
		// Empty for any subcategory other than AP or BP.
		var name = string.Empty;
		if(subCategory == ItemModel.SubCategory.AP)
		{
			name = DefsStr.ConceptName.PLAYER_ACTION_PT;
		}
		else if(subCategory == ItemModel.SubCategory.BP)
		{
			name = DefsStr.ConceptName.PLAYER_BATTLE_PT;
		}
		return name;
	}
}
