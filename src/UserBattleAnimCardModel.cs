/*
 * Represents one card taking part in a user battle animation: it rebuilds card data from battle
 * JSON, loads its skills from cached master data, and keeps a separate calculation model holding
 * the card's current battle stats. Those stats are always derived by recalculationStatus in a
 * fixed order: reset, circle facility bonus, season bonus, active skill effects, then equipment.
 * Every method that changes a buff, active skill or skill loss reruns that recalculation, while
 * getColor rebuilds the same chain minus skill effects to tell whether a shown stat is raised or
 * lowered. Serialize writes the battle fields back under the same keys DeSerialize reads.
 */
using System.Collections.Generic;

using UnityEngine;

using Torrenia.Fc.Circle;

public class UserBattleAnimCardModel : Model
{
	/// <summary>
	/// Set only through setFacilityGroupInformations together with _circleLevel; they feed the
	/// circle step of every recalculation and getColor.
	/// </summary>
	private CircleFacilityGroupUserInformation[] _facilityGroupInformations = null;
	private int _circleLevel;
	public enum VictoryState
	{
		/// <summary>
		/// DeSerialize casts whatever integer the JSON holds, so values outside these four are not
		/// rejected.
		/// </summary>
		NONE	= -1,		
		LOSE	= 0,		
		WIN		= 1,		
		DRAW	= 2,		
	}

	public int _CircleLevel
	{
		get{return _circleLevel;}
	}

	private CardData _cardData;
	public CardData _data
	{
		get{return _cardData;}
		private set{_cardData = value;}
	}
	
	private UserBattleAnimSkillCalculationCardModel _calculationCardData = null;
	public UserBattleAnimSkillCalculationCardModel _calculationData
	{
		get{return _calculationCardData;}
		private set{_calculationCardData = value;}
	}

	public CircleFacilityGroupUserInformation[] _FacilityGroupInformations {
		get{ return _facilityGroupInformations;}
	}

	public UserBattleActiveSkillModel _activeSkill
	{
		get;
		private set;
	}

	public UserBattleSkillModel _skill
	{
		get;
		private set;
	}

	public UserBattleSkillModel _leaderSkill
	{
		get;
		private set;
	}

	public string _cardImagePath
	{
		get;
		private set;
	}

	public int _defenseOrder
	{
		get;
		private set;
	}

	public bool _isUse
	{
		get;
		private set;
	}

	public VictoryState? _victoryState 
	{
		get;
		private set;
	}

	public int _playRound
	{
		get;
		private set;
	}

	public string _contrailColor
	{
		get;
		private set;
	}

	public int _seasonBonusType
	{
		get;
		private set;
	}

	public Dictionary<string,object> _equipData
	{
		get;
		private set;
	}

	/// <summary>
	/// Des the serialize.
	/// V—£Žô‚ÌJSON‚©‚ç¶¬‚·‚éB
	/// </summary>
	/// <param name="jsonObj">Json object.</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// Equipment is read first because CardData is built from both the card JSON and this
		// equipment list.
		_equipData = JsonObject.GetJsonDicForKey(jsonObj,DefsJsonKey.Equipment.EQUIP_IN_LIST);
		
		CardData cardData = new CardData(new Dictionary<string, object>{
			{DefsJsonKey.Card.USER_CARD_LIST,jsonObj},
			{DefsJsonKey.Equipment.USER_EQUIPMENT_LIST,_equipData}});

