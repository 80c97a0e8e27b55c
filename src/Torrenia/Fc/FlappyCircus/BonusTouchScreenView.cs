/*
 * Turns presses on a full-screen tap area, an accelerate button and a keyboard key into one shared
 * held/released input state that accelerates the player every frame during bonus play. Initialize
 * must run first: it stores the model and the key code, clears the input state whenever the game
 * status or bonus state changes, and registers the two effects. Active and DeActive show and hide
 * the view with slide animations. Both are guarded by IsActive, so a repeated call returns an
 * already-completed unit observable. Update polls the keyboard and calls the player's Accele while
 * control is enabled.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UniRx.Triggers;
using Modules.Effect;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{

    /// <summary>
    /// ボーナス時の下ボタンとスクリーン
    /// </summary>
    public class BonusTouchScreenView : MonoBehaviour
    {
        #region serialize

        /// <summary>
        /// アニメーション
        /// </summary>
        [SerializeField]
        EffectController buttonAnimation;

        /// <summary>
        /// 大きくなる演出を制御
        /// </summary>
        [SerializeField]
        EffectController growAnimation;

        /// <summary>
        /// 画面タップ
        /// </summary>
        [SerializeField]
        Button screenButton;

        /// <summary>
        /// 加速ボタン
        /// </summary>
        [SerializeField]
        Button acceleButton;

        #endregion serialize

        #region field

        /// <summary>
        /// ボタン制御
        /// </summary>
        InputState inputState = new InputState();

        FlightTrainingModel model;
        KeyCode acceleKeyCode;
        #endregion field

        #region property
        /// <summary>
        /// ボーナス中かどうか
        /// </summary>
        public bool IsActive { get; private set; }
        #endregion property

        #region method

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;
            this.acceleKeyCode = model.GameEditParams.acceleKeyCode;
            model.OnChangeGameStatusAsObservable().Subscribe(_ => {
                inputState.Clear();
            }).AddTo(this);

            model.OnChangeBonusStateAsObservable().Subscribe(_ => {
                inputState.Clear();
            }).AddTo(this);

            // Screen presses are forwarded to the accelerate button so it shows its pressed look.
            // Both routes write the same key entry, so a release on either one clears the held
            // state.
            screenButton.OnPointerDownAsObservable().Subscribe(x => {
                inputState.Current[acceleKeyCode] = true;
                acceleButton.OnPointerDown(x);
            }).AddTo(this);

            screenButton.OnPointerUpAsObservable().Subscribe(x => {
                inputState.Current[acceleKeyCode] = false;
                acceleButton.OnPointerUp(x);
            }).AddTo(this);

            acceleButton.OnPointerDownAsObservable().Subscribe(_ => {
                inputState.Current[acceleKeyCode] = true;
            }).AddTo(this);

            acceleButton.OnPointerUpAsObservable().Subscribe(_ => {
                inputState.Current[acceleKeyCode] = false;
            }).AddTo(this);

            EffectManager.Register(buttonAnimation);
            EffectManager.Register(growAnimation);
        }

        /// <summary>
        /// 表示
        /// </summary>
        public IObservable<Unit> Active()
        {
            if(IsActive)
            {
                // A call while already shown completes at once and does not replay any animation.
                return Observable.ReturnUnit();
            }
            IsActive = true;

            UnityUtility.SetActive(gameObject, true);

            // デフォルトの状態が見えないように
            UnityUtility.SetActive(growAnimation.gameObject, true);
            // 初期化
            acceleButton.interactable = false;

            growAnimation.Play("Grow").Subscribe().AddTo(this);
            // 移動演出を始める
            return buttonAnimation.Play("SlideIn").Do(_ => {
                // The button becomes usable and the tap area appears only after the slide-in
                // finishes, so presses during the animation do nothing.
                acceleButton.interactable = true;
                UnityUtility.SetActive(screenButton.gameObject, true);
            }).AsUnitObservable();
        }

        /// <summary>
        /// 非表示
        /// </summary>
        public IObservable<Unit> DeActive()
        {
            if (!IsActive)
            {
                return Observable.ReturnUnit();
            }

            // タップボタンをオフに
            UnityUtility.SetActive(screenButton.gameObject, false);

            // デフォルトの状態が見えないように
            UnityUtility.SetActive(growAnimation.gameObject, false);
            // 操作をオフに
            acceleButton.interactable = false;
            // 下降演出を始める
            return buttonAnimation.Play("SlideOut").Do(_ => {
                UnityUtility.SetActive(gameObject, false);
                // IsActive is cleared only when the slide-out finishes, so an Active call made
                // during the slide-out returns at once without showing the view.
                IsActive = false;
            }).AsUnitObservable();
        }

        void Update()
        {
            // Update can run before Initialize has stored the model; this check skips frames until
            // then.
            if(model == null) { return; }
            if (!model.CurrentFlags.ControlEnable) { return; }

            inputState.SetKeyboardState(acceleKeyCode);
            inputState.UpdateInput(acceleKeyCode, () => model.Player.Accele(), null, null);
        }

        #endregion method
    }
}
