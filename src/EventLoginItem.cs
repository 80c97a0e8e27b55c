/*
 * Shows one event login-bonus cell. set fills the thumbnail, sets whether the stamp shows and
 * caches the Animator. startGetStampAnimation then plays the stamp animation and waits for it, so
 * set must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EventLoginItem : MonoBehaviour {

    /// <summary>サムネイル用アイテムの画像</summary>
    [SerializeField]
    private Image _thumbnailImg;

    /// <summary>スタンプ画像</summary>
    [SerializeField]
    private Image _getStampImg;

    /// <summary>Animatorのキャッシュ</summary>
    private Animator _getStampAnimator;

    /// <summary>
    /// 情報をセットする
    /// </summary>
    /// <param name="thumbnailImg">サムネイルアイテムの画像</param>
    /// <param name="isGetStamp">スタンプを獲得しているか</param>
    public void set(Sprite thumbnailImg, bool isGetStamp) {
        // The Animator is cached only here, so the animation methods hit a null reference if set
        // has not run.
        _getStampAnimator = GetComponent<Animator>();

        _thumbnailImg.sprite = thumbnailImg;
        _getStampImg.enabled = isGetStamp;
    }

    /// <summary>
    /// スタンプ獲得アニメーション
    /// </summary>
    public IEnumerator startGetStampAnimation() {
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_004);
        var currentState = _getStampAnimator.GetCurrentAnimatorStateInfo(0);
        // Only a cell still in the None state starts the stamp animation; otherwise the loop just
        // waits out the current state.
        if (currentState.IsName("None")) {
            _getStampImg.enabled = true;
            _getStampAnimator.CrossFade("UGUIGetStampAnimation", 0);
        }
        do {
            yield return null;
        } while (isPlayAnimation());
    }

    /// <summary>
    /// アニメーションを再生しているか
    /// </summary>
    /// <returns></returns>
    public bool isPlayAnimation() {
        return (_getStampAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
    }
}
