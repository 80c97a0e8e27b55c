/*
 * Wires the result screen's retry and finish buttons. Finish pushes the event top scene. Retry
 * opens a confirmation window that shows the ticket count before and after the retry. Agreeing in
 * that window pushes the flight training scene, and cancelling closes it. Initialize must run
 * before Prepar, because Prepar reads the model to decide whether retry is enabled and which
 * ticket thumbnail to load.
 */
using System;
using System.Collections;
using System.Linq;

using UniRx;

using UnityEngine;
using UnityEngine.UI;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultButtonView : MonoBehaviour
    {
        [SerializeField]
        private ButtonExtension retryButton = null;

        [SerializeField]
        private ButtonExtension finishButton = null;

        [SerializeField]
        private Image ticketImage = null;

        [SerializeField]
        private RetryConfirmView retryConfirmView = null;

        private ResultTrainingModel model;

        public void Initialize(ResultTrainingModel model)
        {
            this.model = model;

            retryButton.Button.OnClickAsObservable().Subscribe(_ => RetryConfirm()).AddTo(this);
            finishButton.Button.OnClickAsObservable().Subscribe(_ => TransitionNextScene()).AddTo(this);

            // SelectMany waits on the observable returned by Close, so the window's close runs
            // inside this subscription; the trailing Subscribe starts the chain.
            retryConfirmView.OnCancelAsObservable().SelectMany(_ => retryConfirmView.Close()).Subscribe().AddTo(this);
            retryConfirmView.OnAgreementAsObservable().Subscribe(_ => SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.FlightTraining)).AddTo(this);
        }

        public IObservable<UniRx.Unit> Prepar()
        {
            // Retry is enabled only when the server allowed play and the owned tickets cover the
            // cost; for example, 1 needed with 0 owned disables it, and 1 needed with 1 owned
            // enables it.
            retryButton.Button.interactable = model.CanPlay && model.UseTicketNum <= model.TicketNum;

            return Observable.ToObservable(PreparInternal());
        }

        private IEnumerator PreparInternal()
        {
            var itemId = model.TicketItemId;
            var itemAssetBundleManager = CommonObject.Instance._ItemAssetBundleManager;

            // The sprite can only be read after the item bundle for the ticket id has loaded, so
            // this yield must come before getSprite.
            yield return itemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemId, true);
            var sprite = ItemAssetBundleManager.getSprite(itemId, ItemAssetBundleManager.ThumbnailType.NotFrameSmall);
            ticketImage.sprite = sprite;
        }

        private void RetryConfirm()
        {
            retryConfirmView.AgreementText = "再挑戦";
            retryConfirmView.CancelText = "閉じる";
            retryConfirmView.HeaderText = "確認";
            retryConfirmView.ContentText = "チケットを消費して同じステージに再挑戦します。\nよろしいですか？";
            retryConfirmView.SetTicketNum(model.UseTicketNum, model.TicketNum);

            retryConfirmView.Open().Subscribe().AddTo(this);
        }

        private void TransitionNextScene()
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.FlappyEventTop);
        }
    }  
}
