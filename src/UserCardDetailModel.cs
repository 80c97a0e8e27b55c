/*
 * One user card shown in the card detail window: the user's card row, its card master and its
 * character master. DeSerialize reads the three objects from under their DETAIL keys; SetData
 * fills the same members from a thumbnail's card and the cached masters.
 */
using System.Collections.Generic;
using Torrenia.Fc.Master;
using Torrenia.Fc.Test.Thumbnail;

public class UserCardDetailModel : Model {
	// user card
	public int _user_card_id { get; private set; }
	public int _card_id { get; private set; }
	public int _level { get; private set; }
	public int _limit_break_cnt { get; private set; }
	public int _skillLevel { get; private set; }
	public int _friendshipPoint { get; private set; }
	public int _addAttackCount { get; private set; }
	public int _addDefenseCount { get; private set; }
	public int _addSpeedCount { get; private set; }
	public int _addEvadeCount { get; private set; }
	public int _addTechniqueCount { get; private set; }
	public int _useUserEquipmentId { get; private set; }
	// card master
	public string _cardName { get; private set; }
	public int _element { get; private set; }
	public int _rarity { get; private set; }
	public int _cost { get; private set; }
	public int _attackDefault { get; private set; }
	public int _attackMax { get; private set; }
	public int _attackTrend { get; private set; }
	public int _defenseDefault { get; private set; }
	public int _defenseMax { get; private set; }
	public int _defenseTrend { get; private set; }
	public int _speedDefault { get; private set; }
	public int _speedMax { get; private set; }
	public int _speedTrend { get; private set; }
	public int _evadeDefault { get; private set; }
	public int _evadeMax { get; private set; }
	public int _evadeTrend { get; private set; }
	public int _techniqueDefault { get; private set; }
	public int _techniqueMax { get; private set; }
	public int _techniqueTrend { get; private set; }
	public int _leaderSkillId { get; private set; }
	public int _cardSkillId { get; private set; }
	public string _cardAssetUrl { get; private set; }
	public int _limitBreakCountMax { get; private set; }
	public int _friendshipMaxPt { get; private set; }
	// character master
	public string _name { get; private set; }
	public string _name_yomi { get; private set; }
	public int _height { get; private set; }
	public int _weight { get; private set; }
	public int _3size_b { get; private set; }
	public int _3size_w { get; private set; }
	public int _3size_h { get; private set; }
	public string _favorite { get; private set; }
	public string _personality { get; private set; }
	public string _club_name { get; private set; }

