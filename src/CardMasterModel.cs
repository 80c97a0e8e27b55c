/*
 * Holds one card master row read from a JSON dictionary, plus static helpers that use no instance
 * state. One helper computes a level-based stat from a min/max/trend curve. Others add enhancement
 * bonuses and pick a rank letter from a threshold table. The rest map rarity numbers into
 * CardRarity buckets for gacha animation and thumbnail frames.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardMasterModel : Model
{
	public CardMasterModel()
	{
	}

	/// <summary>
	/// An immutable min/max/trend triple that calculateParameter reads to place a stat on its level
	/// curve.
	/// </summary>
	public class CardParameter
	{
		public CardParameter(int min, int max, float trend)
		{
			_min = min;
			_max = max;
			_trend = trend;
		}

		public int _min { get; private set; }
		public int _max { get; private set; }
		public float _trend { get; private set; }
	}

	public int _card_id { get; private set; }
	public int _equipment_id { get; private set; }
	public int _element { get; private set; }
	public int _rarity { get; private set; }
	public int _cost { get; private set; }
	public int _attack_def { get; private set; }
	public int _attack_max { get; private set; }
	public int _speed_def { get; private set; }
	public int _speed_max { get; private set; }
	public int _technique { get; private set; }
	public string _techniqueText { get; private set; }
	public int _evade { get; private set; }
	public string _evadeText { get; private set; }
	public int _price { get; private set; }
	public int _charactor_id { get; private set; }
	public int _leaderSkillId { get; private set; }
	public int _cardSkillId { get; private set; }
	public int _limitMaxCnt { get; private set; }
	public int _levelUpType { get; private set; }
	public string _name { get; private set; }
	public int _compBaseExp { get; private set; }
	public float _trend { get; private set; }
	public int _friendshipMaxPt { get; private set; }
	public List<int> _skillLvUpCardIdList { get; private set; }


	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		// A null item leaves every field at its default: 0 for numbers and null for strings and
		// the list.
		if (null != item)
		{
			this._card_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.ID);
			this._equipment_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Equipment.EQUIPMENT_ID);
			this._element = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.ELEMENT);
			this._rarity = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.RARITY);
			this._cost = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.COST);
			this._attack_def = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.ATTACK_DEF);
			this._attack_max = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.ATTACK_MAX);
			this._speed_def = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.SPEED_DEF);
			this._speed_max = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.SPEED_MAX);
			this._technique = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.TECHNIQUE_DEF);
			this._techniqueText = JsonObject.GetStringForKey (item, DefsJsonKey.Card.TECHNIQUE_TEXT);
			this._evade = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.EVADE_DEF);
			this._evadeText = JsonObject.GetStringForKey (item, DefsJsonKey.Card.EVADE_TEXT);
			this._price = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.PRICE);
			this._charactor_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.CHARACTER_ID);
			this._leaderSkillId = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.LEADER_SKILL_ID);
			this._cardSkillId = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.CARD_SKILL_ID);
			this._limitMaxCnt = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.LIMIT_MAX_CNT);
			this._levelUpType = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.LEVEL_UP_TYPE);
			this._name = JsonObject.GetStringForKey (item, DefsJsonKey.Card.NAME);
			this._compBaseExp = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.COMP_BASE_EXP);
			this._skillLvUpCardIdList = JsonObject.GetListIntegerJsonDicForKey (item, DefsJsonKey.Card.SKILL_LV_UP_CARD_ID_LIST);
			this._friendshipMaxPt = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.FRIENDSHIP_MAX_POINT);
		}
	}

	public override Dictionary<string, System.Object> Serialize()
	{
		return null;
	}

	/// <summary>
	/// 決められた式でカードのパラメータ（レベルでステータスが変化するもの）を求める
	/// </summary>
	/// <returns>The parameter.</returns>
	/// <param name="parameter">カードのパラメータ.</param>
	/// <param name="maxLevel">最大レベル.</param>
	/// <param name="level">レベル.</param>
	/// <param name="risingValue">強化値. </param>
	/// <param name="addCount">強化回数. </param>
	public static int calculateParameter(CardParameter parameter, int maxLevel, int level, int risingValue = 0, int addCount = 0)
	{
		// After the curve value is found, risingValue * addCount is added, the same sum
		// calculationRisingParam makes; with the default zeros nothing is added.
		int _retValue = 0;
		// Level 1 returns min directly, and maxLevel <= 1 returns min as well, which keeps
		// maxLevel - 1 from dividing by zero.
		if (level == 1 || maxLevel <= 1)
		{
			_retValue = parameter._min;
		} 
		else if (level == maxLevel)
		{
			_retValue = parameter._max;
		}
		else
		{
			// The level's position is raised to the trend power, and adding 0.5 before the int
			// cast rounds positive results to nearest. For example, with min 100, max 200,
			// maxLevel 11 and level 6 the ratio is 0.5: trend 1 gives 100 + 50 = 150, while trend
			// 2 gives 0.25 * 100 + 0.5 = 25.5, truncated to 25, so 125. Levels above maxLevel are
			// not clamped and exceed max.
			_retValue = parameter._min + (int)((parameter._max - parameter._min) * Math.Pow((double)(level - 1) / (double)(maxLevel - 1), (double)parameter._trend) + 0.5);
		}

		// ---ここから下強化値による計算

		return _retValue + risingValue * addCount;
	}

	public static int calculationRisingParam(int value, int risingValue, int risingCount)
	{
		// For example, 150 + 5 * 3 = 165.
		return value + risingValue * risingCount;
	}

	/// <summary>
	/// 決められたマックス値と現在の値からアルファベット（ランク）を算出する
	/// </summary>
	/// <returns>The parameter alphabet.</returns>
	/// <param name="value">現在の値.</param>
	public static string getParamAlphabet(int value)
	{
		string _retValue = string.Empty;

		// Each pair's letter is taken in turn, and the loop stops at the first key greater than
		// value. With a table of {100:"C", 200:"B"}, value 150 gives "B". A value at or above
		// every key gets the last letter, and an empty table gives string.Empty. The result
		// depends on the table enumerating keys in ascending order.
		foreach (KeyValuePair<int, string> pair in Defs.cardParamAlphabetFromMaxValue)
		{
			_retValue = pair.Value;

			if (value < pair.Key)
			{
				break;
			}
		}
		return _retValue;
	}

	/// <summary>
	/// ガチャムービジー用にアニメで使う
	/// </summary>
	/// <returns>The gacha anim rarity.</returns>
	/// <param name="rarity">Rarity.</param>
	public static CardRarity getGachaAnimRarity(int rarity)
	{
		// The bounds are exclusive: below 20 is N, 20 to 29 is R, 30 to 39 is SR and 40 to 49 is
		// SSR. Here 50 and above falls back to N, and UR is never returned.
		if (20 > rarity)
		{
			return CardRarity.N;
		}
		else if (30 > rarity)
		{
			return CardRarity.R;
		}
		else if (40 > rarity)
		{
			return CardRarity.SR;
		}
		else if (50 > rarity)
		{
			return CardRarity.SSR;
		}

		return CardRarity.N;
	}

	/// <summary>
	/// サムネイルのレア枠フレームを返却する
	/// </summary>
	/// <returns>The thumbnail frame rarity.</returns>
	/// <param name="rarity">Rarity.</param>
	public static CardRarity getThumbnailFrameRarity(int rarity)
	{
		// The bounds are inclusive, unlike the gacha mapping: rarity 25 is SR here but R there.
		// Zero and negatives give N, 41 to 50 gives UR, and above 50 gives the enum's zero value.
		if (rarity <= 10)
		{
			return CardRarity.N;
		} 
		else if (rarity <= 20)
		{
			return CardRarity.R;
		}
		else if (rarity <= 30)
		{
			return CardRarity.SR;
		}
		else if (rarity <= 40)
		{
			return CardRarity.SSR;
		}
		else if (rarity <= 50)
		{
			return CardRarity.UR;
		}

		return default(CardRarity);
	}

	public static int getThumbnailFrameRarityToInt(CardRarity rarity)
	{
		// Rounds the enum's underlying value up to the next multiple of 10, capped at 50; for
		// example, 15 becomes 20. Above 50 it gives 0.
		int intRarity = (int)rarity;
		if (intRarity <= 10)
		{
			return 10;
		} 
		else if (intRarity <= 20)
		{
			return 20;
		}
		else if (intRarity <= 30)
		{
			return 30;
		}
		else if (intRarity <= 40)
		{
			return 40;
		}
		else if (intRarity <= 50)
		{
			return 50;
		}

		return 0;
	}
}
