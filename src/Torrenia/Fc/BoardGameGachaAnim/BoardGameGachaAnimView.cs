/*
 * Runs the whole draw animation screen in two stages. StartAnimation plays the start effect and
 * the slot stage, then shows a tap button. Tapping it fades to the progress stage, loads the
 * character, pre-caches the reward thumbnails behind a loading indicator, fades back in and plays
 * the flying sequence that shows the rewards. The sequence ends with the completion effect and a
 * button back to the board. The skip and board buttons both stop sounds and push the board gacha
 * scene at any point.
 */
using System;
using System.Collections;
using System.Linq;
using Extensions;
using Modules.Effect;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    public class BoardGameGachaAnimView : MonoBehaviour
    {
        [SerializeField] BoardGameGachaAnimStartView startView;
        [SerializeField] BoardGameGachaAnimProgressView progressView;

        [SerializeField] EffectController gameStart;
        [SerializeField] EffectController fadeOut;
        [SerializeField] EffectController flyingAnimation;
        [SerializeField] EffectController completeAnimation;

        [SerializeField] ButtonExtension skipButton;
        [SerializeField] GameObject touchButtons;
        [SerializeField] ButtonExtension touchNextButton;
        [SerializeField] ButtonExtension touchBoardTopButton;
        
        BoardGameGachaAnimModel animModel;
        
        public void Initialize()
        {
            // Placeholder model until Prepare stores the real one that the stage views share.
            animModel = new BoardGameGachaAnimModel();

            // Skip and back-to-board both leave the screen, while next starts the progress stage.
            skipButton.Button.OnClickAsObservable().Subscribe(_ => { MoveNextScene(); }).AddTo(this);
            touchNextButton.Button.OnClickAsObservable().Subscribe(_ => { FadeOutNextProgress(); }).AddTo(this);
            touchBoardTopButton.Button.OnClickAsObservable().Subscribe(_ => { MoveNextScene(); }).AddTo(this);

            startView.Initialize();
            progressView.Initialize();
        }

        public IEnumerator Prepare(BoardGameGachaAnimModel model)
        {
            animModel = model;
            if (animModel != null)
            {
                yield return startView.Prepare(animModel);
                yield return progressView.Prepare(animModel);
            }
            
            yield return null;
        }

        public IObservable<Unit> StartAnimation()
        {
            return Observable.FromCoroutine(StartAnimationInternal).AsUnitObservable();
        }

        IEnumerator StartAnimationInternal()
        {
            // 演出スタート
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_040);
            yield return gameStart.Play("GameStart").ToYieldInstruction();

            yield return startView.StartAnimation();

            // The next button appears only after the slot stage completes, so the progress stage
            // cannot start during it.
            UnityUtility.SetActive(touchButtons, true);
            touchNextButton.SetActive(true);
        }

        void FadeOutNextProgress()
        {
            StartCoroutine(FadeOutNextProgressInternal());
        }

        IEnumerator FadeOutNextProgressInternal()
        {
            // Hiding the buttons first keeps a second tap from starting this sequence again while
            // it runs.
            touchNextButton.SetActive(false);
            UnityUtility.SetActive(touchButtons, false);

            yield return fadeOut.Play("FadeOut").ToYieldInstruction();

            // The stage views are swapped while the screen is faded out.
            startView.SetActive(false);
            progressView.SetActive(true);

            yield return StartCoroutine(progressView.SetSdChara());

            // 次ページサムネ事前キャッシュ
            RewardGroupInfo[] rewardList = animModel.ResultInfo.PopupList;
            if (rewardList != null)
            {
                // The first reward thumbnail of each group is fetched in turn before the fade-in,
                // so it is cached before the flying sequence displays it. Only Rewards[0] of each
                // group is used.
                SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

                foreach (var rewardItem in rewardList)
                {
                    yield return AdvancedCacheThumbnail(rewardItem.Rewards[0].Type, rewardItem.Rewards[0].ItemId).ToYieldInstruction();
                }

                SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
            }

            // 演出スタート
            yield return fadeOut.Play("FadeIn").ToYieldInstruction();

            yield return StartCoroutine(ProgressAnimation());

            UnityUtility.SetActive(touchButtons, true);
            touchBoardTopButton.SetActive(true);
        }

        IEnumerator ProgressAnimation()
        {
            // 演出Start
            yield return flyingAnimation.Play("FlyingStart").ToYieldInstruction();

            var count = 0;
            RewardGroupInfo[] rewardList = animModel.ResultInfo.PopupList;
            if (rewardList != null)
            {
                // Runs alongside the flying loop rather than being awaited.
                StartCoroutine(FadeAnimation());

                // The loop runs twice per reward group. Even counts show count/2, count 1 shows 0,
                // and other odd counts show count/2 - 1. Three groups therefore show indices 0, 0,
                // 1, 0, 2, 1.
                var itemCnt = rewardList.Count() * 2;
                while (count < itemCnt)
                {
                    int i = 0;

                    if (count % 2 == 0)
                    {
                        i = count / 2;
                    }
                    else if (count == 1)
                    {
                        i = 0;
                    }
                    else
                    {
                        i = (count / 2) - 1;
                    }

                    progressView.SetThumbnail(rewardList[i].Rewards[0]);
                    yield return flyingAnimation.Play("Flying").ToYieldInstruction();
                    count++;
                }
            }

            // 演出Goal
            yield return flyingAnimation.Play("FlyingFinish").ToYieldInstruction();
            yield return fadeOut.Play("FadeOut").ToYieldInstruction();

            // The fade-in runs at the same time as the goal effect.
            StartCoroutine(FadeInAnimation());
            yield return flyingAnimation.Play("FlyingGoal").ToYieldInstruction();

            // Complete演出
            completeAnimation.SetActive(true);
            yield return completeAnimation.Play("Complete").ToYieldInstruction();
        }

        IEnumerator FadeAnimation()
        {
            yield return fadeOut.Play("FadeOut").ToYieldInstruction();
            yield return fadeOut.Play("FadeIn").ToYieldInstruction();
        }

        IEnumerator FadeInAnimation()
        {
            yield return fadeOut.Play("FadeIn").ToYieldInstruction();
        }

        /// <summary>
        /// Skips the slot stage and stops looped and one-shot sounds before pushing the board gacha
        /// scene; it can run at any stage.
        /// </summary>
        void MoveNextScene()
        {
            startView.Skip();
            SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
            SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.BoardGameGacha);
        }

        IObservable<Unit> AdvancedCacheThumbnail(ItemType type, int itemId)
        {
            // Wraps the thumbnail cache fetch in an observable; the sprite is discarded and the
            // call is used only for its caching.
            return Observable.FromCoroutine<Sprite>(observer => SpriteCacheManager._ThumbnailSpriteCache.GetThumbnail(observer, type, itemId)).AsUnitObservable();
        }
    }
}
