/*
 * Buttons for starting a communication. Talk always sends a Talk request, while the manual button
 * sends a Manual request only when `model.ConfirmationManualNum(1)` is true. `Prepar` puts the
 * model's manual item sprite on every ticket image. `Open` activates the view and starts "Bound"
 * on each balloon without waiting for it to finish. `Close` hides the view and completes at once.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using Modules.Effect;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 自動通信ビュー
    /// </summary>
    public class NormalCommunicateView : View<CommunicationQuestModel>
    {
        [SerializeField] private Button talkButton;
        [SerializeField] private Button useManualButton;
        [SerializeField] private Image[] ticketImages;
        [SerializeField] private EffectController[] balloonEffects;

        public override void Initialize(CommunicationQuestModel model)
        {
            base.Initialize(model);

            talkButton.OnClickAsObservable().Subscribe(_ =>
            {
                // Each click subscribes a new communication request and ties it to this view's
                // lifetime.
                model.Communication(TalkType.Talk).Subscribe().AddTo(this);
            }).AddTo(this);

            useManualButton.OnClickAsObservable().Subscribe(_ =>
            {
                UseManualCommunication();
            }).AddTo(this);

            Extensions.UnityUtility.SetActive(this.gameObject, false);
        }

        public override IObservable<Unit> Prepar()
        {
            foreach (var image in ticketImages)
            {
                image.sprite = model.ManualItemSprite;
            }
            return Observable.ReturnUnit();
        }

        public override IObservable<Unit> Open()
        {
            Extensions.UnityUtility.SetActive(this.gameObject, true);
            foreach (var effect in balloonEffects)
            {
                // The bounce animations are started and left running, so `Open` completes
                // immediately.
                effect.Play("Bound").Subscribe().AddTo(this);
            }
            return Observable.ReturnUnit();
        }
        
        public override IObservable<Unit> Close()
        {
            Extensions.UnityUtility.SetActive(this.gameObject, false);
            return Observable.ReturnUnit();
        }

        private void UseManualCommunication()
        {
            // No request is sent when the check for one manual fails.
            if (model.ConfirmationManualNum(1))
            {
                model.Communication(TalkType.Manual).Subscribe().AddTo(this);
            }
        }
    }
}
