/*
 * Coordinates the parts of the prize screen. Initialize sets up each child view. Prepare fills the
 * board and then the top UI from the fetched model, waiting for each step in turn. It opens the
 * reward popup only when the model reports rewards from the last play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Modules.PackedSprite;
using UniRx;
using UniRx.Triggers;
using System.Linq;
using System;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameGachaView : MonoBehaviour
	{
		[SerializeField] BoardGameGachaGameView gameView;
		[SerializeField] BoardGameGachaUIView uiView;
		[SerializeField] RewardPopUpView rewardPopupView;

		bool fetched;
		BoardGameGachaModel gachaModel;

		public void Initialize()
		{
			gachaModel = new BoardGameGachaModel();

			gameView.Initialize();
			uiView.Initialize();
			rewardPopupView.Initialize("報酬");
		}

		public IEnumerator Prepare(BoardGameGachaModel model)
		{
			gachaModel = model;
			if (gachaModel != null)
			{
				yield return StartCoroutine(gameView.Prepare(model));
				yield return StartCoroutine(uiView.Prepare(model));

				if (gachaModel.isGetReward)
				{
					// Prepare does not finish until the popup observable completes.
					yield return OpenRewardPopup().ToYieldInstruction();
				}
			}
			yield return null;
		}

		private IObservable<Unit> OpenRewardPopup()
		{
			var contents = new List<IObservable<Unit>>();
			contents.Add(rewardPopupView.Prepar());

			// WhenAll waits for the popup's preparation before its contents are registered and it
			// is opened.
			return contents.WhenAll()
				.Do(_ =>
				{
					// fetched keeps the rewards from being registered a second time if the popup
					// is opened again.
					if (!fetched)
					{
						//報酬の取得(ポップアップに表示する内容)
						rewardPopupView.RegisterContents(gachaModel.ResultInfo.PopupList);
					}
				})
				.Do(x => { fetched = true; })
				.SelectMany(_ =>
				{
					return rewardPopupView.Open();
				}).AsUnitObservable();
		}
	}
}
