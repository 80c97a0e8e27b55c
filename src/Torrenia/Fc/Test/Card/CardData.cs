using System.Collections.Generic;
using Torrenia.Fc.Master;

namespace Torrenia.Fc.Test.Card
{
	/// <summary>
	/// A user card as a thumbnail shows it: the stored record, its UI state, its master row and
	/// its computed stats.
	/// </summary>
	public class CardData
	{
		public UserCardInformation _UserCard { get; private set; }
		public CardVariableData _CardVariableData { get; private set; }
		public CardMasterData _CardMaster { get; private set; }
		public CalculationStatus _CalculationCard { get; private set; }

		public CardData(Dictionary<string, object> jsonObj)
		{
			_UserCard = new UserCardInformation(jsonObj);
			_CardVariableData = new CardVariableData(_UserCard);
			_CardMaster = CardMaster.GetMasterByCardId(_UserCard._CardId);
			_CalculationCard = new CalculationStatus(new Fc.Card.CardInfo(jsonObj, Fc.Thumbnail.ThumbnailType.Card));
		}

		/// <summary>
		/// A card of the minigame's own data, with the stats it has there.
		/// </summary>
		public CardData(FlappyCircus.UserCardData data)
		{
			_UserCard = new UserCardInformation(data);
			_CardVariableData = new CardVariableData(_UserCard);
			_CardMaster = CardMaster.GetMasterByCardId(_UserCard._CardId);
			_CalculationCard = new CalculationStatus(data);
		}
	}
}
