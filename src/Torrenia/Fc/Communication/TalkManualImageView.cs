/*
 * Loads one sprite from the talk manual asset bundle at the model's URL, shows it in three image
 * slots and then releases the bundle. Prepar returns that load as an observable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Communication {

    public class TalkManualImageView : View<CommunicationQuestModel> {

        #region Layout

        [SerializeField] Image manualImage1;
        [SerializeField] Image manualImage2;
        [SerializeField] Image manualImage3;

        #endregion

        #region View Method

        public override void Initialize(CommunicationQuestModel model) {
            base.Initialize(model);
        }

        public override IObservable<Unit> Prepar() {
            return LoadTalkManual();
        }


        IObservable<Unit> LoadTalkManual() {
            string assetUrl = model.TalkmanualAssetUrl;
            string assetName = "talkmanual";

            // The loader emits the sprite named "talkmanual", and the same sprite is assigned to
            // all three images.
            return AssetBundleLoader.Load<Sprite>(assetUrl, assetName, false).Do(x => {
                manualImage1.sprite = x;
                manualImage2.sprite = x;
                manualImage3.sprite = x;
            }).Do(x => {
                // The bundle is released after the sprite has been assigned, in the same emission.
                AssetBundleLoader.Release(assetUrl, false);
            }).AsUnitObservable();
        }

        #endregion

    }
}
