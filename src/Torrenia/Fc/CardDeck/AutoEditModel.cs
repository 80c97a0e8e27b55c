using System.Linq;
using System.Collections.Generic;

using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardDeck
{
	/// <summary>
	/// おまかせ編成: fills the selected team with the strongest owned cards (attack + defense +
	/// speed) that fit the deck's max cost, as many as the team has slots, each with the equipment
	/// set on it.
	/// </summary>
	public class AutoEditModel
	{
		private CardDeckModel _cardDeckModel;
		private int _teamNumber;

		public void setCardDeckModel(CardDeckModel model, int teamNumber){
			_cardDeckModel = model;
			_teamNumber = teamNumber;
		}

		public DeckInfo autoEditDeck(List<ThumbnailBaseInfo> userCardInfoList, List<ThumbnailBaseInfo> userEquipmentInfoList){
			int slotCount = _cardDeckModel._deckList[_teamNumber]._getInfoList.Length;
			int restCost = _cardDeckModel._maxDeckCost;

			List<CardDeckInfo> cardDeckInfoList = new List<CardDeckInfo>();
			IEnumerable<ThumbnailBaseInfo> strongOrder = userCardInfoList.OrderByDescending(card =>
				card._Card._CalculationCard._CalculationAttack + card._Card._CalculationCard._CalculationDefense + card._Card._CalculationCard._CalculationSpeed);
			foreach(ThumbnailBaseInfo card in strongOrder){
				if(cardDeckInfoList.Count >= slotCount) break;
				if(card._Card._CardMaster.Cost > restCost) continue;

				restCost -= card._Card._CardMaster.Cost;
				ThumbnailBaseInfo equipment = userEquipmentInfoList.FirstOrDefault(equip => equip._Equipment._UserEquipment._SetUserCardId == card._Card._UserCard._UserCardId);
				cardDeckInfoList.Add(new CardDeckInfo(card, equipment, cardDeckInfoList.Count, cardDeckInfoList.Count));
			}

			DeckInfo deck = new DeckInfo();
			deck.setCardDeckInfoList(cardDeckInfoList.ToArray());
			return deck;
		}
	}
}