		_data = cardData;
		_calculationData = new UserBattleAnimSkillCalculationCardModel();
		// _data must be set before setSkill below, which reads skill ids from it.
		_calculationData.setModel(_data);
		_defenseOrder = JsonObject.GetIntegerForKey(jsonObj,DefsJsonKey.Card.CardUserBattle.DEFENSE_ORDER);
		if(jsonObj.ContainsKey(DefsJsonKey.Card.CardUserBattle.IS_USED))
		{
			_isUse = JsonObject.GetBooleanForKey(jsonObj,DefsJsonKey.Card.CardUserBattle.IS_USED);
		}
		else
		{
			_isUse = false;
		}
		// -1 marks a card with no recorded round; usedSelf later sets a real one.
		if(jsonObj.ContainsKey(DefsJsonKey.Card.CardUserBattle.PLAY_ROUND))
		{
			_playRound = JsonObject.GetIntegerForKey(jsonObj,DefsJsonKey.Card.CardUserBattle.PLAY_ROUND);
		}
		else
		{
			_playRound = -1;
		}
		// Null, not NONE, means the JSON had no battle state, and Serialize then omits the key.
		if(jsonObj.ContainsKey(DefsJsonKey.Card.CardUserBattle.BATTLE_STATE))
		{
			int victory = JsonObject.GetIntegerForKey(jsonObj,DefsJsonKey.Card.CardUserBattle.BATTLE_STATE);
			_victoryState = (VictoryState)victory;
		}
		else
		{
			_victoryState = null;
		}

		// 0 when absent; the season bonus applies only when the card's Element status equals this
		// value.
		if( jsonObj.ContainsKey( "season_bonus_id" ) ){
			this._seasonBonusType = JsonObject.GetIntegerForKey (jsonObj, "season_bonus_id");
		}else{
			this._seasonBonusType = 0;
		}

