/*
 * Drives the equipping confirmation popup. setData fills the confirmation and caution texts for
 * the chosen button type. startOpenAnimation turns on the popup camera and touch blocker, plays a
 * sound and cross-fades the Animator into its open state. startCloseAnimation runs a coroutine
 * that cross-fades to the close state and waits until layer 0 reports a normalized time of 1 or
 * more. Only then does it turn the touch blocker off and, unless told to keep it, the camera. The
 * blocker stays enabled from open until the close animation ends, so input behind the popup is
 * held off for that whole span.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Equipment
{
    public class EquipmentPopup : MonoBehaviour
    {
        // タッチ防止用のオブジェクト
        [SerializeField] private Image  _objTouchProtection = null;

        // 確認メッセージ用のテキスト
        [SerializeField] private Text   _confirmationText   = null;

        // 注意メッセージ用のテキスト
        [SerializeField] private Text   _cautionText        = null;

        // OKボタン
        [SerializeField] private ButtonEx   _okButton       = null;
        /// <summary>
        /// Exposed so callers can attach the OK handler; nothing in this class subscribes to it.
        /// </summary>
        public ButtonEx _OkButton
        {
            get { return _okButton; }
        }

        // 閉じるボタン
        [SerializeField] private ButtonEx   _closeButton    = null;
        /// <summary>
        /// Exposed so callers can attach the close handler, which would then call
        /// startCloseAnimation.
        /// </summary>
        public ButtonEx _CloseButton
        {
            get { return _closeButton; }
        }

        // ポップアップ用カメラ
        [SerializeField] private Camera     _popupCamera    = null;

        // ポップアップ用アニメーション
        [SerializeField] private Animator   _animator       = null;

        /// <summary>
        /// テキストの設定
        /// </summary>
        /// <param name="buttonType">ボタンの種類 装備 変更 はずす</param>
        /// <param name="cardName">カード名</param>
        /// <param name="equippedCardName">装備しているカード名（なければnull）</param>
        public void setData(Equipment.EquippedButtonType buttonType , string cardName , string equippedCardName = null)
        {
            // Only the Remove case uses equippedCardName: the caution text is enabled when a name
            // is given and is hidden and blanked otherwise. A buttonType outside these three cases
            // leaves both texts as they were.
            switch (buttonType)
            {
            case Equipment.EquippedButtonType.Equipped:
                _confirmationText.text  = cardName + "に装備させますか？";
                _cautionText.enabled    = false;
                _cautionText.text       = string.Empty;
                break;

            case Equipment.EquippedButtonType.Change:
                _confirmationText.text  = cardName + "の装備をはずします。\nよろしいですか？";
                _cautionText.enabled    = false;
                _cautionText.text       = string.Empty;
                break;

            case Equipment.EquippedButtonType.Remove:
                _confirmationText.text  = "他の選手が装備しています。\n変更してもよろしいですか？";
                _cautionText.enabled    = equippedCardName != null;
                // The name sits inside a rich-text color tag, so the Text component needs rich
                // text turned on to show it colored.
                _cautionText.text       = equippedCardName == null ? string.Empty : "装備中の選手\n<color=#f63699>" + equippedCardName + "</color>";
                break;
            }
        }

        /// <summary>
        /// アニメーション開始
        /// </summary>
        public void startOpenAnimation()
        {
            openAnimation();
        }

        /// <summary>
        /// アニメーション開始
        /// </summary>
        private void openAnimation()
        {
            // The state is read first because the cross-fade below fires only from the close or
            // default state. Opening while already open replays no animation, but it still
            // re-enables the camera and blocker and plays the sound.
            AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

            cameraActiveOn();
            _objTouchProtection.enabled = true;
            SoundManager.Instance.playSE(DefsSound.SE.se_021);

            if (currentState.IsName("AnimationClose")
                || (currentState.IsName("Default")))
            {
                // A zero-length cross-fade switches states at once.
                _animator.CrossFade("AnimationOpen", 0f);
            }
        }

        /// <summary>
        /// 閉じるアニメーション開始
        /// </summary>
        public void startCloseAnimation(bool isCameraActive)
        {
            StartCoroutine(closeAnimation(isCameraActive));
        }

        /// <summary>
        /// 閉じるアニメーション
        /// </summary>
        private IEnumerator closeAnimation(bool isCameraActive)
        {
            // If the popup is not in the open state, for example when close is called twice, no
            // cross-fade happens. The wait below then times whatever state is current.
            AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);

            if (currentState.IsName("AnimationOpen"))
            {
                _animator.CrossFade("AnimationClose", 0f);
            }

            // The camera and blocker are changed only after this wait, so the popup stays visible
            // and blocking until the close clip has played out.
            yield return StartCoroutine(waitAnimation());

            // Passing true leaves the popup camera active; the touch blocker is disabled either
            // way.
            if (!isCameraActive)
            {
                cameraActiveOff();
            }
            _objTouchProtection.enabled = false;
        }

        /// <summary>
        /// カメラをアクティブにする
        /// </summary>
        private void cameraActiveOn()
        {
            // A missing camera is only logged, so the popup still opens or closes without it.
            if (_popupCamera != null)
            {
                _popupCamera.gameObject.SetActive(true);
            }
            else
            {
                Lg.d("カメラがセットされていません。");
            }
        }

        /// <summary>
        /// カメラを非アクティブにする
        /// </summary>
        private  void cameraActiveOff()
        {
            if (_popupCamera != null)
            {
                _popupCamera.gameObject.SetActive(false);
            }
            else
            {
                Lg.d("カメラがセットされていません。");
            }
        }

        /// <summary>
        /// アニメーションの終了を待つコルーチン
        /// </summary>
        /// <returns>IEnumerator</returns>
        private  IEnumerator waitAnimation()
        {
            // One frame is skipped first so the Animator has applied the CrossFade before its time
            // is read. Reading it in the same frame would still report the old state.
            yield return null;

            while (isPlayAnimation())
            {
                yield return null;
            }
        }

        /// <summary>
        /// アニメーションの再生中か調べる。
        /// </summary>
        /// <returns> TRUE:アニメーション再生中、FALSE:アニメーションが終了、または、プレイされていない。</returns>
        private bool isPlayAnimation()
        {
            AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime keeps counting past 1 on looping states, so a loop ends the wait
            // after its first pass. A state that never reaches 1 keeps the coroutine waiting.
            return info.normalizedTime < 1f;
        }
    }
}
