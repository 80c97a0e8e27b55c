/*
 * Builds one win-point reward row. A thumbnail is made from the prefab under the root and filled
 * from the reward type and id, and the label joins the reward name, "×" and the count.
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Torrenia.Fc.MatchingBattle
{
	public class CreatMatchingRankRewardNode : NodeObject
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
			MatchingEventRewardModel.WinPointRewardModel model = obj as MatchingEventRewardModel.WinPointRewardModel;
			this.createThumbnail(model);
			this._itemName.text = model._rewardName + "×" + model._rewardNum;
		}

		private void createThumbnail(MatchingEventRewardModel.WinPointRewardModel model)
		{
			// Each create call adds another thumbnail under the root, and _thumbnail refers only
			// to the newest one.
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
