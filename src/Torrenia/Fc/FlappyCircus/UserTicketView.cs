/*
 * Shows the held and required ticket counts and the ticket item's icon. The same sprite is put
 * into every ticket image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniRx;

namespace Torrenia.Fc.FlappyCircus
{
	public class UserTicketView : MonoBehaviour
	{
		[SerializeField]
		private Image[] ticketImages;

		[SerializeField]
		private Text userTicketText;

		[SerializeField]
		private Text requireTicketText;

		private PreparTrainingModel model;

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;
		}

		public IObservable<Unit> Prepar()
		{
			// The counts are written when Prepar is called. The icon loads only once the returned
			// observable is subscribed.
			userTicketText.text = string.Format("{0}枚", model.TicketNum);
			requireTicketText.text = string.Format("{0}枚", model.UseTicketNum);

			return PreparInternal().ToObservable();
		}

		IEnumerator PreparInternal()
		{
			var ticketItemId = model.TicketItemId;
			var itemAssetBundleManager = CommonObject.Instance._ItemAssetBundleManager;
			// The bundle load must finish before getSprite reads the sprite for this item id.
			yield return itemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, ticketItemId, true);
			var sprite = ItemAssetBundleManager.getSprite(ticketItemId, ItemAssetBundleManager.ThumbnailType.NotFrameSmall);

			foreach (var ticketImage in ticketImages)
			{
				ticketImage.sprite = sprite;
			}
		}
	}
}