	/// <summary>
	/// Builds the model from a GET_USER_CARD_DETAIL response, whose card and character objects
	/// come under "card_master" and "chara_master".
	/// </summary>
	public static UserCardDetailModel getDetail(ApiResult callback){
		var json = new Dictionary<string, object> {
			{ DefsJsonKey.UserCard.DETAIL,  JsonObject.GetJsonDicForKey(callback._data, DefsJsonKey.UserCard.DETAIL) },
			{ DefsJsonKey.Card.DETAIL,      JsonObject.GetJsonDicForKey(callback._data, DefsJsonKey.Card.MASTER) },
			{ DefsJsonKey.Character.DETAIL, JsonObject.GetJsonDicForKey(callback._data, DefsJsonKey.Character.MASTER) },
		};
		var model = new UserCardDetailModel();
		model.DeSerialize(json);
		return model;
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj){
		// On null input every member keeps its default.
		if(jsonObj != null){
			var user = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserCard.DETAIL);
			if(user != null){
				this._user_card_id = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.USER_CARD_ID);
				this._card_id = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.CARD_ID);
				this._level = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.LEVEL);
				this._limit_break_cnt = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
				this._skillLevel = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.SKILL_LEVEL);
				this._friendshipPoint = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.FRIEND_SHIP);
				this._addAttackCount = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
				this._addDefenseCount = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
				this._addSpeedCount = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
				this._addEvadeCount = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.ADD_EVADE_COUNT);
				this._addTechniqueCount = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
				this._useUserEquipmentId = JsonObject.GetIntegerForKey(user, DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID);
			}
			var card = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Card.DETAIL);
			if(card != null){
				this._cardName = JsonObject.GetStringForKey(card, DefsJsonKey.Card.NAME);
				this._element = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.ELEMENT);
				this._rarity = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.RARITY);
				this._cost = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.COST);
				this._attackDefault = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.ATTACK_DEF);
				this._attackMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.ATTACK_MAX);
				this._attackTrend = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.ATTACK_TREND);
				this._defenseDefault = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.DEFENSE_DEF);
				this._defenseMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.DEFENSE_MAX);
				this._defenseTrend = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.DEFENSE_TREND);
				this._speedDefault = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.SPEED_DEF);
				this._speedMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.SPEED_MAX);
				this._speedTrend = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.SPEED_TREND);
				this._evadeDefault = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.EVADE_DEF);
				this._evadeMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.EVADE_MAX);
				this._evadeTrend = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.EVADE_TREND);
				this._techniqueDefault = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.TECHNIQUE_DEF);
				this._techniqueMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.TECHNIQUE_MAX);
				this._techniqueTrend = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.TECHNIQUE_TREND);
				this._leaderSkillId = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.LEADER_SKILL_ID);
				this._cardSkillId = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.CARD_SKILL_ID);
				this._cardAssetUrl = JsonObject.GetStringForKey(card, DefsJsonKey.Card.CARD_ASSET_URL);
				this._limitBreakCountMax = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.LIMIT_MAX_CNT);
				this._friendshipMaxPt = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.FRIENDSHIP_MAX_POINT);
			}
			var chara = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Character.DETAIL);
			if(chara != null){
				this._name = JsonObject.GetStringForKey(chara, DefsJsonKey.Character.NAME);
				this._name_yomi = JsonObject.GetStringForKey(chara, DefsJsonKey.Character.NAME_YOMI);
				this._height = JsonObject.GetIntegerForKey(chara, DefsJsonKey.Character.HEIGHT);
				this._weight = JsonObject.GetIntegerForKey(chara, DefsJsonKey.Character.WEIGHT);
				this._3size_b = JsonObject.GetIntegerForKey(chara, DefsJsonKey.Character.BUST_SIZE);
				this._3size_w = JsonObject.GetIntegerForKey(chara, DefsJsonKey.Character.WAIST_SIZE);
				this._3size_h = JsonObject.GetIntegerForKey(chara, DefsJsonKey.Character.HIP_SIZE);
				this._favorite = JsonObject.GetStringForKey(chara, DefsJsonKey.Character.FAVORITE);
				this._personality = JsonObject.GetStringForKey(chara, DefsJsonKey.Character.PERSONALITY);
				this._club_name = JsonObject.GetStringForKey(chara, DefsJsonKey.Character.CLUB_NAME);
			}
		}
	}

	/// <summary>
	/// Fills the model from a thumbnail's card, with no server call; the character part comes
	/// from the character master and stays empty when the character is not cached.
	/// </summary>
	public void SetData(ThumbnailBaseInfo info){
		var user = info._Card._UserCard;
		var card = info._Card._CardMaster;
		this._user_card_id = user._UserCardId;
		this._card_id = user._CardId;
		this._level = user._Level;
		this._limit_break_cnt = user._LimitBreakCount;
		this._skillLevel = user._SkillLevel;
		this._friendshipPoint = user._FriendshipPoint;
		this._addAttackCount = user._AddAttackCount;
		this._addDefenseCount = user._AddDefenseCount;
		this._addSpeedCount = user._AddSpeedCount;
		this._addEvadeCount = user._AddEvadeCount;
		this._addTechniqueCount = user._AddTechniqueCount;
		this._useUserEquipmentId = user._SetUserEquipmentId;

		this._cardName = card.Name;
		this._element = (int)card.Element;
		this._rarity = card.Rarity;
		this._cost = card.Cost;
		this._attackDefault = card.AttackDef;
		this._attackMax = card.AttackMax;
		this._attackTrend = card.AttackTrend;
		this._defenseDefault = card.DefenseDef;
		this._defenseMax = card.DefenseMax;
		this._defenseTrend = card.DefenseTrend;
		this._speedDefault = card.SpeedDef;
		this._speedMax = card.SpeedMax;
		this._speedTrend = card.SpeedTrend;
		this._evadeDefault = card.EvadeDef;
		this._evadeMax = card.EvadeMax;
		this._evadeTrend = card.EvadeTrend;
		this._techniqueDefault = card.TechniqueDef;
		this._techniqueMax = card.TechniqueMax;
		this._techniqueTrend = card.TechniqueTrend;
		this._leaderSkillId = card.LeaderSkillId;
		this._cardSkillId = card.CardSkillId;
		this._cardAssetUrl = card.CardDetailAssetUrl;
		this._limitBreakCountMax = card.LimitMaxCount;
		this._friendshipMaxPt = card.FriendshipMaxPoint;

		var chara = CharacterMaster.GetMasterByCharacterId(card.CharacterId);
		if(chara != null){
			this._name = chara.Name;
			this._name_yomi = chara.NameYomi;
			this._height = chara.Height;
			this._weight = chara.Weight;
			this._3size_b = chara.SizeB;
			this._3size_w = chara.SizeW;
			this._3size_h = chara.SizeH;
			this._favorite = chara.Favorite;
			this._personality = chara.Personality;
			this._club_name = chara.ClubName;
		}
	}

	public override Dictionary<string, object> Serialize(){
		return null;
	}
}
