/*
 * Shows the name and six status values of the selected unit. After Initialize it refreshes on
 * every selection the model reports, and Prepar fills it once from the current selection when
 * there is one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.FlappyCircus;
using UniRx;
using System.Collections;

namespace Torrenia.Fc.FlappyCircus
{
	public class SelectionUnitDetailView : MonoBehaviour
	{
		[SerializeField]
		private Text cardName;
		[SerializeField]
		private Text healthValue;
		[SerializeField]
		private Text acceleValue;
		[SerializeField]
		private Text speedValue;
		[SerializeField]
		private Text defenseValue;
		[SerializeField]
		private Text reactionValue;
		[SerializeField]
		private Text evadeValue;

		private PreparTrainingModel model;

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;

			model.OnSelectionCharacterObservable()
				.Subscribe(x => SetUnitParameter(x))
				.AddTo(this);
		}

		public IObservable<Unit> Prepar()
		{
			if (model.SelectionUnit != null)
			{
				SetUnitParameter(model.SelectionUnit);
			}

			return Observable.ReturnUnit();
		}

		/// <summary>
		/// Yields nothing, so a caller running it as a coroutine finishes at once.
		/// </summary>
		public IEnumerator EnterAnimation()
		{
			yield break;
		}

		/// <summary>
		/// The name comes from card master data by card id. Each value is the unit status's display
		/// text, and some labels map to differently named types: defense shows BonusTime, reaction
		/// shows Response, and evade shows AscentDescent.
		/// </summary>
		void SetUnitParameter(CardUnitStatus unitStatus)
		{
			var userCardData = unitStatus.CardData;
			var cardMasterData = Master.CardMaster.GetMasterByCardId(userCardData.CardId);

			cardName.text = cardMasterData.Name;
			healthValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.Health);
			defenseValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.BonusTime);
			acceleValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.Accelerate);
			speedValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.Speed);
			reactionValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.Response);
			evadeValue.text = unitStatus.GetDisplayText(CardUnitStatus.StatusType.AscentDescent);
		}
	}
}
