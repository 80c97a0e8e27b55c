/*
 * Works out a card's maximum level from its rarity and limit-break count. It turns the pair into
 * the name of a CardLevelMaxRarityLimitBreakCountEnum member, parses it, and takes the member's
 * integer value as the level. The constructor and the static method follow the same steps, and
 * both leave the level at 1 when the rarity is not a defined CardRarity value.
 */
using System;
using UnityEngine;
using Torrenia.Fc.Master;
using CardLevelMaxRarityLimitBreakCountEnum = Torrenia.Fc.Card.LevelInfo.CardLevelMaxRarityLimitBreakCountEnum;

//カードレベル
public class CardLevel
{
	private static readonly string limitBreakKey = "LimitBreak";

	public int _cardMaxLevel{ get; private set; }

	public CardLevel (CardMasterModel cardMasterModel, UserCardModel userCardModel)
	{
		_cardMaxLevel = 1;
		// If either model is null, or the rarity is undefined, the maximum level stays at 1.
		if(cardMasterModel != null && userCardModel != null && isEnumCardRarity(cardMasterModel._rarity)){
			var stringEnum = createCardLevelMaxRarityLimitBreakCountEnumForTheString(cardMasterModel._rarity, userCardModel._limitBreakCnt);
			_cardMaxLevel = (int)parseCardLevelMaxRarityLimitBreakCountEnum(stringEnum);
		}
	}
	
	public static int getCardMaxLevel(int rarity, int limitBreakCnt){
		int maxLevel = 1;
		if(isEnumCardRarity(rarity)){
			var stringEnum = createCardLevelMaxRarityLimitBreakCountEnumForTheString(rarity, limitBreakCnt);
			maxLevel = (int)parseCardLevelMaxRarityLimitBreakCountEnum(stringEnum);
		}
		return maxLevel;
	}

	//カードマスターのレアリティがEnumておかしくないか
	private static bool isEnumCardRarity(int rarity){
		return Enum.IsDefined(typeof(CardRarity),rarity);
	}

	//カードレベルの最大レベルを取得するためのenumを文字列にして取得
	private static string createCardLevelMaxRarityLimitBreakCountEnumForTheString(int rarity, int limitBreakCnt){
		CardRarity typedEnum = (CardRarity)rarity;
		// For example, a rarity member named R with count 2 gives "RLimitBreak2".
		return typedEnum.ToString() + limitBreakKey + limitBreakCnt.ToString();
	}

	//文字列をCardLevelMaxRarityLimitBreakCountEnumに変換
	private static CardLevelMaxRarityLimitBreakCountEnum parseCardLevelMaxRarityLimitBreakCountEnum(string str){
		// Enum.Parse throws ArgumentException when no member has that name, for example a count
		// with no matching member.
		return (CardLevelMaxRarityLimitBreakCountEnum)Enum.Parse(typeof(CardLevelMaxRarityLimitBreakCountEnum), str);
	}
}
