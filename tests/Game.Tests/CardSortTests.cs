using System.Collections.Generic;
using Xunit;

// The user card list of the card screens: UserCardModelManager sorting by the CardSortType the sort dialog sends.
public class CardSortTests
{
	static Dictionary<string, object> Card(int userCardId, int cardId, int attack, int speed)
	{
		// One row serves as both the user card and its master row (user card and master share card_id).
		return new Dictionary<string, object> {
			[DefsJsonKey.UserCard.USER_CARD_ID] = userCardId,
			[DefsJsonKey.UserCard.CARD_ID] = cardId,
			[DefsJsonKey.Card.ID] = cardId,
			[DefsJsonKey.Card.CHARACTER_ID] = 1,
			[DefsJsonKey.Card.ATTACK_MAX] = attack,
			[DefsJsonKey.Card.SPEED_MAX] = speed,
		};
	}

	// Attack puts the strongest first; attribute keeps the list in the order it stands in, ascending too.
	[Theory]
	[InlineData(2, false, CardSortType.ATTACK)]
	[InlineData(4, true, CardSortType.ATTRIBUTE)]
	public void SortDialogChoiceOrdersTheCardsAndStampsEachWithTheSortType(int button, bool ascending, CardSortType sortType)
	{
		UserCardModelManager manager = new UserCardModelManager();
		manager.DeSerialize(new Dictionary<string, object> {
			{ DefsJsonKey.UserCard.LIST, new List<object> { Card(1, 10, 10, 50), Card(2, 20, 30, 5) } },
			{ DefsJsonKey.Character.MASTER, new List<object> { new Dictionary<string, object> { { DefsJsonKey.Character.ID, 1 } } } },
			{ DefsJsonKey.Card.MASTER, new List<object> { Card(1, 10, 10, 50), Card(2, 20, 30, 5) } },
		});
		if (ascending) {
			manager.ReverseListOrder();
		}
		CardSortDialogNode node = new UnityEngine.GameObject().AddComponent<CardSortDialogNode>();
		node.create(null, new List<UnityEngine.Events.UnityAction<object>> { type => manager.Sort((CardSortType)type) });

		node.OnClickSortButton(button);

		Assert.Equal(sortType, manager._sortType);
		Assert.Equal(new[] { 2, 1 }, manager._userCardAditiveList.ConvertAll(m => m.UserCardId()));
		Assert.All(manager._userCardAditiveList, m => Assert.Equal(sortType, m._sortType));
	}
}
