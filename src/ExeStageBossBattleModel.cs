/*
 * Parses response data for a stage boss battle into one object. The top level gives the battle and
 * stage IDs, a nested production-info dictionary gives the player and enemy presentation values,
 * and two lists become a BattleUserCardModel list and a map of BossBattleCardMasterModel keyed by
 * card ID. DeSerialize must run with non-null data before getCardIconData, because that method
 * indexes the card list and wraps one card's IDs for thumbnail use.
 */
using System.Collections.Generic;

/// <summary>
/// ExeStageBossBattle.apiのModelクラス
/// </summary>
public class ExeStageBossBattleModel : Model
{
	public ExeStageBossBattleModel ()
	{
	}

	// ボスバトルID
    public int       _boss_battle_id  { get; private set; }
	// プレイヤーキャラID
	public int		_player_chara_id { get; private set; }
	// プレイヤー名
	public string 	_player_chara_name { get; private set; }
	// プレイヤー飛行機雲色
	public string 	_player_contrail_color { get; private set; }
	public string 	_player_contrail_right { get; private set; }
	public string 	_player_contrail_left { get; private set; }
	// プレイヤー3Dオブジェクトアセット
	public string   _player_asset_url { get; private set; }
	// 手のID
	public int		_touch_hand_id { get; private set; }
	// アイコン画像
	public string 	_touch_hand_img { get; private set; }
	// 敵キャラID
	public int		_enemy_chara_id { get; private set; }
	// 敵オブジェクト名
	public string 	_enemy_chara_name { get; private set; }
	// 敵飛行機雲色
	public string 	_enemy_contrail_color { get; private set; }
	public string 	_enemy_contrail_right { get; private set; }
	public string 	_enemy_contrail_left { get; private set; }
	// 敵現在HP
	public int		_enemy_now_hp { get; private set; }
	// 敵最大HP
	public int		_enemy_max_hp { get; private set; }
	// 敵更新後HP
	public int		_enemy_after_hp { get; private set; }
	// 敵3Dオブジェクトアセット
	public string   _enemy_asset_url { get; private set; }
	/// <summary>
	/// The boss image and background image paths come from the production-info dictionary, like the
	/// other presentation fields.
	/// </summary>
	public string 	_enemy_boss_img { get; private set; }
    public string 	_bg_img { get; private set; }
	// ステージID
	public int		_stage_id { get; private set; }
    // バトルユーザーカードの配列
    public List<BattleUserCardModel>	_battle_user_card_list { get; private set; }
	// カードID毎のカードマスター
	public Dictionary<int, BossBattleCardMasterModel>	_stage_boss_card_master { get; private set; }

	public override void DeSerialize(Dictionary<string, object> item)
	{
		// With a null item nothing is assigned, so the list and map stay null and getCardIconData
		// cannot index them.
		if (item != null)
		{
			// バトルユーザーカードをデシリアライズ
			int i = 0;
			var battleProductionInfo = new Dictionary<string, object>();
			// The list and map are recreated on every call, so a second DeSerialize replaces the
			// earlier cards rather than appending to them.
			_battle_user_card_list = new List<BattleUserCardModel>();
			_stage_boss_card_master = new Dictionary<int, BossBattleCardMasterModel>();
			var battleCard = new BattleUserCardModel();

            _boss_battle_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ExeStageBossBattle.BOSS_BATTLE_ID);
			_stage_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ExeStageBossBattle.STAGE_ID);

			// バトル全体情報
			battleProductionInfo = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ExeStageBossBattle.BATTLE_PRODUCTION_INFO);
			// If production info is missing, every player and enemy field keeps its prior value,
			// but the IDs, cards and masters are still read.
			if (battleProductionInfo != null)
			{	
				_player_chara_id = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_CHARA_ID);
				_player_chara_name = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_CHARA_NAME);
				_player_contrail_color = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_CONTRAIL_COLOR);
				_player_contrail_right = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_CONTRAIL_RIGHT);
				_player_contrail_left = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_CONTRAIL_LEFT);
				_player_asset_url = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.PLAYER_ASSET_URL);
				_touch_hand_id = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.TOUCH_HAND_ID);
				_touch_hand_img = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.TOUCH_HAND_IMG);
				_enemy_chara_id = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_CHARA_ID);
				_enemy_chara_name = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_CHARA_NAME);
				_enemy_contrail_color = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_CONTRAIL_COLOR);
				_enemy_contrail_right = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_CONTRAIL_RIGHT);
				_enemy_contrail_left = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_CONTRAIL_LEFT);
				// The three enemy HP values use keys from the RaidBattle set rather than
				// ExeStageBossBattle, although they are read from the same nested dictionary.
				_enemy_now_hp = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.RaidBattle.ENEMY_NOW_HP);
				_enemy_max_hp = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.RaidBattle.ENEMY_MAX_HP);
				_enemy_after_hp = JsonObject.GetIntegerForKey(battleProductionInfo, DefsJsonKey.RaidBattle.ENEMY_AFTER_HP);
				_enemy_asset_url = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_ASSET_URL);
				_enemy_boss_img = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.ENEMY_BOSS_IMG);	
				_bg_img = JsonObject.GetStringForKey(battleProductionInfo, DefsJsonKey.ExeStageBossBattle.BG_IMG);	
			}

			// バトルユーザーカードをデシリアライズ
			for(i = 0; i < JsonObject.GetListJsonDicForKey(item, DefsJsonKey.RaidBattle.BATTLE_USER_CARD_LIST).Count; i++)
			{
				// Each pass looks the card list up again by key, takes entry i and deserializes it
				// into a new model, so the list order matches the response.
				battleCard = new BattleUserCardModel();
				battleCard.DeSerialize(JsonObject.GetListJsonDicForKey(item, DefsJsonKey.RaidBattle.BATTLE_USER_CARD_LIST)[i]);

				_battle_user_card_list.Add(battleCard);
			}

			// カードマスターをカードID毎にデシリアライズ
			foreach (var card in JsonObject.GetListJsonDicForKey(item, DefsJsonKey.RaidBattle.CARD_MASTER))
			{
				var cardMaster = new BossBattleCardMasterModel();
				cardMaster.DeSerialize(card);
				// Dictionary.Add throws ArgumentException if two masters share a card ID, so each
				// ID must appear only once.
				_stage_boss_card_master.Add(cardMaster._card_id, cardMaster);
			}
		}
	}

	/// <summary>
	/// Returns null.
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	// カードアイコン用データ作成
	public Dictionary<string, object> getCardIconData(int deckCount)
	{
		// deckCount is a zero-based index into _battle_user_card_list, and out-of-range values
		// throw. Example: if entry 0 has card ID 101 and user card ID 5, the result is
		// {USER_CARD_LIST: {CARD_ID: 101, USER_CARD_ID: 5}}.
		var ret = new Dictionary<string, object>();
		var sendData = new Dictionary<string, object> ();

		sendData.Add(DefsJsonKey.Thumbnail.CARD_ID, _battle_user_card_list[deckCount]._card_id);
		sendData.Add(DefsJsonKey.Thumbnail.USER_CARD_ID, _battle_user_card_list[deckCount]._user_card_id);
		ret.Add(DefsJsonKey.Thumbnail.USER_CARD_LIST, sendData);

		return ret;
	}
}
