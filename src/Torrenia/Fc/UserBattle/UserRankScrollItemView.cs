/*
 * Fills one reused row of the rank list with the needed points, the badge for the rank and the
 * reward slots. Because a row can be filled again for another entry, each update first hides every
 * reward slot. It then shows and fills only as many slots as the entry has items, so slots left
 * over from an earlier entry stay hidden.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Modules.UI;
using Modules.UI.VirtualScroll;
using UniRx;
using JsonFx.Json;

using Extensions;

namespace Torrenia.Fc.UserBattle { 
	public class UserRankScrollItemView : VirtualScrollItem<UserRankDetailInfo> 
	{
		UserRankDetailModel model;

		UserRankDetailInfo info;

		[SerializeField]
		Image rankImage;

		[SerializeField]
		Sprite [] rankList;

		[SerializeField]
		Text needPoint;

		[SerializeField]
		GameObject [] itemNameObject;

		[SerializeField]
		Text [] nameList;

		[SerializeField]
		Text [] amountTextList;

		public override IObservable<Unit> Initialize ()
		{
			return Observable.ReturnUnit ();
		}

		public void SetModel(UserRankDetailModel model)
		{
			// Only the first model is kept; later calls leave it unchanged.
			if(this.model == null)
			{
				this.model = model;
			}
		}

		protected override void UpdateContents(UserRankDetailInfo rankInfo)
		{
			info = rankInfo;

			itemNameObject.ToList ().ForEach (f => f.SetActive (false));

			needPoint.text = info.UserPoint.ToString ();

			// Ranks are 1-based: rank 1 uses rankList[0], and a rank of 0 or above the array
			// length throws.
			rankImage.sprite = rankList[info.UserRank - 1];

			// itemNameObject, nameList and amountTextList are indexed together, so an entry with
			// more items than slots throws.
			for (int i = 0; i < info.ItemList.Length; i++) {
				itemNameObject [i].SetActive (true);

				nameList [i].text = info.ItemList [i].Name;

				// An amount of 3 shows as "×3".
				amountTextList [i].text = "×" + info.ItemList [i].Amount;
			}

		}
	}
}
