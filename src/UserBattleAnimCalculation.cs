/*
 * Holds the element-versus-element bonus table read from battle config and uses it to settle
 * randomized battle contests between two UserBattleAnimCardModel cards. DeSerialize must fill
 * _bonusElementList before any contest method runs, since each contest looks up both sides'
 * bonuses through getBonusElementValue. Most contests weight a stat of each card by that card's
 * bonus against the other, add a random roll, and return whether the first card strictly beats the
 * second. getStrategyValue and isComparisonSpeedPlayer need no config, and
 * SerializeBonusElementList writes the loaded table back out in the shape it was read.
 */
using System;
using System.Collections.Generic;

public class UserBattleAnimCalculation : Model
{
	/// <summary>
	/// Outer key is the attacking card's element, inner key the opposing card's element, value the
	/// multiplier; stays empty until DeSerialize finds the bonus config.
	/// </summary>
	private Dictionary<CardElement.Element, Dictionary<CardElement.Element, float>> _bonusElementList = new Dictionary<CardElement.Element, Dictionary<CardElement.Element, float>>();
	
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if(jsonObj != null)
		{
			// Missing config or missing bonus key leaves the table empty, so every bonus lookup
			// then yields 0.
			if(jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.USER_BATTLE_CONF))
			{
				Dictionary<string, object> userBattleConf = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.USER_BATTLE_CONF);
				
