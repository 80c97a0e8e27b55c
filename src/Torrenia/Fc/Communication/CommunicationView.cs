/*
 * Drives the communication screen's visuals. Before the view opens it loads the character and
 * background sprites, and afterwards it plays effect sequences in reaction to model events.
 * Training and communication results each store a deferred coroutine in `executer`. `Execute`
 * hands that coroutine to the screen-transition flow, and the coroutine clears the field once its
 * effects have played. Character loads are tagged with a counter so that only the newest request
 * may write the sprite or clear the busy flag. The communication sequence waits on that flag
 * before it starts.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using Extensions;
using UniRx;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// コミュニケーション画面View
    /// </summary>
    public class CommunicationView : View<CommunicationQuestModel>
    {
        [SerializeField] private UnityEngine.UI.Image character;
        [SerializeField] private UnityEngine.UI.Image background;
        [SerializeField] private UnityEngine.UI.Image titleTextImage;
        [SerializeField] private DropItemEffect dropItemEffect;
        [SerializeField] private global::Modules.Effect.EffectController commuLvupEffect;
        [SerializeField] private global::Modules.Effect.EffectController feverTimeEffect;
        [SerializeField] private global::Modules.Effect.EffectController feverTimeStartEffect;
        [SerializeField] private global::Modules.Effect.EffectController titleTextEffect;
        [SerializeField] private global::Modules.Effect.EffectController successEffect;
        [SerializeField] private global::Modules.Effect.EffectController useManualEffect;

        [SerializeField] private Sprite commuLvupSprite;
        [SerializeField] private Sprite communicationSprite;
        [SerializeField] private Sprite feverStartSprite;
        [SerializeField] private GameObject titleTextParticles;
        
        /// <summary>
        /// Holds the last sprite name passed to LoadCharacter (cleared if that load fails), so
        /// asking for the same name again returns at once without reloading.
        /// </summary>
        private string characterSpriteName;
        /// <summary>
        /// Incremented by every `LoadCharacter` call that starts a load. Each load's callbacks
        /// compare their captured id against it, so an older, slower load cannot overwrite the
        /// sprite or the flags set by a newer one.
        /// </summary>
        private int characterLoadId;
        /// <summary>
        /// True while the newest character load is pending. It stops the default-character reset on
        /// a next-view request, and it makes the after-communication sequence wait.
        /// </summary>
        private bool isLoadCharacter = false;
        /// <summary>
        /// Pending effect sequence for `Execute`. Null means there is nothing to play.
        /// </summary>
        private IObservable<Unit> executer;
        
        public override void Initialize(CommunicationQuestModel model)
        {
            base.Initialize(model);

            model.OnFetchQuestDataAsObservable().Subscribe(x =>
            {
                OnFetchQuestData(x);
            }).AddTo(this);

            model.OnAfterTrainingAsObservable().Subscribe(x =>
            {
                OnAfterTraining(x);
            }).AddTo(this);

            model.OnAfterCommunicationAsObservable().Subscribe(x =>
            {
                OnAfterCommunication(x);
            }).AddTo(this);

            // On a next-view request the character goes back to the Normal label. This happens
            // only when no load is in progress and the current action is none of the five listed.
            model.OnRequestNextViewAsObservable().Subscribe(_ =>
            {
                if (!isLoadCharacter)
                {
                    var actionTypes = new [] { ActionType.Result, ActionType.UpdateInfo, ActionType.Talk, ActionType.NormalCommunication, ActionType.BonusCommunication };
                    // `All(x != current)` is true only when `CurrentAction` matches none of the
                    // listed actions.
                    if (actionTypes.All(x => x != model.CurrentAction))
                    {
                        model.SetCharacter(ResultType.Normal.ToLabelName());
                    }
                }
            }).AddTo(this);

            model.OnRequestLoadCharacterAsObservable().Subscribe(x =>
            {
                // The load runs only once subscribed. The name, id and busy flag, however, are set
                // as soon as `LoadCharacter` is called.
                LoadCharacter(x).Subscribe().AddTo(this);
            }).AddTo(this);
        }
        
        /// <summary>
        /// 準備をするためのオーバーライドメソッド
        /// Viewが表示される前に通信を渡す必要がある処理はここでやる
        /// </summary>
        /// <returns>処理の完了を通知するObservable</returns>
        public override IObservable<Unit> Prepar()
        {
            // `Defer` postpones each load call until `WhenAll` subscribes. The state changes
            // inside `LoadCharacter` therefore happen when `Prepar`'s result is subscribed, not
            // when the array is built.
            var tasks = new []
            {
                Observable.Defer(() =>
                {
                    return LoadCharacter(ResultType.Normal.ToLabelName());
                }),
                Observable.Defer(() =>
                {
                    return this.LoadBackground();
                })
            };

            return Observable.WhenAll(tasks).AsUnitObservable();
        }

        /// <summary>
        /// 画面遷移演出が始まった時の処理をここに追加する
        /// </summary>
        /// <returns>処理の完了を通知するObservable</returns>
        public override IObservable<Unit> Execute()
        {
            // With no stored sequence, the transition continues at once.
            return executer != null ? executer : Observable.ReturnUnit();
        }

        /// <summary>
        /// 取得した通信クエスト情報をOnFetchQuestDateのタイミングで処理する
        /// </summary>
        /// <param name="resultInfo">クエスト通信情報</param>
        private void OnFetchQuestData(TrainingResultInfo resultInfo)
        {
            // These fever effects are started without waiting. They do not go through `executer`,
            // so `Execute` does not wait for them.
            if (this.model.FeverState == FeverType.Start)
            {
                PlayFeverEffect().Subscribe().AddTo(this);
            }
            if (this.model.FeverState == FeverType.Finish)
            {
                PlayFeverFinishEffect().Subscribe().AddTo(this);
            }
        }

        /// <summary>
        /// 取得した通信クエスト情報をOnAfterTrainingのタイミングで処理する
        /// </summary>
        /// <param name="resultInfo">クエスト通信情報</param>
        private void OnAfterTraining(TrainingResultInfo resultInfo)
        {
            // Overwrites any sequence that has not been played yet. `Defer` creates the coroutine
            // only when `Execute`'s caller subscribes. `ToObservable(false)` publishes once, when
            // the coroutine ends, rather than on every yield.
            executer = Observable.Defer(() =>
            {
                return ExecuteAfterTrainingAction(resultInfo).ToObservable(false);
            });
        }

        private IEnumerator ExecuteAfterTrainingAction(TrainingResultInfo resultInfo)
        {
            // Each item's name effect plays one after another. The items go to the model only
            // after all of them have been shown.
            if (resultInfo.DropItems.Any())
            {
                foreach (var item in resultInfo.DropItems)
                {
                    yield return this.PlayDropItemNameEffect(item).ToYieldInstruction();
                }
                this.model.AquireDropItems(resultInfo.DropItems);
            }
            if (this.model.FeverState == FeverType.Start)
            {
                yield return PlayFeverStartEffect().ToYieldInstruction();
            }
            if (this.model.FeverState == FeverType.Finish)
            {
                yield return PlayFeverFinishEffect().ToYieldInstruction();
            }
            if (resultInfo.CommunicateStart)
            {
                yield return this.PlayCommunicateStartEffect().ToYieldInstruction();
            }

            // A later `Execute` then completes immediately, unless a new result has stored another
            // sequence.
            executer = null;
        }
        
        /// <summary>
        /// 取得した通信クエスト情報をOnAfterCommunicationのタイミングで処理する
        /// </summary>
        /// <param name="resultInfo">クエスト通信情報</param>
        private void OnAfterCommunication(CommunicateResultInfo resultInfo)
        {
            executer = Observable.Defer(() =>
            {
                return ExecuteAfterCommunicationAction(resultInfo).ToObservable(false);
            });
        }

        private IEnumerator ExecuteAfterCommunicationAction(CommunicateResultInfo resultInfo)
        {
            // Checks once per frame until the newest character load finishes, so the result
            // effects play over the intended character sprite.
            while (isLoadCharacter)
            {
                yield return null;
            }
            // Order: the manual-use effect, then the result effect, then fever start or finish,
            // then level-up. Each step waits for the previous one to complete.
            yield return this.PlayUseManualEffect(resultInfo.TalkType).ToYieldInstruction();
            yield return this.PlayCommunicateResultEffect(resultInfo.ResultType).ToYieldInstruction();
            if (this.model.FeverState == FeverType.Start)
            {
                yield return PlayFeverStartEffect().ToYieldInstruction();
            }
            if (this.model.FeverState == FeverType.Finish)
            {
                yield return PlayFeverFinishEffect().ToYieldInstruction();
            }
            if (resultInfo.CommunicationInfo.IsLevelup)
            {
                yield return this.PlayLevelupEffect().ToYieldInstruction();
            }
            
            executer = null;
        }
        
        /// <summary>
        /// Activates the fever effect object, then plays "Show" followed by "Loop". `SelectMany`
        /// starts "Loop" only after "Show" emits.
        /// </summary>
        private IObservable<Unit> PlayFeverEffect()
        {
            Extensions.UnityUtility.SetActive(feverTimeEffect, true);
            return Observable.Defer(() =>
            {
                return feverTimeEffect.Play("Show");
            }).SelectMany( _ =>
            {
                return feverTimeEffect.Play("Loop");
            }).AsUnitObservable();
        }

        private IObservable<Unit> PlayFeverStartEffect()
        {
            // The title image is switched before the cut-in plays. The three Show/CutIn effects
            // run in parallel, and "Loop" starts after all of them have emitted.
            titleTextImage.sprite = feverStartSprite;
            var tasks = new []
            {
                Observable.Defer(() =>
                {
                    return feverTimeEffect.Play("Show");
                }),
                Observable.Defer(() =>
                {
                    return feverTimeStartEffect.Play("Show");
                }),
                Observable.Defer(() =>
                {
                    return titleTextEffect.Play("CutIn");
                })
            };
            // Title particles are switched on only for fever start. The level-up and
            // communication-start effects switch them off.
            Extensions.UnityUtility.SetActive(titleTextParticles, true);
            return Observable.WhenAll(tasks).SelectMany( _ =>
            {
                return feverTimeEffect.Play("Loop");
            }).AsUnitObservable();
        }

        private IObservable<Unit> PlayFeverFinishEffect()
        {
            // Plays "Hide" and then deactivates the fever object. `PlayFeverEffect` activates it
            // again.
            return feverTimeEffect.Play("Hide").Do(_ =>
            {
                Extensions.UnityUtility.SetActive(feverTimeEffect.gameObject, false);
            }).AsUnitObservable();
        }

        private IObservable<Unit> PlayLevelupEffect()
        {
            // Uses the level-up title sprite. The level-up effect and the title cut-in play
            // together, and the result completes when both are done.
            titleTextImage.sprite = commuLvupSprite;
            var tasks = new []
            {
                Observable.Defer(() =>
                {
                    return commuLvupEffect.Play("Show");
                }),
                Observable.Defer(() =>
                {
                    return titleTextEffect.Play("CutIn");
                }),
            };
            Extensions.UnityUtility.SetActive(titleTextParticles, false);
            return Observable.WhenAll(tasks).AsUnitObservable();
        }

        private IObservable<Unit> PlayCommunicateStartEffect()
        {
            titleTextImage.sprite = communicationSprite;
            Extensions.UnityUtility.SetActive(titleTextParticles, false);
            return titleTextEffect.Play("CutIn").AsUnitObservable();
        }
        
        /// <summary>
        /// Manual plays "Use" and ManualSet plays "UseMore". Any other talk type completes without
        /// an effect.
        /// </summary>
        private IObservable<Unit> PlayUseManualEffect(TalkType talkType)
        {
            if (talkType == TalkType.Manual)
            {
                return useManualEffect.Play("Use");
            }
            else if (talkType == TalkType.ManualSet)
            {
                return useManualEffect.Play("UseMore");
            }
            return Observable.ReturnUnit();
        }
        
        private IObservable<Unit> PlayCommunicateResultEffect(ResultType resultType)
        {
            titleTextImage.sprite = commuLvupSprite;
            // A Normal result plays no effect, but the title sprite above has already been set to
            // the level-up sprite.
            if (resultType == ResultType.Normal)
            {
                return Observable.ReturnUnit();
            }
            var effectName = string.Empty;
            // Maps Success and GreatSuccess to clip names of the same spelling.
            switch (resultType)
            {
                case ResultType.Success:
                    effectName = "Success";
                    break;
                case ResultType.GreatSuccess:
                    effectName = "GreatSuccess";
                    break;
            }
            return successEffect.Play(effectName).AsUnitObservable();
        }

        private IObservable<Unit> PlayDropItemNameEffect(DropItemInfo item)
        {
            return this.dropItemEffect.Play(item).AsUnitObservable();
        }

        private IObservable<Unit> LoadBackground()
        {
            var assetUrl = model.BackgroundAssetUrl;
            // Loads the sprite named "Background" from the model's background bundle URL and
            // assigns it to the background image.
            return AssetBundleLoader.Load<Sprite>(assetUrl, "Background", true).Do(x =>
            {
                background.sprite = x;
            }).AsUnitObservable();
        }
        
        /// <summary>
        /// Example: the name is A at id 1, then B at id 2. If A finishes after B, its id 1 is not
        /// equal to 2, so A neither sets the sprite nor clears `isLoadCharacter`.
        /// </summary>
        private IObservable<Unit> LoadCharacter(string spriteName)
        {
            // A repeated name returns at once, even while that same load is still pending. Callers
            // then do not wait for it.
            if (characterSpriteName == spriteName)
            {
                return Observable.ReturnUnit();
            }
            characterSpriteName = spriteName;
            var loadId = ++characterLoadId;
            var assetUrl = model.CharacterAssetUrl;
            isLoadCharacter = true;
            return AssetBundleLoader.Load<Sprite>(assetUrl, spriteName, true).Do(x =>
            {
                if (loadId == characterLoadId)
                {
                    character.sprite = x;
                }
            }).Do(_ =>
            {
                if (loadId == characterLoadId)
                {
                    isLoadCharacter = false;
                }
            }).DoOnError(_ =>
            {
                if (loadId == characterLoadId)
                {
                    isLoadCharacter = false;
                    // Clearing the name lets a later request with the same name retry after a
                    // failed load.
                    characterSpriteName = null;
                }
            }).AsUnitObservable();
        }
    }
}
