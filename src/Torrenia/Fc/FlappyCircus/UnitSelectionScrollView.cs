/*
 * Implements a virtual scroll of selection pages. Initialize sets up each created item view with
 * the model. Prepar splits the selection targets into pages, builds their data and lays out the
 * items. It then refreshes the selection marks, sets the snap page count and moves to the page
 * holding the selected unit.
 */
using System;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using Modules.UI.VirtualScroll;
using System.Collections;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.FlappyCircus
{
	public class UnitSelectionScrollView : VirtualScroll<UnitSelectionItemInfo>
	{
		[SerializeField]
		private ScrollRectSnap scrollRectSnap;

		private PreparTrainingModel model;

		private UnitSelectionItemInfo[] contents;
		protected override UnitSelectionItemInfo[] Contents
		{
			get { return contents; }
		}

		public void Initialize (PreparTrainingModel model)
		{
			this.model = model;

			OnCreateItemAsObservable()
				.Subscribe(x => {
					var itemView = UnityUtility.GetComponent<UnitSelectionItemView>(x);
					itemView.Setup(model);
				})
				.AddTo(this);
		}

		public IObservable<Unit> Prepar()
		{
			return Observable.FromCoroutine(() => PreparInternal());
		}

		private IEnumerator PreparInternal()
	    {
			//選択肢用のカードサムネを用意
			var frameSprites = Resources.LoadAll<Sprite>("Atlas/ThumbnailAtlas");
			var count = UnitSelectionItemView.ThumbnailCount;

			// With 12 targets and a count of 5, indexes 0–4 give group 0, 5–9 give group 1 and
			// 10–11 give group 2. That makes pages of 5, 5 and 2, in order.
			var pageContents = model.SelectionTargets
				.Select((x, index) => Tuple.Create(x, index))
				.GroupBy(x => x.Item2 / count, x => x.Item1)
				.ToArray();
			
			contents = pageContents
				.Select(x => new UnitSelectionItemInfo(x.ToArray(), frameSprites))
				.ToArray();

			// Waits for the base class to build the item views before ListItems is read.
			yield return SetupContents().ToYieldInstruction();

			foreach (var item in ListItems)
			{
				var itemView = UnityUtility.GetComponent<UnitSelectionItemView>(item);
				itemView.UpdateSelectionStatus();
			}

			//初回アイテム設定終了後にページ数を計算させる
			scrollRectSnap.SetPageCount (contents.Length);

			//現在のユニット位置に移動
			var selectionCardId = model.SelectionUnit.CardData.CardId;
			// The page is the position of the first group that holds the selected card id.
			var page = pageContents.IndexOf(x => x.Any(y => y.CardData.CardId == selectionCardId));
			CenterToItem(page);

			scrollRectSnap.SetCurrentPage(page, true);
		}
	}
}
