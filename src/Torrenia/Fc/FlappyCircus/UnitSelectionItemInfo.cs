/*
 * Holds the data for one scroll page. Each unit status becomes a UnitInfo with the status, its
 * thumbnail sprite and a frame sprite picked by name from the given frames.
 */
using UnityEngine;
using System.Linq;

namespace Torrenia.Fc.FlappyCircus
{
	/// <summary>
	/// スクロールのアイテム管理クラス
	/// </summary>
	public class UnitSelectionItemInfo
	{
		public UnitInfo[] UnitInfos { get; private set; }

		public UnitSelectionItemInfo (CardUnitStatus[] unitStatus, Sprite[] frameSprites)
		{
			UnitInfos = unitStatus
				.Select(x => new UnitInfo(x, frameSprites))
				.ToArray();
		}

		public class UnitInfo
		{
			public CardUnitStatus UnitStatus { get; private set; }

			public Sprite Sprite { get; private set; }

			public Sprite FrameSprite { get; private set; }

			public UnitInfo (CardUnitStatus unitStatus, Sprite[] frameSprites)
			{
				UnitStatus = unitStatus;

				var cardId = unitStatus.CardData.CardId;
				var masterData = Master.CardMaster.GetMasterByCardId(cardId);
				var rarity = masterData.Rarity;
				var element = masterData.Element;

				Sprite = CardAssetBundleManager.getCardThumbnailSprite(cardId);

				// The frame name joins the element type and the rarity string with an underscore.
				// FirstOrDefault leaves FrameSprite null when no sprite has that name.
				var frameName = CardElement.getElementType((int)element) + "_" + CreateThumbnailNodeController.getRarity(rarity);

				FrameSprite = frameSprites.FirstOrDefault(x => x.name == frameName);
			}
		}
	}
}
