/*
 * Fills the top bar of the prize screen from the fetched model. It shows the sheet title, the
 * squares left until the next prize and a thumbnail of that prize. It also wires a back button
 * that pushes the gacha detail scene. BoardGameInfo must already hold data when Prepare runs,
 * since it is read directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using Extensions;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameGachaUIView : MonoBehaviour
	{
		[SerializeField] private ButtonExtension backButton;

		[SerializeField] private Text sheetTitle;
		[SerializeField] private Text nextNum;

		[SerializeField] private RectTransform thumbnailRoot;
		[SerializeField] private GameObject thumbnailPrefab;

		private BoardGameGachaModel gachaModel;
		private Test.Thumbnail.Thumbnail thumbnail;

		public void Initialize()
		{
			gachaModel = new BoardGameGachaModel();
		}

		public IEnumerator Prepare(BoardGameGachaModel model)
		{
			gachaModel = model;
			if (gachaModel != null)
			{
				sheetTitle.text = gachaModel.BoardGameInfo.SheetInfo.Title;
				nextNum.text = gachaModel.BoardGameInfo.NextGridData.NextCnt.ToString();

				// This subscription is made inside Prepare, so each call adds one handler; AddTo
				// ends them with this view.
				backButton.Button.OnClickAsObservable()
					.Subscribe(_ => BackGachaTopScene())
					.AddTo(this);

				SetItem(gachaModel.BoardGameInfo.NextGridData.Item);
			}
			yield return null;
		}

		private void BackGachaTopScene()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaDetail);
		}

		private void SetItem(ItemInfo info)
		{
			//アイテムの情報
			if (thumbnail == null)
			{
				// The thumbnail is created on the first call and reused after that, sized to fill
				// thumbnailRoot.
				thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(thumbnailRoot.gameObject, thumbnailPrefab, false);
				thumbnail.SetSize(thumbnailRoot.GetSize().x, thumbnailRoot.GetSize().y);
			}
			// Item and Card are drawn the same way; any other type leaves the thumbnail's content
			// as it was.
			switch (info.Type)
			{
				case ItemType.Item:
					thumbnail.UpdateContents(info, false, false);
					break;

				case ItemType.Card:
					thumbnail.UpdateContents(info, false, false);
					break;

				default:
					break;
			}
			// This runs for every type, so the limit-break display is always hidden.
			thumbnail.ExpansionController.ChangeLimitBreakActive(false);
		}
	}
}