		// Runs after the season bonus is read because setSkill ends by recalculating stats that
		// depend on it.
		setSkill(jsonObj);
		Dictionary<string, object> cardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_data.getId(CardStatusId.CardId));
		_cardImagePath = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.CARD_TRANSP_IMAGE_PATH);
		Dictionary<string, object> characterMaster = CacheMasterDataManager.getCharacterMasterByPrimaryKey(_data.getId(CardStatusId.CharacterId));
		_contrailColor = JsonObject.GetStringForKey(characterMaster,DefsJsonKey.GetUserBattlePlayData.CONTRAIL_COLOR);
	}

	/// <summary>
	/// Stores the values without recalculating; they enter the stats at the next
	/// recalculationStatus call.
	/// </summary>
	public void setFacilityGroupInformations(CircleFacilityGroupUserInformation[] info, int circleLevel)
	{
		this._facilityGroupInformations = info;
		this._circleLevel = circleLevel;
	}

	/// <summary>
	/// Like setFacilityGroupInformations, this does not recalculate by itself.
	/// </summary>
	public void SetSeasonBonus( int bonusType ){
		this._seasonBonusType = bonusType;
	}

	/// <summary>
	/// Builds the card skill and leader skill from master data by id and an active skill that stays
	/// unloaded when the JSON has no active-skill entry, then derives current stats.
	/// </summary>
	private void setSkill(Dictionary<string,object> jsonObj)
	{
		_skill = new UserBattleSkillModel();
		Dictionary<string, object> skillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(_data.getId(CardStatusId.CardSkillId));
		_skill.DeSerialize(skillMaster);

		_leaderSkill = new UserBattleSkillModel();
		Dictionary<string, object> leaderSkillMaster = CacheMasterDataManager.getSkillMasterByPrimaryKey(_data.getId(CardStatusId.LeaderSkillId));
		_leaderSkill.DeSerialize(leaderSkillMaster);
		
		_activeSkill = new UserBattleActiveSkillModel();
		if(jsonObj.ContainsKey(DefsJsonKey.Card.CardUserBattle.ACTIVE_SKILL))
		{
			_activeSkill.DeSerialize(JsonObject.GetJsonDicForKey(jsonObj,DefsJsonKey.Card.CardUserBattle.ACTIVE_SKILL));
		}
		recalculationStatus();
	}
	
	public override Dictionary<string,object> Serialize()
	{
		Dictionary<string,object> jsonObj = new Dictionary<string,object>();
		// Starts from the card data's own serialized dictionary and adds the battle fields to it.
		jsonObj = _data.Serialize();
		jsonObj.Add(DefsJsonKey.Card.CardUserBattle.DEFENSE_ORDER,_defenseOrder);
		jsonObj.Add(DefsJsonKey.Card.CardUserBattle.IS_USED,_isUse);
		jsonObj.Add(DefsJsonKey.Card.CardUserBattle.PLAY_ROUND,_playRound);
		jsonObj.Add(DefsJsonKey.Card.CardUserBattle.ACTIVE_SKILL,_activeSkill.Serialize());
		jsonObj.Add("season_bonus_id",this._seasonBonusType);
		jsonObj.Add("equipment",this._equipData);
		if(_victoryState != null){jsonObj.Add(DefsJsonKey.Card.CardUserBattle.BATTLE_STATE,(int)this._victoryState);}
				
		return jsonObj;
	}
	
	public Dictionary<string,object> SerializeThumbnail()
	{
		return Serialize();
	}
	
	public string getSDCharaImagePath()
	{
		Dictionary<string, object> characterMaster = CacheMasterDataManager.getCharacterMasterByPrimaryKey(_data.getId(CardStatusId.CharacterId));
		return JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Card.CardCharacter.SDCHARA_ASSET_URL);
	}
	
	/// <summary>
	/// ŽüˆÍ‚Ìƒ^[ƒ“‚ÌŒ‚‚½‚ê‚½ƒJ[ƒh‚Ì‚¤‚¿AˆøŽ0Šé‚ÍŽ©•ª‚©‚Ç‚¤‚©‚ð”äŠr
	/// </summary>
	/// <param name="userCardId">User card identifier.</param>
	public bool isSameUserCardId(int userCardId)
	{
		return _data.getId(CardStatusId.UserCardId) == userCardId;
	}
	
	/// <summary>
	/// Used the self.
	/// Ž©•ª‚Å‚Ì“®‚«
	/// </summary>
	public void usedSelf(int round)
	{
		_playRound = round;
		_isUse = true;
	}

	public void setVictory(VictoryState victory)
	{
		this._victoryState = victory;
	}

	public void setSupportBuff(UserBattleAnimCardModel support)
	{
		_activeSkill.setSupport(support);
		recalculationStatus();
	}

	public void setActiveSkill(UserBattleSkillActionModel action,UserBattleSkillCalculateModel model, UserBattleSkillModel skill, int skillLevel)
	{
		_activeSkill.setSkillModel(action, model, skill, skillLevel);
		recalculationStatus();
	}
	
	public void lossSkillEffect(DefsSkill.LossEffectTimingType lossEffectTimingType)
	{
		_activeSkill.lossEffect(lossEffectTimingType);
		recalculationStatus();
	}

	/// <summary>
	/// Compares a shown stat value with the card's base stat plus circle, season and equipment
	/// bonuses, skipping skill effects, and returns the default color if equal, UP_COLOR if higher,
	/// DOWN_COLOR if lower; for example base 200 shown as 230 gives UP_COLOR.
	/// </summary>
	public Color getColor(int value,CardStatus status, CardStatus equipStatus)
	{
		Color UP_COLOR = new Color(1.0f, 0.776f, 0.0f, 1.0f);
		Color DOWN_COLOR = new Color(0.066f, 0.847f, 1.0f, 1.0f);
		Color DEFAULT_COLOR = new Color(1f, 1f, 1f, 1.0f);
		
		int defaultValue = _data.getStatus(status);
		defaultValue = _calculationData.setCircleStatusCalculationValue(defaultValue, _facilityGroupInformations, _circleLevel);
		defaultValue = _calculationData.setCalcSeasonBonus(defaultValue,_calculationData._data.getStatus(CardStatus.Element) == _seasonBonusType);
		// Equipment stat is added only when the card is flagged as equipped, matching the last
		// step of recalculationStatus.
		if(_data.getFlg(CardFlg.EquippedFlg)) defaultValue += _data.getStatus(equipStatus);

		if(value == defaultValue) return DEFAULT_COLOR;
		if(value > defaultValue) return UP_COLOR;
		return DOWN_COLOR;
	}
	
	/// <summary>
	/// Order matters: the reset clears earlier results, circle and season bonuses apply before
	/// active skill effects, and equipment is added last.
	/// </summary>
	public void recalculationStatus()
	{
		_calculationData.reSetStatus();
		_calculationData.setCircleStatus(_facilityGroupInformations, _circleLevel);
		_calculationData.calcSeasonBonus(_calculationData._data.getStatus(CardStatus.Element) == _seasonBonusType);
		_activeSkill.exeSkillCalculation(_calculationData);
		_calculationData.setEquipStatus();
	}
}
