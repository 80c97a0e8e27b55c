/*
 * Wraps the selection scroll view with buttons that step the snap component back and forward a
 * page. Prepar forwards to the scroll view's preparation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.FlappyCircus
{
	public class UnitSelectionView : MonoBehaviour
	{
		[SerializeField]
		private UnitSelectionScrollView unitSelectionScrollView;
		[SerializeField]
		private ScrollRectSnap scrollRectSnap;
		[SerializeField]
		private ButtonExtension prevPageButton;
		[SerializeField]
		private ButtonExtension nextPageButton;

		private PreparTrainingModel model;

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;

			prevPageButton.Button.OnClickAsObservable()
				.Subscribe(_ => scrollRectSnap.SnapToPrev())
				.AddTo(this);

			nextPageButton.Button.OnClickAsObservable()
				.Subscribe(_ => scrollRectSnap.SnapToNext())
				.AddTo(this);

			// The snap is switched off before the scroll view is initialized. The scroll view
			// later receives its page count in Prepar.
			scrollRectSnap.Enable = false;
			unitSelectionScrollView.Initialize(model);
		}

		public IObservable<Unit> Prepar()
		{
			return unitSelectionScrollView.Prepar();
		}
	}
}
