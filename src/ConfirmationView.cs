/*
 * Drives an age-confirmation popup. openConfirmationPop shows the popup camera, the view and the
 * touch blocker, then starts the open animation, and each answer button closes the popup again.
 * Two buttons report a boolean to Purchase.ageCheckCompletion, and the third writes 0 under the
 * AGE_VERIFICATION PlayerPrefs key. completionClose later writes 2 or 1 under that same key, so
 * every stored answer ends up in that one integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationView : MonoBehaviour
{

    [SerializeField]
    private Purchase _purchase = default(Purchase);

    [SerializeField]
    private Camera _objPopupCamera = default(Camera);

    [SerializeField]
    private Image _touchProtection = default(Image);

    [SerializeField]
    private GameObject _objConfirmationView = default(GameObject);

    [SerializeField]
    private Animator _animator = default(Animator);

    /// <summary>
    /// 年齢確認ポップアップ
    /// </summary>
    public void openConfirmationPop()
    {
        _objPopupCamera.gameObject.SetActive(true);
        _objConfirmationView.gameObject.SetActive(true);
        _touchProtection.enabled = true;

        openPop();
    }

    /// <summary>
    /// 年齢確認ポップアップ削除
    /// </summary>
    void closeConfirmationPop()
    {

        _touchProtection.enabled = false;

        _objConfirmationView.gameObject.SetActive(false);

    }

    /// <summary>
    /// ポップ表示
    /// </summary>
    private void openPop()
    {
        AnimatorStateInfo animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);

        // The open animation is restarted only from the closed or Default state, so a second call
        // while the popup is already open does not replay it.
        if (animatorStateInfo.IsName("AnimationClose") || animatorStateInfo.IsName("Default"))
        {
            _animator.CrossFade("AnimationOpen", 0f);
        }
    }

    /// <summary>
    /// ポップを閉じる
    /// </summary>
    private void closePop()
    {
        // A zero-length CrossFade switches state at once. The closing state is entered only from
        // AnimationOpen, and the view is hidden in either case.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("AnimationOpen"))
        {
            _animator.CrossFade("AnimationClose", 0f);
        }
        closeConfirmationPop();
    }

    /// <summary>
    /// 16未満ボタン
    /// </summary>
    public void under16Button()
    {
        //次のポップアップ表示
        _purchase.ageCheckCompletion(true);

        // 年齢確認ポップを閉じる
        closePop();
    }

    /// <summary>
    /// 16以上ボタン
    /// </summary>
    public void minorButton()
    {
        //次のポップアップ表示
        _purchase.ageCheckCompletion(false);

        // 年齢確認ポップを閉じる
        closePop();
    }

    /// <summary>
    /// 成人向けボタン
    /// </summary>
    public void adultButton()
    {
        //データ保存
        PlayerPrefs.SetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString(), 0);
        PlayerPrefs.Save();

        // 年齢確認ポップを閉じる
        closePop();
    }

    /// <summary>
    /// 年齢設定完了処理
    /// </summary>
    /// <param name="flg"></param>
    public void completionClose(bool flg)
    {
        // true stores 2 and false stores 1. Save then writes the modified PlayerPrefs to disk
        // straight away.
        if (flg)
        {
            //データ保存
            PlayerPrefs.SetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString(), 2);
            PlayerPrefs.Save();
        }
        else
        {
            //データ保存
            PlayerPrefs.SetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString(), 1);
            PlayerPrefs.Save();
        }

    }
}
