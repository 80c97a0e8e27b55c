/*
 * Holds the display data for one friend entry. The layout type is fixed by the constructor, and
 * everything else is filled by DeSerialize from a JSON dictionary. DeSerialize reads the top-level
 * user fields, then the nested leader-card dictionary, then the equipment dictionary nested inside
 * that card. It looks up the equipment master by id for rarity and asset URL, and last it reads
 * the four lists of action method names that the view matches callbacks against. Serialize writes
 * nothing back.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateFriendListNodeModel : Model
{
	/// <summary>
	/// The values are implicitly 0, 1 and 2, and each maps to one button layout in
	/// CreateFriendListNode.create.
	/// </summary>
	public enum Type: int {
		List,
		Applying,
		ApprovalPending,
	}
	public Type _type;

	// プロフィールテキスト表示文字数
	private int ABRIDGEMENT_PROFILE_TEXT = 16;

	/// <summary>
	/// The type is set only here; DeSerialize never changes it.
	/// </summary>
	public CreateFriendListNodeModel(Type type)
	{
		_type = type;
	}

	// プロパティ
	public string _name { get; private set; }
	public int _level { get; private set; }
	public int _mid { get; private set; }
	public int _newFriend { get; private set; }
	public string _screenId { get; private set; }
	public string _lastUpdate { get; private set; }
	public string _profileText { get; private set; }
	public int _rank { get; private set; }
	public int _cardId { get; private set; }
	public int _cardLevel { get; private set; }
	public int _limitBreakCount { get; private set; }
	public Dictionary<string, object> _userCard { get; private set; }
	public List<string> _actionNameList { get; private set; }
	public List<string> _applyingActionNameList { get; private set; }
	public List<string> _approvalActionNameList { get; private set; }
	public List<string> _denialActionNameList { get; private set; }
	public int _equipmentId { get; private set; }
	public int _equipmentRarity { get; private set; }
	public string _equipmentAssetUrl { get; private set; }
	public int _equipLimitBreakCount { get; private set; }

	/// <summary>
	/// モデルをセットアップする
	/// </summary>
	/// <param name="jsonObj">JSONオブジェクト</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// プロパティ設定
		_name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.FriendListNode.NAME);
		_mid = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendListNode.MID);
		_screenId = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.FriendListNode.SCREEN_ID);
		_level = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendListNode.LEVEL);
		_lastUpdate = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.FriendListNode.LAST_UPDATE);
		// プロフィール文字制限
		string profileText = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.FriendListNode.PROFILE_TEXT);
		// Texts shorter than 16 characters are kept. Longer ones become the first 15 characters
		// plus an ellipsis, so the result is at most 16 characters: a 16-character text becomes 15
		// characters plus "…", and a 15-character text is kept whole.
		_profileText = ABRIDGEMENT_PROFILE_TEXT > profileText.Length ? profileText : profileText.Substring(0, ABRIDGEMENT_PROFILE_TEXT - 1) + "…";
		// The card id, level and limit break count below come from this nested leader-card
		// dictionary, not from the top level.
		_userCard = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.FriendListNode.LEADER_CARD);
		_cardId = JsonObject.GetIntegerForKey(_userCard, DefsJsonKey.FriendListNode.CARD_ID);
		_cardLevel = JsonObject.GetIntegerForKey(_userCard, DefsJsonKey.FriendListNode.CARD_LEVEL);
		_limitBreakCount = JsonObject.GetIntegerForKey(_userCard, DefsJsonKey.FriendListNode.CARD_LIMIT_BREAK_CNT);
		_newFriend = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.FriendListNode.NEW_FRIEND);
		// The rank is read with a literal key rather than a DefsJsonKey constant.
		_rank = JsonObject.GetIntegerForKey(jsonObj, "rank_id");
		// The equipment data is nested inside the leader card, two levels below the top-level
		// object.
		var equipInList = JsonObject.GetJsonDicForKey( _userCard, DefsJsonKey.Equipment.EQUIP_IN_LIST );
		_equipmentId = JsonObject.GetIntegerForKey( equipInList, DefsJsonKey.Equipment.EQUIPMENT_ID );
		_equipLimitBreakCount = JsonObject.GetIntegerForKey( equipInList, DefsJsonKey.EquippedCardStatus.EQUIP_LIMIT_BREAK_COUNT );
		// Rarity and asset URL come from the cached equipment master, keyed by the id just read,
		// not from the friend payload.
		var equipmentInfo = CacheMasterDataManager.getEquipmentMasterByPrimaryKey ( _equipmentId );
		_equipmentRarity = JsonObject.GetIntegerForKey( equipmentInfo, DefsJsonKey.EquippedCardStatus.EQUIP_RARITY );
		_equipmentAssetUrl = JsonObject.GetStringForKey( equipmentInfo, "asset_url" );
		// Each list holds method names; the view keeps only the caller's actions whose Method.Name
		// matches an entry.
		_actionNameList = JsonObject.GetListStringJsonDicForKey(jsonObj, DefsJsonKey.FriendListNode.ACTION);
		_applyingActionNameList = JsonObject.GetListStringJsonDicForKey(jsonObj, DefsJsonKey.FriendListNode.ACTION_APPLYING);
		_approvalActionNameList = JsonObject.GetListStringJsonDicForKey(jsonObj, DefsJsonKey.FriendListNode.ACTION_APPROVAL);
		_denialActionNameList = JsonObject.GetListStringJsonDicForKey(jsonObj, DefsJsonKey.FriendListNode.ACTION_DENIAL);
	}

	/// <summary>
	/// JSONオブジェクトを作成して返す
	/// </summary>
	/// <returns>JSONオブジェクト</returns>
	public override Dictionary<string, object> Serialize()
	{
		// JSONオブジェクトを返す
		Dictionary<string, object> jsonObj = new Dictionary<string, object>();
		// A new empty dictionary is returned; no fields are written back.
		return jsonObj;
	}
}
