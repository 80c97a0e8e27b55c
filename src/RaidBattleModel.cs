/*
 * Parses the data for one raid battle. It holds the id, a nested block of presentation values for
 * both characters and the boss, the player's battle cards in deck order, and card master entries
 * keyed by card id. DeSerialize rebuilds the card list and the master map on every non-null call,
 * while the presentation fields change only when their nested block is present. getCardIconData
 * then reads one parsed card by deck position and wraps its ids in a nested dictionary.
 */
using System.Collections.Generic;

public class RaidBattleModel : Model
{
	public int _raid_battle_id { get; private set; }

	public string _enemy_asset_url { get; private set; }

	public string _player_asset_url { get; private set; }

	public int _player_chara_id { get; private set; }

	public string _player_chara_name { get; private set; }

	public string _player_contrail_color { get; private set; }

	public string _player_contrail_right { get; private set; }

	public string _player_contrail_left { get; private set; }

	public int _touch_hand_id { get; private set; }

	public string _touch_hand_img { get; private set; }

	public int _enemy_chara_id { get; private set; }

	public string _enemy_chara_name { get; private set; }

	public string _enemy_contrail_color { get; private set; }

	public string _enemy_contrail_right { get; private set; }

	public string _enemy_contrail_left { get; private set; }

	public int _enemy_now_hp { get; private set; }

	public int _enemy_max_hp { get; private set; }

	public int _enemy_after_hp { get; private set; }

	public string _enemy_boss_img { get; private set; }

	public string _bg_img { get; private set; }

	public int _leader_skill_active { get; private set; }

	/// <summary>
	/// Filled in response order, so an index here is the deck position that getCardIconData takes.
	/// </summary>
	public List<BattleUserCardModel> _battle_user_card_list { get; private set; }

	/// <summary>
	/// Each entry is keyed by that entry's own _card_id.
	/// </summary>
	public Dictionary<int, BossBattleCardMasterModel> _raid_card_master { get; private set; }

	/// <summary>
	/// A null argument returns at once and keeps everything from an earlier parse, including the
	/// old card list and master map.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> RaidBoss)
	{
		if (RaidBoss == null)
		{
			return;
		}
		int count = 0;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Both collections are replaced before parsing, so cards from a previous response never
		// mix with the new ones.
		_battle_user_card_list = new List<BattleUserCardModel>();
		_raid_card_master = new Dictionary<int, BossBattleCardMasterModel>();
		BattleUserCardModel battleUserCardModel = new BattleUserCardModel();
		_raid_battle_id = JsonObject.GetIntegerForKey(RaidBoss, DefsJsonKey.RaidBattle.RAIND_BATTLE_ID);
		dictionary = JsonObject.GetJsonDicForKey(RaidBoss, DefsJsonKey.RaidBattle.BATTLE_PRODUCTION_INFO);
		// Without the production info block, the presentation fields keep their earlier values, or
		// defaults on a first parse. The id and the cards are still read.
		if (dictionary != null)
		{
			_enemy_asset_url = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_ASSET_URL);
			_player_asset_url = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_ASSET_URL);
			_player_chara_id = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_CHARA_ID);
			_player_chara_name = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_CHARA_NAME);
			_player_contrail_color = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_CONTRAIL_COLOR);
			_player_contrail_right = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_CONTRAIL_RIGHT);
			_player_contrail_left = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.PLAYER_CONTRAIL_LEFT);
			_touch_hand_id = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.TOUCH_HAND_ID);
			_touch_hand_img = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.TOUCH_HAND_IMG);
			_enemy_chara_id = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_CHARA_ID);
			_enemy_chara_name = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_CHARA_NAME);
			_enemy_contrail_color = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_CONTRAIL_COLOR);
			_enemy_contrail_right = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_CONTRAIL_RIGHT);
			_enemy_contrail_left = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_CONTRAIL_LEFT);
			_enemy_now_hp = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_NOW_HP);
			_enemy_max_hp = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_MAX_HP);
			_enemy_after_hp = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_AFTER_HP);
			_enemy_boss_img = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.ENEMY_BOSS_IMG);
			_bg_img = JsonObject.GetStringForKey(dictionary, DefsJsonKey.RaidBattle.BG_IMG);
			_leader_skill_active = JsonObject.GetIntegerForKey(dictionary, DefsJsonKey.RaidBattle.LEADER_SKILL_ACTIVE);
			UnityEngine.Debug.Log(_leader_skill_active);
		}
		// The list is looked up by key on every pass, both for the loop bound and for the element.
		// Each entry becomes one BattleUserCardModel appended in order.
		for (count = 0; count < JsonObject.GetListJsonDicForKey(RaidBoss, DefsJsonKey.RaidBattle.BATTLE_USER_CARD_LIST).Count; count++)
		{
			battleUserCardModel = new BattleUserCardModel();
			battleUserCardModel.DeSerialize(JsonObject.GetListJsonDicForKey(RaidBoss, DefsJsonKey.RaidBattle.BATTLE_USER_CARD_LIST)[count]);
			_battle_user_card_list.Add(battleUserCardModel);
		}
		foreach (Dictionary<string, object> card in JsonObject.GetListJsonDicForKey(RaidBoss, DefsJsonKey.RaidBattle.CARD_MASTER))
		{
			BossBattleCardMasterModel cardMaster = new BossBattleCardMasterModel();
			cardMaster.DeSerialize(card);
			// Card ids must be unique within the master list, because Dictionary.Add throws
			// ArgumentException on a repeated key.
			_raid_card_master.Add(cardMaster._card_id, cardMaster);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	/// <summary>
	/// deckCount must lie between 0 and the card count minus one, or the list indexer throws
	/// ArgumentOutOfRangeException. The value under the user card list key is a single dictionary,
	/// not a list. Example: deck position 0 holding card 10 with user card 55 gives { user card
	/// list: { card id: 10, user card id: 55 } }.
	/// </summary>
	public Dictionary<string, object> getCardIconData(int deckCount)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		Dictionary<string, object> userCard = new Dictionary<string, object>();
		userCard.Add(DefsJsonKey.Thumbnail.CARD_ID, _battle_user_card_list[deckCount]._card_id);
		userCard.Add(DefsJsonKey.Thumbnail.USER_CARD_ID, _battle_user_card_list[deckCount]._user_card_id);
		dictionary.Add(DefsJsonKey.Thumbnail.USER_CARD_LIST, userCard);
		return dictionary;
	}
}
