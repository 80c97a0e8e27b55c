/*
 * Implements one thumbnail button in the unit selection list. Initialize builds the thumbnail
 * once, sized to its root, and makes a click select this button's unit in the shared model.
 * SetContent assigns the unit and fills the thumbnail. UpdateSelection shows and plays a selection
 * effect only while the model's selected card matches this button's card, and it reruns on every
 * selection change.
 */
using UnityEngine;
using Modules.Effect;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{
	/// <summary>
	/// 原画選択ボタン
	/// </summary>
	public class UnitSelectionButton : MonoBehaviour
	{
		[SerializeField]
		private GameObject thumbnailPrefab;

		[SerializeField]
		private RectTransform thumbnailRoot;

		[SerializeField]
		private GameObject selectionPrefab;

		[SerializeField]
		private GameObject selectionRoot;

		private Test.Thumbnail.Thumbnail thumbnail;

		private EffectController selectionEffect;

		/// <summary>
		/// Read at click time, so a click selects whichever unit SetContent last assigned.
		/// </summary>
		private CardUnitStatus cardUnitStatus;

		PreparTrainingModel model;

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;

			model.OnSelectionCharacterObservable()
				.Subscribe(x => {
					UpdateSelection();
				})
				.AddTo(this);

			// The null check stops a repeat Initialize from creating a second thumbnail.
			if (thumbnail == null)
			{
				thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(thumbnailRoot.gameObject, thumbnailPrefab, false);
				var size = thumbnailRoot.GetSize();
				thumbnail.SetSize(size.x, size.y);
			}

			thumbnail.OnSetClickAction()
				.Subscribe(_ => model.SelectUseCharacter(cardUnitStatus))
				.AddTo(this);
		}

		public void SetContent (UnitSelectionItemInfo.UnitInfo data)
		{
			cardUnitStatus = data.UnitStatus;

			var cardInfo = new ThumbnailBaseInfo();
			cardInfo.setUserCardInfomation(cardUnitStatus.CardData);
			thumbnail.UpdateContents(cardInfo, false);

			thumbnail.OtherExpansionController.UpdateContentsCard(cardInfo._Card);
			thumbnail.OtherExpansionController.HideOtherthanLimitBreak();
			thumbnail.ExpansionController.ChangeLimitBreakActive(false);
			thumbnail.OtherExpansionController.UpdateContensBonus(cardUnitStatus.Bonus);

			UpdateSelection();
		}

		/// <summary>
		/// Matches by card id, not by reference, so a different status object for the same card
		/// still counts as selected. The effect is created on the first match and later only
		/// toggled: it is shown and played when selected, and hidden and stopped otherwise.
		/// </summary>
		public void UpdateSelection ()
		{
			//UnitSelection現状態
			var sameCard = false;
			// With no selection or no assigned unit, sameCard stays false, so an existing effect
			// is hidden and nothing is created.
			if (model.SelectionUnit != null && cardUnitStatus != null)
			{
				sameCard = model.SelectionUnit.CardData.CardId == cardUnitStatus.CardData.CardId;
			}

			if (sameCard && selectionEffect == null)
			{
				selectionEffect = UnityUtility.Instantiate<EffectController>(selectionRoot, selectionPrefab, false);
			}

			if (selectionEffect != null)
			{
				UnityUtility.SetActive(selectionEffect.gameObject, sameCard);

				if (sameCard)
				{
					selectionEffect.Play("Selection")
						.Subscribe()
						.AddTo(this);
				}
				else
				{
					selectionEffect.Stop();
				}
			}
		}
	}
}
