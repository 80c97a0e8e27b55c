/*
 * Composes the result screen from a character illustration, the score rows, the reward popup and
 * the buttons, passing one shared model to each. Prepar loads the selected card's full body art
 * while the child views prepare in parallel. PlayResultAnimation then slides in the illustration
 * and plays the score rows. OpenRewordPopup shows rewards only when there are any.
 */
using System;
using System.Collections;
using System.Linq;

using UniRx;

using UnityEngine;
using UnityEngine.UI;

using Extensions;
using Modules.Effect;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultTrainingView : MonoBehaviour
    {
        [SerializeField]
        private Image fullBodyImage = null;

        [SerializeField]
        private EffectController fullBodyEffect = null;

        [SerializeField]
        private ResultView resultView = null;

        [SerializeField]
        private RewardPopupView rewardPopupView = null;

        [SerializeField]
        private ResultButtonView resultButtonView = null;

        private ResultTrainingModel model;

        public void Initialize(ResultTrainingModel model)
        {
            this.model = model;

            // The illustration stays hidden until PlayResultAnimationInternal activates it, so it
            // does not appear before its slide-in.
            UnityUtility.SetActive(fullBodyEffect.gameObject, false);
            resultView.Initialize(model);
            rewardPopupView.Initialize(model);
            resultButtonView.Initialize(model);
        }

        public IObservable<Unit> Prepar()
        {
            var correlations = new[]
            {
                Observable.Defer(() => LoadFullBodyIllustration(CacheInstance.selectionCardId)),
                Observable.Defer(() => resultView.Prepar()),
                Observable.Defer(() => resultButtonView.Prepar()),
            };

            // WhenAll completes only after all three loads finish, and Defer delays each one until
            // subscription.
            return Observable.WhenAll(correlations).AsUnitObservable();
        }

        public void OpenRewordPopup()
        {
            // Open runs before SetRewords because SetRewords shows the first reward itself and
            // closes the popup again once its queue is empty, including when every tier has no
            // items.
            if (model.RewardInfos.Any())
            {
                rewardPopupView.Open();
                rewardPopupView.SetRewords(model.RewardInfos);
            }
        }

        public IObservable<UniRx.Unit> PlayResultAnimation()
        {
            return PlayResultAnimationInternal().ToObservable();
        }

        private IEnumerator PlayResultAnimationInternal()
        {
            UnityUtility.SetActive(fullBodyEffect.gameObject, true);
            yield return fullBodyEffect.Play("Slidein_fullbody").ToYieldInstruction();
            yield return resultView.PlayResultAnimation().ToYieldInstruction();
        }

        private IObservable<Unit> LoadFullBodyIllustration(int cardId)
        {
            var dataKey = AssetBundleUseBase.AssetBundleDataKey.FullBody;
            var masterData = Master.CardMaster.GetMasterByCardId(cardId);
            AssetBundleCache.setCache(dataKey, masterData.CardFullBodyAssetUrl);

            UnityUtility.SetActive(fullBodyEffect.gameObject, false);

            var assetBundleManager = CommonObject.Instance._CardAssetBundleManager;

            return Observable.FromCoroutine(() => assetBundleManager.load(dataKey, cardId, false)).Do(_ =>
            {
                fullBodyImage.sprite = CardAssetBundleManager.getFullBodySprite(cardId);
                // The sprite is taken from the bundle first and only then is the bundle unloaded,
                // so this order must be kept.
                assetBundleManager.unload(dataKey, cardId, true);
            }).AsUnitObservable();
        }
    }
}
