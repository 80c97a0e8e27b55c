using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.MatchingBattle
{
	/// <summary>
	/// マッチングデッキビュー: the cards of the main team, each opening its assist team on a tap.
	/// </summary>
	public class MatchingBattleDeckView : MonoBehaviour
	{
		[SerializeField]
		List<MatchingDeckThumbnail> _mainDeckIconList;

		public void setMatchingDeckData(MatchingBattleDeckModel model, List<MatchingDeckParam> deckList)
		{
			// Icons beyond the team's card count stay hidden.
			for (int count = 0; _mainDeckIconList.Count > count; count++)
			{
				MatchingDeckThumbnail icon = _mainDeckIconList[count];
				if (deckList.Count > count)
				{
					icon.setModel(model);
					icon.initialize(deckList[count]);
					icon.setMainDeckAction();
				}
				else
				{
					icon.gameObject.SetActive(false);
				}
			}
		}
	}
}
