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

	[Fact]
	public void SortDialogChoiceOrdersTheCardsAndStampsEachWithTheSortType()
	{
		UserCardModelManager manager = new UserCardModelManager();
		manager.DeSerialize(new Dictionary<string, object> {
			{ DefsJsonKey.UserCard.LIST, new List<object> { Card(1, 10, 10, 50), Card(2, 20, 30, 5) } },
			{ DefsJsonKey.Character.MASTER, new List<object> { new Dictionary<string, object> { { DefsJsonKey.Character.ID, 1 } } } },
			{ DefsJsonKey.Card.MASTER, new List<object> { Card(1, 10, 10, 50), Card(2, 20, 30, 5) } },
		});
		CardSortDialogNode node = new UnityEngine.GameObject().AddComponent<CardSortDialogNode>();
		node.create(null, new List<UnityEngine.Events.UnityAction<object>> { type => manager.Sort((CardSortType)type) });

		node.OnClickSortButton(2);

		Assert.Equal(CardSortType.ATTACK, manager._sortType);
		Assert.Equal(new[] { 2, 1 }, manager._userCardAditiveList.ConvertAll(m => m.UserCardId()));
		Assert.All(manager._userCardAditiveList, m => Assert.Equal(CardSortType.ATTACK, m._sortType));
	}
}
