/*
 * Maps a sort key to the value used to order a card or a piece of equipment, and to the text shown
 * for it. CardSortType names the keys. getSortTopText gives a key's display label, the
 * getSortToStr overloads give the per-item text, and the getSortToInt overloads give the integer
 * used for ordering. The int overloads also write the key into the item's variable data, so that
 * data holds the last key the item was measured by. Cards and equipment share one enum, but each
 * overload handles only part of it and otherwise falls back to an empty string or -1.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc.Card;

namespace Torrenia.Fc.Test.Card
{
	public static class CardSort
	{
		/// <summary>
		/// One key set is shared by cards and equipment: UserCardId is handled only by the card
		/// overloads, UserEquipmentId only by the equipment overloads, and Cost and FriendshipPoint
		/// only for cards.
		/// </summary>
		public enum CardSortType
		{
			Attack,
			Defense,
			Speed,
			Cost,
			Technique,
			Evade,
			Rarity,
			Level,
			Element,
			FriendshipPoint,
			UserCardId,
			UserEquipmentId,
		}

		/// <summary>
		/// Holds one display label per key; all twelve enum members have an entry, and UserCardId
		/// and UserEquipmentId share the same label.
		/// </summary>
		static readonly private Dictionary<CardSortType, string> _sortTextList = new Dictionary<CardSortType, string>() {
			{CardSortType.Attack, "攻撃"},
			{CardSortType.Defense, "防御"},
			{CardSortType.Cost, "コスト"},
			{CardSortType.Speed, "スピード"},
			{CardSortType.Technique, "テクニック"},
			{CardSortType.Evade, "回避"},
			{CardSortType.Rarity, "レア度"},
			{CardSortType.Level, "Lv"},
			{CardSortType.Element, "属性"},
			{CardSortType.FriendshipPoint, "親愛度"},
			{CardSortType.UserCardId, "入手順"},
			{CardSortType.UserEquipmentId, "入手順"}};

		/// <summary>
		/// Returns the label for a key. A cast value outside the enum, such as (CardSortType)99,
		/// fails IsDefined and yields an empty string, and the ContainsKey check gives the same
		/// result for any defined key that lacks a table entry.
		/// </summary>
		public static string getSortTopText(CardSortType type)
		{
			if (System.Enum.IsDefined(typeof(CardSortType), type)) {
				return _sortTextList.ContainsKey (type) ? _sortTextList [type] : string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Element and UserCardId give empty text here even though getSortToInt still orders by
		/// them, and UserEquipmentId has no case, so it reaches the final empty return.
		/// </summary>
		public static string getSortToStr (CardSortType type, CardData card)
		{
			switch (type) {
			case CardSortType.Attack:
				return card._CalculationCard._CalculationAttack.ToString ();
			case CardSortType.Defense:
				return card._CalculationCard._CalculationDefense.ToString ();
			case CardSortType.Speed:
				return card._CalculationCard._CalculationSpeed.ToString ();
			case CardSortType.Technique:
				// Technique and Evade are cast to int and passed through
				// Calculation.getParamAlphabet instead of being printed as numbers, unlike Attack,
				// Defense and Speed.
				return Calculation.getParamAlphabet ((int)card._CalculationCard._CalculationTechnique);
			case CardSortType.Evade:
				return Calculation.getParamAlphabet ((int)card._CalculationCard._CalculationEvade);
			case CardSortType.Element:
				return string.Empty;
			case CardSortType.Cost:
				return card._CardMaster.Cost.ToString ();
			case CardSortType.FriendshipPoint:
				return card._UserCard._FriendshipPoint.ToString ();
			case CardSortType.Level:
				return card._UserCard._Level.ToString ();
			case CardSortType.Rarity:
				return RarityInfo.getThumbnailSortRarityToStr (card._CardMaster.Rarity);
			case CardSortType.UserCardId:
				return string.Empty;
			}
			return string.Empty;
		}
		
		public static int getSortToInt(CardSortType type, CardData card)
		{
			// The key is stored before the switch, so a key that reaches the -1 fallback, such as
			// UserEquipmentId, is still recorded on the card.
			card._CardVariableData._sort = type;
			switch (type) {
			case CardSortType.Attack:
				return card._CalculationCard._CalculationAttack;
			case CardSortType.Defense:
				return card._CalculationCard._CalculationDefense;
			case CardSortType.Speed:
				return card._CalculationCard._CalculationSpeed;
			case CardSortType.Technique:
				return card._CalculationCard._CalculationTechnique;
			case CardSortType.Evade:
				return card._CalculationCard._CalculationEvade;
			case CardSortType.Element:
				// Element is ordered by its enum's underlying integer, while its text form is
				// empty.
				return (int)card._CardMaster.Element;
			case CardSortType.Cost:
				return card._CardMaster.Cost;
			case CardSortType.FriendshipPoint:
				return card._UserCard._FriendshipPoint;
			case CardSortType.Level:
				return card._UserCard._Level;
			case CardSortType.Rarity:
				return card._CardMaster.Rarity;
			case CardSortType.UserCardId:
				return card._UserCard._UserCardId;
			}
			return -1;
		}

		/// <summary>
		/// This is the equipment counterpart of the card text overload; Cost, FriendshipPoint and
		/// UserCardId have no case here and return empty text.
		/// </summary>
		public static string getSortToStr (CardSortType type, Torrenia.Fc.Equipment.EquipmentData equipment)
		{
			switch (type) {
			case CardSortType.Attack:
				return equipment._CalculationEquipment._CalculationAttack.ToString ();
			case CardSortType.Defense:
				return equipment._CalculationEquipment._CalculationDefense.ToString ();
			case CardSortType.Speed:
				return equipment._CalculationEquipment._CalculationSpeed.ToString ();
			case CardSortType.Technique:
				return Calculation.getParamAlphabet ((int)equipment._CalculationEquipment._CalculationTechnique);
			case CardSortType.Evade:
				return Calculation.getParamAlphabet ((int)equipment._CalculationEquipment._CalculationEvade);
			case CardSortType.Element:
				return string.Empty;
			case CardSortType.Level:
				return equipment._UserEquipment._Level.ToString ();
			case CardSortType.Rarity:
				return RarityInfo.getThumbnailSortRarityToStr (equipment._EquipmentMaster.Rarity);
			case CardSortType.UserEquipmentId:
				return string.Empty;
			}
			return string.Empty;
		}
		
		public static int getSortToInt(CardSortType type, Torrenia.Fc.Equipment.EquipmentData equipment)
		{
			// As in the card overload, the key is recorded before the switch; Cost,
			// FriendshipPoint and UserCardId have no case and return -1.
			equipment._EquipmentVariableData._sort = type;
			switch (type) {
			case CardSortType.Attack:
                return equipment._CalculationEquipment._CalculationAttack;
			case CardSortType.Defense:
                return equipment._CalculationEquipment._CalculationDefense;
			case CardSortType.Speed:
				return equipment._CalculationEquipment._CalculationSpeed;
			case CardSortType.Technique:
				return equipment._CalculationEquipment._CalculationTechnique;
			case CardSortType.Evade:
				return equipment._CalculationEquipment._CalculationEvade;
			case CardSortType.Element:
				return (int)equipment._EquipmentMaster.Element;
			case CardSortType.Level:
				return equipment._UserEquipment._Level;
			case CardSortType.Rarity:
				return equipment._EquipmentMaster.Rarity;
			case CardSortType.UserEquipmentId:
				return equipment._UserEquipment._UserEquipmentId;
			}
			return -1;
		}
	}
}
