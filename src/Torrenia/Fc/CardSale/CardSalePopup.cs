/*
 * Shows the confirmation popup for the picked items. A caller sets the CardSaleModel, picks the
 * plain or warning text with setBodyText, then calls startOpenAnimation with the picked items.
 * That fills a CardSalePopupModel, sets up or refreshes the scroll view in a coroutine, and plays
 * the open animation with the popup camera on and touch blocked. startCloseAnimation plays the
 * close animation and waits for it to end. It then unblocks touch and turns the camera off unless
 * told to keep it.
 */
using Extensions;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.CardSale
{
    public class CardSalePopup : MonoBehaviour
    {
        [SerializeField]
        Image _objTouchProtection;
        [SerializeField]
        ButtonEx _okButton, _closeButton;
        [SerializeField]
        Animator _animator;
        [SerializeField]
        Camera _popupCamera;
        [SerializeField]
        CardSalePopupScrollView _scrollView;
        [SerializeField]
        Text _bodyText;
        private CardSaleModel _model;

        private CardSalePopupModel _popupModel;

        public ButtonEx _OkButton
        {
            get
            {
                return _okButton;
            }
        }

        public ButtonEx _CloseButton
        {
            get
            {
                return _closeButton;
            }
        }

        private System.Collections.Generic.List<Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo>
            _copyThumbnailBaseInfoList;

        public void setModel(CardSaleModel model)
        {
            _model = model;
        }

        public void setBodyText(bool isAlert)
        {
            // Requires setModel first; the text depends on the model's current tab type.
            _bodyText.text = isAlert ? _model._alertBodyText : _model._bodyText;
        }

        /// <summary>
        /// アニメーション起動
        /// </summary>
        public void startOpenAnimation(Test.Thumbnail.ThumbnailBaseInfo[] infoList)
        {
            // One popup model is made on first open and reused; each open replaces its item array,
            // and a null list keeps the previous items.
            if (_popupModel == null)
                _popupModel = new CardSalePopupModel();
            _popupModel.SetThumbnailBaseInfos(infoList);
            StartCoroutine(SetPopupScrollView());
            openAnimation();
        }

        private IEnumerator SetPopupScrollView()
        {
            // The first open builds the scroll view's items; later opens only hand over the model
            // and refresh the rows.
            if (!_scrollView.Initialized)
                yield return _scrollView.Initialize(_popupModel).ToYieldInstruction();
            else
            {
                _scrollView.SetModel(_popupModel);
                yield return _scrollView.UpdateContents().ToYieldInstruction();
            }
        }

        private void openAnimation()
        {
            var currentState = _animator.GetCurrentAnimatorStateInfo(0);
            cameraActiveOn();
            _objTouchProtection.enabled = true;
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_021);
            // The open animation is only started from the closed or default state, so opening
            // again while already open does not replay it.
            if (currentState.IsName("AnimationClose") || currentState.IsName("Default"))
            {
                _animator.CrossFade("AnimationOpen", 0.0f);
            }

        }

        /// <summary>
        /// 閉じるアニメーション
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
            var currentState = _animator.GetCurrentAnimatorStateInfo(0);
            // Crossfades to close only from the open state; otherwise the wait below just runs out
            // the current state.
            if (currentState.IsName("AnimationOpen"))
            {
                _animator.CrossFade("AnimationClose", 0.0f);
            }
            // Touch stays blocked until the clip's normalized time reaches 1.
            yield return StartCoroutine(waitAnimation());
            if (!isCameraActive)
            {
                cameraActiveOff();
            }
            _objTouchProtection.enabled = false;
            yield break;
        }

        /// <summary>
        /// ポップアップのカメラを有効にする
        /// </summary>
        private void cameraActiveOn()
        {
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
        /// ポップアップのカメラを無効
        /// </summary>
        private void cameraActiveOff()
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
        /// ポップアップアニメーション待ち
        /// </summary>
        private IEnumerator waitAnimation()
        {
            // Always waits at least one frame before checking the animator.
            do
            {
                yield return null;
            } while (isPlayAnimation());
        }

        /// <summary>
        /// アニメーション再生中か判定
        /// </summary>
        private bool isPlayAnimation()
        {
            // A normalized time below 1 counts as still playing; any value of 1 or more counts as
            // finished.
            return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) ? true : false;
        }
    }
}
