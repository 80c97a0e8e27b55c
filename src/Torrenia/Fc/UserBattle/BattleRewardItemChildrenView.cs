/*
 * Shows one reward item inside a reward tier row: its name followed by " x " and the count, plus a
 * card or item thumbnail created once and reused.
 */
namespace Torrenia.Fc.UserBattle
{
	using UnityEngine;
	using UnityEngine.UI;
	using Extensions;

	public class BattleRewardItemChildrenView : MonoBehaviour
	{
		[SerializeField]
		private Text itemName;

		[SerializeField]
		private float thumbnailSize = 100;

		[SerializeField]
		private GameObject thumbnailPrefab;

		[SerializeField]
		private GameObject thumbnailRoot;

		private ThumbnailView thumbnailView;

		public void Initialize(BattleRewardInfo.BattleRewardItemInfo item)
		{
			this.itemName.text = item.Name + " x " + item.Num;

			if (thumbnailView == null)
			{
				thumbnailView = thumbnailRoot.Instantiate<ThumbnailView>(thumbnailPrefab);
				thumbnailView.SetSize(thumbnailSize, thumbnailSize);
			}

			ThumbnailType thumbnailType = ThumbnailType.Card;

			// Compares the enum's name, so only RewardItemType.Item selects the item thumbnail;
			// every other value shows a card.
			if (item.RewardType.ToString() == "Item")
				thumbnailType = ThumbnailType.Item;

			thumbnailView.SetThumbnail(thumbnailType, item.Id);
		}
	}
}
