/*
 * Builds one midterm reward row. It creates a thumbnail from the prefab under the root, fills it
 * from the reward's type and id, and labels the row with the reward name and count, so a count of
 * 3 ends the label with "×3".
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Torrenia.Fc.MatchingBattle
{
	public class CreatMatchingMidtermRewardNode : NodeObject
	{
		[SerializeField]
		GameObject _thumbnailPrefab;
		[SerializeField]
		GameObject _thumbnailRoot;
		[SerializeField]
		Text _itemName;
		Test.Thumbnail.Thumbnail _thumbnail;
		public override void create(object obj, List<UnityAction<object>> actionList)
		{
			MatchingEventMidtermRewardModel.WinPointMidtermRewardModel model = obj as MatchingEventMidtermRewardModel.WinPointMidtermRewardModel;
			this.createThumbnail(model);
			this._itemName.text = model._rewardName + "×" + model._rewardNum;
		}

		private void createThumbnail(MatchingEventMidtermRewardModel.WinPointMidtermRewardModel model)
		{
			// Each call to create adds another thumbnail, and the field keeps only the newest one.
			GameObject gameObject = Extensions.UnityUtility.Instantiate(this._thumbnailRoot, this._thumbnailPrefab, false);
			this._thumbnail = gameObject.GetComponent<Test.Thumbnail.Thumbnail>();
			ItemInfo itemInfo = new ItemInfo(model._rewardType, model._rewardId);
			this._thumbnail.UpdateContents(itemInfo, false, false);
		}

		public override void createNone()
		{
		}
	}
}
