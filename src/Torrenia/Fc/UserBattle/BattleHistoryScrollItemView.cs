/*
 * Fills one recycled row of the battle history virtual scroll from a BattleHistoryInfo: date,
 * opponent name and level, rank badge, card thumbnail, point change and a win, lose or draw
 * marker. The base VirtualScroll calls UpdateContents whenever the row is bound to new data. The
 * thumbnail view is created on first use and reused afterwards.
 */
namespace Torrenia.Fc.UserBattle
{
	using System;
	using global::Modules.UI;
	using global::Modules.UI.VirtualScroll;
	using UnityEngine;
	using UnityEngine.UI;
	using UniRx;
	using Extensions;

	public class BattleHistoryScrollItemView : VirtualScrollItem<BattleHistoryInfo>
	{
		[SerializeField]
		private Text userName;

		[SerializeField]
		private Text userLevel;

		[SerializeField]
		private Text battleDate;

		[SerializeField]
		private Text point;

		[SerializeField]
		private Image decidedImg;

		[SerializeField]
		private Sprite winImage;

		[SerializeField]
		private Sprite loseImage;

		[SerializeField]
		private Sprite drawImage;

		[SerializeField]
		private Color winColor;

		[SerializeField]
		private Color loseColor;

		[SerializeField]
		private Image rankImage;

		[SerializeField]
		private Sprite[] ranklist;

		private const string winSpriteName = "tx_result_win";

		private const string loseSpriteName = "tx_result_lose";

		[SerializeField]
		private float thumbnailSize = 70;

		[SerializeField]
		private GameObject thumbnailPrefab;

		[SerializeField]
		private GameObject thumbnailRoot;

		private ThumbnailView thumbnailView;

		private UserBattleHistoryModel model;

		public override IObservable<Unit> Initialize()
		{
			return Observable.ReturnUnit();
		}

		public void SetModel(UserBattleHistoryModel model)
		{
			// Only the first model given is kept; later calls are ignored.
			if (this.model == null)
			{
				this.model = model;
			}
		}

		/// <summary>
		/// 表示する情報のセット処理
		/// </summary>
		/// <param name="historyInfo">受信したログ情報</param>
		protected override void UpdateContents(BattleHistoryInfo historyInfo)
		{
			if (thumbnailView == null)
			{
				thumbnailView = thumbnailRoot.Instantiate<ThumbnailView>(thumbnailPrefab);
				thumbnailView.SetSize(thumbnailSize, thumbnailSize);
			}

			var month = historyInfo.BattleTime.Value.Month;
			var day = historyInfo.BattleTime.Value.Day;
			var hour = historyInfo.BattleTime.Value.Hour;
			var minute = historyInfo.BattleTime.Value.Minute.ToString();

			// Minutes are zero-padded here but month, day and hour are not: month 3, day 7, 9:05
			// becomes "3/7  9:05" with two spaces.
			if (minute.Length == 1)
			{
				minute = "0" + minute;
			}

			battleDate.text = month + "/" + day + "  " + hour + ":" + minute;
			thumbnailView.SetThumbnail(ThumbnailType.Card, historyInfo.ReaderCardId);
			// UserRank is one-based: rank 1 uses ranklist[0], so the value must lie between 1 and
			// the array length.
			rankImage.sprite = ranklist[historyInfo.UserRank - 1];
			// Only a loss uses loseColor and an unsigned text such as "(30pt)". A win or draw gets
			// winColor and a plus sign, as in "(+30pt)".
			point.color = historyInfo.IsWin == (int)FlagType.False ? loseColor : winColor;
			userName.text = historyInfo.UserName;
			userLevel.text = "Lv." + historyInfo.UserLevel;
			point.text = historyInfo.IsWin == (int)FlagType.False ? "(" + historyInfo.UserPoint + "pt)" : "(+" + historyInfo.UserPoint + "pt)";

			// A value outside the three flags leaves whatever sprite this recycled row showed
			// before.
			switch (historyInfo.IsWin)
			{
				case (int)FlagType.False:
					decidedImg.sprite = loseImage;
					break;
				case (int)FlagType.True:
					decidedImg.sprite = winImage;
					break;
				case (int)FlagType.Draw:
					decidedImg.sprite = drawImage;
					break;
			}
		}
	}
}
