/*
 * Drives the flight training screen's view layer. Initialize passes the same model to every child
 * view and wires the model's status, bonus and time streams to the handlers below. It returns an
 * observable that completes once the optional how-to popup and the skill cut-in asset load have
 * both finished. Status changes go back through the model: ReadyForGame plays the skill cut-in and
 * then the start effect, whose end sets InGame, while Resume plays only the start effect. Timeup
 * and GameOver play an end effect and push the training result scene a second after it finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.Effect;
using UniRx;
using System.Collections.Generic;

namespace Torrenia.Fc.FlappyCircus
{
    public class FlightTrainingView : MonoBehaviour
    {
        /// <summary>
        /// Stores the how-to flag inverted in PlayerPrefs: a stored 0, which is also the default
        /// when the key is absent, means show, so the popup appears until false is written as 1.
        /// </summary>
        public static class Prefs
        {
            public static bool showHowToPlay
            {
                get
                {
                    return PlayerPrefs.GetInt("FlyingRecord-showHowToPlay", 0) == 0;
                }
                set
                {
                    PlayerPrefs.SetInt("FlyingRecord-showHowToPlay", value ? 0 : 1);
                }
            }
        }

        [SerializeField]
        private Button pauseButton;

        [SerializeField]
        private EffectController timeupWarning;

        [SerializeField]
        private TouchScreenView touchScreenView;

        [SerializeField]
        private BonusTouchScreenView bonusTouchScreenView;

        [SerializeField]
        private GameStatusView gameStatusView;

        [SerializeField]
        private PausePopupView pausePopupView;

        [SerializeField]
        private TimeLimitView timeLimitView;

        [SerializeField]
        private HowToPopupView howToPopupView;

        [SerializeField]
        private ItemIconView itemIconView;

        [SerializeField]
        private SpeedStatusView speedStatusView;

        [SerializeField]
        private SkillCutInView skillCutinView;

        [SerializeField]
        private Image backgroundImage;

        [SerializeField]
        private Camera popupCamera;

        [SerializeField]
        private GameObject touchBlock;

        [SerializeField]
        private GameObject startEffectPrefab;

        [SerializeField]
        private GameObject timeupEffectPrefab;

        [SerializeField]
        private GameObject gameoverEffectPrefab;

        [SerializeField]
        private GameObject feverEffectPrefab;

        private FlightTrainingModel model;

        /// <summary>
        /// Remaining seconds below which UpdateTimeupWarningEffect flashes the warning.
        /// </summary>
        private const int TimeupWarningStart = 10;

        public FlightTrainingView()
            : base()
        {
        }

        /// <summary>
        /// The model subscriptions come first so that the SetGameStatus calls further down already
        /// reach OnChangeGameStatus. The returned observable is cold: each entry in list is wrapped
        /// in Observable.Defer, so the popup and the asset load start only when the caller
        /// subscribes, and WhenAll completes after both.
        /// </summary>
        public IObservable<Unit> Initialize(FlightTrainingModel model)
        {
            List<IObservable<Unit>> list = new List<IObservable<Unit>>();
            this.model = model;
            this.model.OnChangeGameStatusAsObservable().Subscribe(delegate(GameStatus x)
            {
                this.OnChangeGameStatus(x);
            }).AddTo(this);
            this.model.OnChangeBonusStateAsObservable().Subscribe(delegate(bool x)
            {
                this.OnChangeBonusState(x);
            }).AddTo(this);
            this.model.OnUpdateTimeAsObservable().Subscribe(delegate(float x)
            {
                this.UpdateTimeupWarningEffect(x);
            }).AddTo(this);
            // Keeps the popup camera's active state in step with touchBlock's activeInHierarchy,
            // polled each Update frame and pushed only on a change.
            this.touchBlock.ObserveEveryValueChanged((GameObject x) => x.gameObject.activeInHierarchy, FrameCountType.Update).Subscribe(delegate(bool x)
             {
                 Extensions.UnityUtility.SetActive(this.popupCamera.gameObject, x);
             }).AddTo(this);
            // Checked every fixed step: while the model reports a forced pause during InGame, the
            // pause popup is opened.
            Observable.EveryFixedUpdate().Subscribe(delegate(long _)
            {
                if (this.model.IsForcePause && this.model.CurrentStatus == GameStatus.InGame)
                {
                    this.pausePopupView.Open().Subscribe().AddTo(this);
                }
            }).AddTo(this);
            EffectManager.Register(this.timeupWarning);
            this.touchScreenView.Initialize(model);
            this.bonusTouchScreenView.Initialize(model);
            this.gameStatusView.Initialize(model);
            this.pausePopupView.Initialize(model);
            this.timeLimitView.Initialize(model);
            this.howToPopupView.Initialize();
            this.itemIconView.Initialize(model);
            this.speedStatusView.Initialize(model);
            // The cut-in view gets the selected card from the shared cache; its full body asset
            // bundle is loaded later through the returned observable.
            this.skillCutinView.Initialize(model, CacheInstance.selectionCardId);
            this.pauseButton.OnClickAsObservable().Subscribe(delegate(Unit _)
            {
                this.pausePopupView.Open().Subscribe().AddTo(this);
            }).AddTo(this);
            Extensions.UnityUtility.SetActive(this.timeupWarning.gameObject, false);
            // Tutorial branch: the status stays Tutorial until the how-to popup closes, and the
            // close handler then clears the flag so later runs skip the popup and moves to
            // ReadyForGame, which starts the cut-in.
            if (Prefs.showHowToPlay)
            {
                model.SetGameStatus(GameStatus.Tutorial);
                this.howToPopupView.OnCloseAsObservable().Subscribe(delegate(Unit _)
                {
                    Prefs.showHowToPlay = false;
                    model.SetGameStatus(GameStatus.ReadyForGame);
                }).AddTo(this);
                // Read into locals now, so Defer opens the popup with the values cached at
                // initialization rather than at subscription.
                string manualAssetBundleUrl = CacheInstance.manualAssetBundleUrl;
                string[] manualAssetNames = CacheInstance.manualAssetNames;
                list.Add(Observable.Defer(() => this.howToPopupView.Open(manualAssetBundleUrl, manualAssetNames)));
            }
            else
            {
                model.SetGameStatus(GameStatus.ReadyForGame);
            }

            list.Add(Observable.Defer(() => this.skillCutinView.LoadFullBodyAssetBundle()));
            return Observable.WhenAll(list).AsUnitObservable();
        }

        /// <summary>
        /// A null sprite hides the background object instead of showing an empty image.
        /// </summary>
        public void SetBackground(Sprite sprite)
        {
            backgroundImage.sprite = sprite;
            Extensions.UnityUtility.SetActive(this.backgroundImage.gameObject, sprite != null);
        }

        /// <summary>
        /// Statuses without a case here, such as Tutorial and InGame, only affect the pause button,
        /// which is enabled in InGame alone.
        /// </summary>
        private void OnChangeGameStatus(GameStatus status)
        {
            switch (status)
            {
                case GameStatus.ReadyForGame:
                    OnReadyForGame();
                    break;
                case GameStatus.Resume:
                    OnResume();
                    break;
                case GameStatus.Timeup:
                    OnTimeup();
                    break;
                case GameStatus.GameOver:
                    OnGameOver();
                    break;
            }

            this.pauseButton.interactable = (status == GameStatus.InGame);
        }

        /// <summary>
        /// Swaps the normal touch screen for the bonus one. Turning bonus on shows the bonus view
        /// before its Active animation and plays the fever effect. Turning it off hides the view
        /// only when DeActive emits, so its exit animation stays visible.
        /// </summary>
        private void OnChangeBonusState(bool status)
        {
            Extensions.UnityUtility.SetActive(this.touchScreenView.gameObject, !status);
            if (status)
            {
                Extensions.UnityUtility.SetActive(this.bonusTouchScreenView.gameObject, true);
                this.bonusTouchScreenView.Active().Subscribe().AddTo(this);
                PlayFeverEffect();
            }
            else
            {
                this.bonusTouchScreenView.DeActive().Subscribe(delegate(Unit _)
                {
                    Extensions.UnityUtility.SetActive(this.bonusTouchScreenView.gameObject, false);
                }).AddTo(this);
            }
        }

        /// <summary>
        /// The start effect waits for the cut-in to emit, while the time limit view opens alongside
        /// the cut-in.
        /// </summary>
        private void OnReadyForGame()
        {
            this.skillCutinView.PlayCutInAnimation(this.model.CurrentStatus).Do(delegate(Unit _)
            {
                this.PlayFlightStartEffect();
            }).Subscribe().AddTo(this);
            this.timeLimitView.Open().Subscribe().AddTo(this);
        }

        /// <summary>
        /// Resuming skips the cut-in; the countdown effect sets InGame again when it ends.
        /// </summary>
        private void OnResume()
        {
            this.PlayFlightStartEffect();
        }

        /// <summary>
        /// Example: time 9.5 starts Flash unless it is already playing, so Flash restarts whenever
        /// it ends while time stays below 10. Time 10 or more stops and hides the warning, but only
        /// if it is visible or playing.
        /// </summary>
        private void UpdateTimeupWarningEffect(float time)
        {
            if (time < TimeupWarningStart)
            {
                if (!this.timeupWarning.IsPlaying)
                {
                    Extensions.UnityUtility.SetActive(this.timeupWarning.gameObject, true);
                    this.timeupWarning.Play("Flash").Subscribe().AddTo(this);
                }
            }
            else if (Extensions.UnityUtility.IsActive(this.timeupWarning.gameObject) || this.timeupWarning.IsPlaying)
            {
                this.timeupWarning.Stop();
                Extensions.UnityUtility.SetActive(this.timeupWarning.gameObject, false);
            }
        }

        /// <summary>
        /// Spawns the countdown under the world effect root. The ready, set and go animation events
        /// each play a sound, and when FlightGoAhead emits the model enters InGame, which also
        /// enables the pause button.
        /// </summary>
        private void PlayFlightStartEffect()
        {
            GameObject world = SingletonMonoBehaviour<EffectRoot>.Instance.World;
            EffectController component = Extensions.UnityUtility.Instantiate<EffectController>(world, this.startEffectPrefab, false);
            Extensions.UnityUtility.SetActive<EffectController>(component, true);
            component.OnAnimEventAsObservable().Subscribe(delegate(string x)
            {
                switch (x)
                {
                    case "ready":
                        SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_009.ToString()));
                        break;
                    case "set":
                        SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_010.ToString()));
                        break;
                    case "go":
                        SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_011.ToString()));
                        break;
                }
            }).AddTo(this);
            component.Play("FlightGoAhead").Do(delegate(Unit _)
            {
                this.model.SetGameStatus(GameStatus.InGame);
            }).Subscribe().AddTo(this);
            EffectManager.Register(component);
        }

        /// <summary>
        /// The sound plays at once; Delay shifts the Timeup animation's emission by one second
        /// before the result scene is pushed.
        /// </summary>
        private void OnTimeup()
        {
            GameObject ui = SingletonMonoBehaviour<EffectRoot>.Instance.UI;
            EffectController component = Extensions.UnityUtility.Instantiate<EffectController>(ui, this.timeupEffectPrefab, false);
            Extensions.UnityUtility.SetActive<EffectController>(component, true);
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_029.ToString()));
            component.Play("Timeup").Delay(TimeSpan.FromSeconds(1.0)).Subscribe(delegate(Unit _)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ResultTraining);
            }).AddTo(this);
            EffectManager.Register(component);
        }

        /// <summary>
        /// Same flow as OnTimeup but without a sound; both end states lead to the same result
        /// scene.
        /// </summary>
        private void OnGameOver()
        {
            GameObject ui = SingletonMonoBehaviour<EffectRoot>.Instance.UI;
            EffectController component = Extensions.UnityUtility.Instantiate<EffectController>(ui, this.gameoverEffectPrefab, false);
            Extensions.UnityUtility.SetActive<EffectController>(component, true);
            component.Play("GameOver").Delay(TimeSpan.FromSeconds(1.0)).Subscribe(delegate(Unit _)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ResultTraining);
            }).AddTo(this);
            EffectManager.Register(component);
        }

        /// <summary>
        /// Triggered from OnChangeBonusState; completion only writes a debug log.
        /// </summary>
        private void PlayFeverEffect()
        {
            GameObject ui = SingletonMonoBehaviour<EffectRoot>.Instance.UI;
            EffectController component = Extensions.UnityUtility.Instantiate<EffectController>(ui, this.feverEffectPrefab, false);
            Extensions.UnityUtility.SetActive<EffectController>(component, true);
            component.Play("Fever").Subscribe(delegate(Unit _)
            {
                Lg.d("フィーバー！");
            }).AddTo(this);
            EffectManager.Register(component);
        }
    }
}
