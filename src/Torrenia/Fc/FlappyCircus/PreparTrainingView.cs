/*
 * Runs the training preparation screen. Initialize hands the shared PreparTrainingModel to four
 * child views and to the start button. Prepar then picks the starting card, loads the user's card
 * thumbnails and runs the children's preparation in parallel. Each non-null selection the model
 * reports is saved to PlayerPrefs and loads a full-body illustration. Initialize must run before
 * Prepar, since Prepar reads the model field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.FlappyCircus;
using UniRx;
using System.Linq;

namespace Torrenia.Fc.FlappyCircus
{
	public class PreparTrainingView : MonoBehaviour
	{
		[SerializeField]
		private Image backgroundImage;
		[SerializeField]
		private FullBodyView fullBodyView;
		[SerializeField]
		private UnitSelectionView unitSelectionView;
		[SerializeField]
		private SelectionUnitDetailView selectionUnitDetailView;
		[SerializeField]
		private Button startButton;
		[SerializeField]
		private UserTicketView userTicketView;

		private int illustrationCardId;

		private PreparTrainingModel model;

		public void Initialize(PreparTrainingModel model)
		{
			this.model = model;

			// Null selections are ignored; the inner illustration subscription is also tied to
			// this object's lifetime.
			model.OnSelectionCharacterObservable()
				.Subscribe(x => {
					if (x != null) {
						var cardId = x.CardData.CardId;
						Prefs.selectionCardId = cardId;
						UpdateIllustration(cardId, y => {
							fullBodyView.RegisterSprite(y);
						}).Subscribe().AddTo(this);
					}
				})
				.AddTo(this);

			fullBodyView.Initialize(model);
			unitSelectionView.Initialize(model);
			selectionUnitDetailView.Initialize(model);
			userTicketView.Initialize(model);

			startButton.OnClickAsObservable()
				.Subscribe(_ => TransitionNextScene())
				.AddTo(this);
		}

		public IObservable<Unit> Prepar()
		{
			var cardAssetBundleManager = CommonObject.Instance._CardAssetBundleManager;
			var key = AssetBundleUseBase.AssetBundleDataKey.CardThumbnail;

			var cardIds = model.UserCardDatas.Select(x => x.CardId).ToArray();
			//previous viewing card id
			CardUnitStatus defaultSelectUnitStatus = null;
			// Prefs yields -1 when nothing was saved, which skips the lookup and falls back to the
			// first target.
			var prevSelectionCardId = Prefs.selectionCardId;
			if (prevSelectionCardId != -1)
			{
				defaultSelectUnitStatus = model.SelectionTargets
					.FirstOrDefault(x => x.CardData.CardId == prevSelectionCardId);
			}
			//if selection not found, select first top unit 
			if (defaultSelectUnitStatus == null)
			{
				// First throws on an empty sequence, so the model must offer at least one
				// selection target.
				defaultSelectUnitStatus = model.SelectionTargets.First();
			}
			model.SelectUseCharacter(defaultSelectUnitStatus);

			// Enabled only when the cost fits the tickets held: a cost of 2 with 3 tickets enables
			// it, and a cost of 3 with 2 disables it.
			startButton.interactable = model.UseTicketNum <= model.TicketNum;

			// Defer keeps each child pipeline from being built until WhenAll subscribes, which
			// happens only after the thumbnail coroutine finishes.
			var observables = new IObservable<Unit>[] {
				Observable.Defer(()=>LoadSelectAssetBundleAssets()),
				Observable.Defer(() =>unitSelectionView.Prepar()),
				Observable.Defer(() => selectionUnitDetailView.Prepar()),
				Observable.Defer(() => userTicketView.Prepar()),
			};

			//load thumbnails of the user's cards first.
			return Observable.FromCoroutine(() => cardAssetBundleManager.load(key, cardIds.ToList(), true))
				.SelectMany(_ => Observable.WhenAll(observables))
				.AsUnitObservable();
		}

		public IObservable<Unit> UpdateIllustration(int cardId, System.Action<Sprite> onLoadComplete)
		{
			if (illustrationCardId == cardId)
			{
				return Observable.ReturnUnit();
			}

			// The id is stored before the load finishes, so a repeat request for the same card
			// during loading is also skipped.
			illustrationCardId = cardId;

			return LoadFullBodyIllustration(illustrationCardId)
				.Do(x => {
					onLoadComplete(x);
				})
				.AsUnitObservable();
			
		}

		IObservable<Sprite> LoadFullBodyIllustration(int cardId)
		{
			var cardAssetBundleManager = CommonObject.Instance._CardAssetBundleManager;
			var key = AssetBundleUseBase.AssetBundleDataKey.FullBody;
			var masterData = Fc.Master.CardMaster.GetMasterByCardId(cardId);
			AssetBundleCache.setCache(key, masterData.CardFullBodyAssetUrl);


			model.IsIllustrationLoad = true;

			return Observable.FromCoroutine(() => cardAssetBundleManager.load(key, cardId, false))
				.Select(_ => {
					// The sprite is fetched before the bundle is unloaded, and the loading flag is
					// cleared only after both.
					var fullBodySprite = CardAssetBundleManager.getFullBodySprite(cardId);
					cardAssetBundleManager.unload(key, cardId, true);
					model.IsIllustrationLoad = false;

					return fullBodySprite;
				})
				.AsObservable();
		}

		IObservable<Unit> LoadSelectAssetBundleAssets()
		{
			var assetUrl = model.SelectAssetBundleUrl;

			return AssetBundleLoader.Load<Sprite>(assetUrl, "background", false)
				.Do(x => {
					backgroundImage.sprite = x;
				})
				.Do(x => {
					// This runs after the previous Do for the same sprite, so the bundle is
					// released only once the background is assigned.
					AssetBundleLoader.Release(assetUrl, false);
				})
				.AsUnitObservable();
		}

		private void TransitionNextScene()
		{
			SceneManager.Instance.pushScene(SceneManager.Scenes.FlightTraining);
		}

		/// <summary>
		/// Remembers the last selected card id across sessions, with -1 meaning none saved.
		/// </summary>
		static class Prefs
		{
			public static int selectionCardId
			{
				get { return PlayerPrefs.GetInt("FlyingRecord-selectionCardId", -1); }
				set { PlayerPrefs.SetInt("FlyingRecord-selectionCardId", value); }
			}
		}
	}
}
