/*
 * Shows and hides an error popup driven by an Animator. Opening turns on the popup camera and the
 * touch protection, plays a sound effect and crossfades to the open state. The close button, wired
 * up in Initialize, crossfades back, waits for the clip to finish, turns the camera and protection
 * off, and then changes scene. Initialize must run before the close button does anything, and each
 * further call adds the listener again.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

using System.Collections.Generic;

namespace Torrenia.Fc.Circle
{   
    public class TorvatraErrorPopup : MonoBehaviour
    {
        [SerializeField] private Animator _animator = null;
        [SerializeField] private Camera _popupCamera = null;                //dmm通信失敗ポップアップのカメラ

        [SerializeField] private ButtonEx _closeButton = null;              //閉じるボタン

        [SerializeField] private Image _objTouchProtection = null;          //タッチプロテクション
        
        public ButtonEx _CloseButton
        {
            get { return _closeButton; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            _closeButton.onClick.AddListener(StartCloseAnimation);     //閉じるボタンが押された時の処理
        }

        /// <summary>
        /// 呼び出し開始
        /// </summary>
        public void StartOpenAnimation()
        {
            OpenErrorPopup();
        }

        /// <summary>
        /// エラーポップアップを開く
        /// </summary>
        private void OpenErrorPopup()
        {
            // The state is read before the crossfade so that the open clip starts only from the
            // closed or default state; if the popup is already open, the camera and protection are
            // still enabled but the animation is not restarted.
            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);

            CameraActiveOn();                                               //カメラオン

            _objTouchProtection.enabled = true;

            SoundManager.Instance.playSE(DefsSound.SE.se_021);

            //スレートの呼び出しの再生
            if (stateInfo.IsName("AnimationClose") || stateInfo.IsName("Default"))
            {
                _animator.CrossFade("AnimationOpen", 0.0f);
            }
        }

        /// <summary>
        /// ポップアップを閉じる
        /// </summary>
        private void StartCloseAnimation()
        {
            StartCoroutine(CloseErrorPopup());
        }
        
        /// <summary>
        /// ポップアップを閉じるアニメーション
        /// </summary>
        private IEnumerator CloseErrorPopup()
        {   
            AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

            // Only an open popup is crossfaded to close; in any other state the wait below follows
            // whatever clip is current.
            if(currentState.IsName("AnimationOpen"))
            {
                _animator.CrossFade("AnimationClose" , 0.0f);
            }

            // The camera and touch protection stay on until the close clip's normalized time
            // reaches 1, so input stays blocked while the clip plays.
            yield return StartCoroutine(WaitAnimation());
            CameraActiveOff();

            _objTouchProtection.enabled = false;

            //成功ポップアップから、失敗ポップアップを開くので前のシーンを見て判断。クラブ作成以外トップに戻る
            if(SceneManager.Instance.getRecentScene() == SceneManager.Scenes.CircleSearchTop)
            {
                // A recent scene of CircleSearchTop leads to Home; any other recent scene leads to
                // CircleHome.
                SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
            }
            else
            {
                SceneManager.Instance.pushScene(SceneManager.Scenes.CircleHome);
            }
        }

        /// <summary>
        /// カメラオン
        /// </summary>
        private void CameraActiveOn()
        {
            if(_popupCamera != null)
            {
                _popupCamera.gameObject.SetActive(true);
            }
            else
            {
                Lg.d("カメラがセットされていません");
            }
        }

        /// <summary>
        /// カメラオフ
        /// </summary>
        private void CameraActiveOff()
        {
            if(_popupCamera != null)
            {
                _popupCamera.gameObject.SetActive(false);
            }
            else
            {
                Lg.d("カメラがセットされていません");
            }
        }

        /// <summary>
        /// アニメーションの終了を待つ
        /// </summary>
        private IEnumerator WaitAnimation()
        {
            // do-while waits at least one frame before the first check, giving the Animator an
            // update after the CrossFade call.
            do
            {
                yield return null;
            }
            while (IsPlayAnimation());
        }

        /// <summary>
        /// アニメーションが再生中か
        /// </summary>
        /// <returns><c>true</c>, if play animation was ised, <c>false</c> otherwise.</returns>
        private bool IsPlayAnimation()
        {
            // For a non-looping clip, normalizedTime rises from 0 toward 1; at 0.5 (halfway) the
            // wait goes on, and at 1 or more it ends.
            return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
        }
    }
}