				if(userBattleConf.ContainsKey(DefsJsonKey.UserBattle.Calculation.BATTLE_BONUS_ELEMENT))
				{
					Dictionary<string, object> bonusElement = JsonObject.GetJsonDicForKey(userBattleConf, DefsJsonKey.UserBattle.Calculation.BATTLE_BONUS_ELEMENT);
					// Dictionary.Add throws on an existing key, so this block can fill the table
					// only once per instance.
					_bonusElementList.Add(CardElement.Element.Fighter, getBonusElementList(bonusElement, CardElement.Element.Fighter));
					_bonusElementList.Add(CardElement.Element.Speeder, getBonusElementList(bonusElement, CardElement.Element.Speeder));
					_bonusElementList.Add(CardElement.Element.AllRounder, getBonusElementList(bonusElement, CardElement.Element.AllRounder));
				}
			}
		}
	}
	
	/// <summary>
	/// Reads one row of the table: the JSON object for element is keyed by the element's integer
	/// value as a string, and its three entries are keyed the same way for each opposing element.
	/// </summary>
	private Dictionary<CardElement.Element, float> getBonusElementList(Dictionary<string, object> json, CardElement.Element element)
	{
		Dictionary<CardElement.Element, float> list = new Dictionary<CardElement.Element, float>();
		// Every entry for all three elements is read here, so config that lacks any of them is not
		// handled by this method itself.
		Dictionary<string, object> exeElementList = JsonObject.GetJsonDicForKey(json, ((int)element).ToString());
		list.Add(CardElement.Element.Fighter, (float)JsonObject.GetDoubleForKey(exeElementList, ((int)CardElement.Element.Fighter).ToString()));
		list.Add(CardElement.Element.Speeder, (float)JsonObject.GetDoubleForKey(exeElementList, ((int)CardElement.Element.Speeder).ToString()));
		list.Add(CardElement.Element.AllRounder, (float)JsonObject.GetDoubleForKey(exeElementList, ((int)CardElement.Element.AllRounder).ToString()));
		return list;
	}
	
	/// <summary>
	/// Falls back to 0 when either element has no entry, which zeroes the stat-weighted part of
	/// every contest score below.
	/// </summary>
	public float getBonusElementValue(CardElement.Element selfElement, CardElement.Element enemyElement)
	{
		if(_bonusElementList.ContainsKey(selfElement))
		{
			if(_bonusElementList[selfElement].ContainsKey(enemyElement))
			{
				return _bonusElementList[selfElement][enemyElement];
			}
		}
		return 0.0f;
	}

	/// <summary>
	/// Sum of a fixed per-element preference for the strategy and a fixed 10-point edge in the
	/// Fighter beats Speeder, Speeder beats AllRounder, AllRounder beats Fighter cycle; for example
	/// Fighter choosing DOGFIGHT against Speeder gives 60 + 10 = 70.
	/// </summary>
	public int getStrategyValue(UserBattleFlyingCircusModel.StrategyType type, CardElement.Element selfElement, CardElement.Element enemyElement)
	{
		Dictionary<CardElement.Element, Dictionary<CardElement.Element, int>> cal = new Dictionary<CardElement.Element, Dictionary<CardElement.Element, int>>
		{
			{
				CardElement.Element.Fighter,
				new Dictionary<CardElement.Element, int>
				{
					{CardElement.Element.Fighter, 0},
					{CardElement.Element.Speeder, 10},
					{CardElement.Element.AllRounder, 0}
				}
			},
			{
				CardElement.Element.Speeder,
				new Dictionary<CardElement.Element, int>
				{
					{CardElement.Element.Fighter, 0},
					{CardElement.Element.Speeder, 0},
					{CardElement.Element.AllRounder, 10}
				}
			},
			{
				CardElement.Element.AllRounder,
				new Dictionary<CardElement.Element, int>
				{
					{CardElement.Element.Fighter, 10},
					{CardElement.Element.Speeder, 0},
					{CardElement.Element.AllRounder, 0}
				}
			}
		};
		
		Dictionary<CardElement.Element, Dictionary<UserBattleFlyingCircusModel.StrategyType, int>> strategy = new Dictionary<CardElement.Element, Dictionary<UserBattleFlyingCircusModel.StrategyType, int>>
		{
			{
				CardElement.Element.Fighter,
				new Dictionary<UserBattleFlyingCircusModel.StrategyType, int>
				{
					{UserBattleFlyingCircusModel.StrategyType.DOGFIGHT, 60},
					{UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH, 20}
				}
			},
			{
				CardElement.Element.Speeder,
				new Dictionary<UserBattleFlyingCircusModel.StrategyType, int>
				{
					{UserBattleFlyingCircusModel.StrategyType.DOGFIGHT, 20},
					{UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH, 60}
				}
			},
			{
				CardElement.Element.AllRounder,
				new Dictionary<UserBattleFlyingCircusModel.StrategyType, int>
				{
					{UserBattleFlyingCircusModel.StrategyType.DOGFIGHT, 40},
					{UserBattleFlyingCircusModel.StrategyType.BUOY_TOUCH, 40}
				}
			}
		};
		
		// The indexers throw for any strategy type other than DOGFIGHT or BUOY_TOUCH, since only
		// those two are in the table.
		return strategy[selfElement][type] + cal[selfElement][enemyElement];
	}
	
	/// <summary>
	/// True if at least one of the card's skill actions has the given timing; the loop keeps
	/// scanning but the result cannot change back to false.
	/// </summary>
	public bool isEmergenceSkill(UserBattleAnimCardModel player, DefsSkill.ExecuteTimingType executeTiming)
	{
		bool emergence = false;
		foreach(UserBattleSkillActionModel skill in player._skill._skillActionMasterList)
		{
			if(skill._executeTiming != (int)executeTiming)continue;
			emergence = true;
		}
		return emergence;
	}
	
	public bool isEqualElement(UserBattleAnimCardModel player,UserBattleAnimCardModel enemy)
	{
		CardData playerStatus = player._data;
		return playerStatus.getStatus(CardStatus.Element) == enemy._data.getStatus(CardStatus.Element);
	}
	
	/// <summary>
	/// Strict comparison, so equal speed and attack count as not speed-leaning.
	/// </summary>
	public bool isComparisonSpeedPlayer(UserBattleAnimCardModel player)
	{
		return player._calculationData._calculationSpeed > player._calculationData._calculationAttack;	
	}
	
	/// <summary>
	/// Front card's technique is weighed against the back card's evade; for example technique 300
	/// with bonus 1.2 gives 360 plus a roll.
	/// </summary>
	public bool decisionDogfight(UserBattleAnimCardModel frontPlayer,UserBattleAnimCardModel backPlayer)
	{
		CardData frontStatus = frontPlayer._data;
		CardElement.Element friendly = CardElement.getElementType(frontStatus.getStatus(CardStatus.Element));
		CardElement.Element enemy = CardElement.getElementType(backPlayer._data.getStatus(CardStatus.Element));
		
		float friendlyBonus = getBonusElementValue(friendly,enemy);
		float enemyBonus = getBonusElementValue(enemy,friendly);
		
		// UnityEngine.Random.Range with ints excludes the maximum, so each roll is 100 to 499 and
		// the cast truncates the weighted stat before the roll is added.
		int friendlyScore = (int)(frontPlayer._calculationData._calculationTechnique * friendlyBonus) + UnityEngine.Random.Range(100, 500);
		int enemyScore = (int)(backPlayer._calculationData._calculationEvade * enemyBonus) + UnityEngine.Random.Range(100, 500);
		
		// Ties go to the back card because the comparison is strict.
		return friendlyScore > enemyScore;
	}
	
	/// <summary>
	/// Same scheme as decisionDogfight but both sides use their calculated speed.
	/// </summary>
	public bool isCalculationSpeed(UserBattleAnimCardModel player,UserBattleAnimCardModel enemy)
	{
		CardData friendlyStatus = player._data;
		CardElement.Element friendly = CardElement.getElementType(friendlyStatus.getStatus(CardStatus.Element));
		CardElement.Element enemys = CardElement.getElementType(enemy._data.getStatus(CardStatus.Element));
		
		float friendlyBonus = getBonusElementValue(friendly,enemys);
		float enemyBonus = getBonusElementValue(enemys,friendly);
		
		int friendlyScore = (int)(player._calculationData._calculationSpeed * friendlyBonus) + UnityEngine.Random.Range(100, 500);
		int enemyScore = (int)(enemy._calculationData._calculationSpeed * enemyBonus) + UnityEngine.Random.Range(100, 500);
		
		return friendlyScore > enemyScore;
	}
	
	/// <summary>
	/// Same scheme again, comparing calculated attack on both sides.
	/// </summary>
	public bool isCalculationAttack(UserBattleAnimCardModel player,UserBattleAnimCardModel enemy)
	{
		CardData frontStatus = player._data;
		CardElement.Element friendly = CardElement.getElementType(frontStatus.getStatus(CardStatus.Element));
		CardElement.Element enemys = CardElement.getElementType(enemy._data.getStatus(CardStatus.Element));
		
		float friendlyBonus = getBonusElementValue(friendly,enemys);
		float enemyBonus = getBonusElementValue(enemys,friendly);
		
		int friendlyScore = (int)(player._calculationData._calculationAttack * friendlyBonus) + UnityEngine.Random.Range(100, 500);
		int enemyScore = (int)(enemy._calculationData._calculationAttack * enemyBonus) + UnityEngine.Random.Range(100, 500);
		
		return friendlyScore > enemyScore;
	}
	
	public bool isCalculationEvade(UserBattleAnimCardModel frontPlayer,UserBattleAnimCardModel backPlayer)
	{
		CardData frontStatus = frontPlayer._data;
		CardElement.Element friendly = CardElement.getElementType(frontStatus.getStatus(CardStatus.Element));
		CardElement.Element enemy = CardElement.getElementType(backPlayer._data.getStatus(CardStatus.Element));
		
		float friendlyBonus = getBonusElementValue(friendly,enemy);
		float enemyBonus = getBonusElementValue(enemy,friendly);
		
		// Unlike the other contests the roll is added before multiplying, so a zero bonus makes
		// that side's whole score 0 and two zero bonuses always return false.
		int friendlyScore = (int)((frontPlayer._calculationData._calculationAttack + frontPlayer._calculationData._calculationSpeed + UnityEngine.Random.Range(100, 500)) * friendlyBonus);
		int enemyScore = (int)((backPlayer._calculationData._calculationAttack + backPlayer._calculationData._calculationSpeed + UnityEngine.Random.Range(100, 500)) * enemyBonus);
		
		return friendlyScore > enemyScore;
	}
	
	/// <summary>
	/// Returns 2 only in strategy mode when attack times bonus exceeds 1.5 times the defender's
	/// weighted defense, otherwise 1; for example attack 400 and defense 250 with both bonuses 1.0
	/// give 400 &gt; 375, so 2.
	/// </summary>
	public int calculationDogfight(bool isStrategy,UserBattleAnimCardModel frontPlayer,UserBattleAnimCardModel backPlayer)
	{
		CardData frontStatus = frontPlayer._data;
		CardElement.Element friendly = CardElement.getElementType(frontStatus.getStatus(CardStatus.Element));
		CardElement.Element enemy = CardElement.getElementType(backPlayer._data.getStatus(CardStatus.Element));
		
		float friendlyBonus = getBonusElementValue(friendly,enemy);
		float enemyBonus = getBonusElementValue(enemy,friendly);
		
		int result = 1;
		if(isStrategy)
		{
			if((frontPlayer._calculationData._calculationAttack * friendlyBonus) > (backPlayer._calculationData._calculationDefense * enemyBonus * 1.5f))
			{
				result = 2;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Returns null; the bonus table is written out only through SerializeBonusElementList.
	/// </summary>
	public override Dictionary<string,object> Serialize()
	{
		return null;
	}

	/// <summary>
	/// Rebuilds the nested string-keyed shape that DeSerialize reads, with values as float; an
	/// empty table gives an empty dictionary.
	/// </summary>
	public Dictionary<string,object> SerializeBonusElementList()
	{
		Dictionary<string, object> list = new Dictionary<string, object>();
		foreach (KeyValuePair<CardElement.Element, Dictionary<CardElement.Element, float>> element in this._bonusElementList)
		{
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{((int)CardElement.Element.Fighter).ToString(), element.Value[CardElement.Element.Fighter]},
				{((int)CardElement.Element.Speeder).ToString(), element.Value[CardElement.Element.Speeder]},
				{((int)CardElement.Element.AllRounder).ToString(), element.Value[CardElement.Element.AllRounder]}
			};
			list.Add(((int)element.Key).ToString(), data);
		}
		
		return list;
	}
}
