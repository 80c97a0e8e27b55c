/*
 * Fills the event info panel. Initialize stores the model and returns an observable that runs
 * SetData only when subscribed. SetData loads each image in turn and assigns its sprite, sets the
 * period text, and wires the banner button to open the collaboration URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationEventInfoView : MonoBehaviour
	{
		[SerializeField]
		private Image backGround;
		[SerializeField]
		private Image character;
		[SerializeField]
		private Image logo;
		[SerializeField]
		private Text timeText;
		[SerializeField]
		private ButtonExtension eventBannerButton;
		[SerializeField]
		private Image eventBanner;
        

		private CollaborationEventModel eventModel;


		public IObservable<Unit> Initialize(CollaborationEventModel model)
		{
			eventModel = model;

			// The coroutine starts only on subscription, which CollaborationEventView does through
			// Observable.WhenAll.
			return Observable.FromCoroutine(SetData).AsUnitObservable();
		}

		private IEnumerator SetData()
		{
			// Each texture must finish loading before getSprite is called for the same path. The
			// four loads run one after another.
			yield return StartCoroutine(ResourceManager.loadTexture(eventModel.BackGroundImage));
			backGround.sprite = ResourceManager.getSprite(eventModel.BackGroundImage);
			yield return StartCoroutine(ResourceManager.loadTexture(eventModel.CharaImage));
			character.sprite = ResourceManager.getSprite(eventModel.CharaImage);
			yield return StartCoroutine(ResourceManager.loadTexture(eventModel.LogoImage));
			logo.sprite = ResourceManager.getSprite(eventModel.LogoImage);

			timeText.text = eventModel.PeriodText;

			yield return StartCoroutine(ResourceManager.loadTexture(eventModel.CollaborationImage));
			eventBanner.sprite = ResourceManager.getSprite(eventModel.CollaborationImage);

            // The click subscription is tied to this component through AddTo and lasts until the
            // component is destroyed.
            eventBannerButton.Button.OnClickAsObservable()
                .Subscribe(_ => OpenURL(eventModel.CollaborationUrl))
				.AddTo(this);

			yield break;
		}

		private void OpenURL(string url)
		{
			// The URL is handed to the platform to open, for example in a browser, and is also
			// written to the log.
			Application.OpenURL(url);
			Debug.Log(url);
		}
	}
}
