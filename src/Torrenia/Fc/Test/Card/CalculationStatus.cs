using Torrenia.Fc.Thumbnail;

namespace Torrenia.Fc.Test.Card
{
	/// <summary>
	/// Stats of a card or equipment at its level with its added counts, as the shared card entry
	/// derives them from the server json and the master row.
	/// </summary>
	public class CalculationStatus
	{
		public int _CalculationAttack;
		public int _CalculationDefense;
		public int _CalculationSpeed;
		public int _CalculationTechnique;
		public int _CalculationEvade;
		public string _CalculationTechniqueText;
		public string _CalculationEvadeText;

		public CalculationStatus(Fc.Card.CardInfo info)
		{
			_CalculationAttack = info.getStatus(Fc.Card.CardInfo.CardStatus.CalculationAttack);
			_CalculationDefense = info.getStatus(Fc.Card.CardInfo.CardStatus.CalculationDefense);
			_CalculationSpeed = info.getStatus(Fc.Card.CardInfo.CardStatus.CalculationSpeed);
			_CalculationTechnique = info.getStatus(Fc.Card.CardInfo.CardStatus.CalculationTechnique);
			_CalculationEvade = info.getStatus(Fc.Card.CardInfo.CardStatus.CalculationEvade);
			_CalculationTechniqueText = info.getStatusStr(Fc.Card.CardInfo.CardStatusStr.TechniqueText);
			_CalculationEvadeText = info.getStatusStr(Fc.Card.CardInfo.CardStatusStr.EvadeText);
		}

		public CalculationStatus(FlappyCircus.UserCardData data)
		{
			_CalculationAttack = data.RisingAttack;
			_CalculationDefense = data.RisingDefense;
			_CalculationSpeed = data.RisingSpeed;
			_CalculationTechnique = data.RisingTechnique;
			_CalculationEvade = data.RisingEvade;
		}
	}
}
