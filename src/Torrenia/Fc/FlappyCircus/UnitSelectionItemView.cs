/*
 * Shows a scroll item with up to five selection buttons. Setup creates and initializes the buttons
 * once. UpdateContents hides every button, then fills and shows one per unit, so a short last page
 * leaves the rest hidden.
 */
using UnityEngine;
using Modules.UI;
using Extensions;
using System.Collections.Generic;

namespace Torrenia.Fc.FlappyCircus
{
	public class UnitSelectionItemView : VirtualScrollItem<UnitSelectionItemInfo>
	{
		/// <summary>
		/// UnitSelectionScrollView groups targets by this count, so a page never holds more units
		/// than there are buttons.
		/// </summary>
		public const int ThumbnailCount = 5;

		[SerializeField]
		GameObject selectionButtonPrefab;

		[SerializeField]
		GameObject thumbnailRoot;

		List<UnitSelectionButton> thumbnailButtons = new List<UnitSelectionButton>();


		public void Setup(PreparTrainingModel model)
		{
			// Only the first call creates buttons; later calls on a reused item change nothing.
			if (thumbnailButtons.IsEmpty())
			{
				for (var i = 0; i < ThumbnailCount; ++i)
				{
					var button = UnityUtility.Instantiate<UnitSelectionButton>(thumbnailRoot, selectionButtonPrefab, false);
					button.Initialize(model);
					thumbnailButtons.Add(button);
				}
			}
		}

		public void UpdateSelectionStatus ()
		{
			foreach (var button in thumbnailButtons)
			{
				button.UpdateSelection();
			}
		}

		protected override void UpdateContents (UnitSelectionItemInfo data)
		{
			foreach (var t in thumbnailButtons)
			{
				UnityUtility.SetActive(t.gameObject, false);
			}

			// Buttons are indexed by unit position, so Setup must have run first and a page may
			// not exceed ThumbnailCount.
			for (int i = 0; i < data.UnitInfos.Length; i++)
			{
				var t = thumbnailButtons[i];

				t.SetContent(data.UnitInfos[i]);
				UnityUtility.SetActive(t.gameObject, true);
			}
		}
	}
}
