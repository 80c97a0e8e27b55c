/*
 * Full-screen scene transition overlay with a fade, a spinner and a navigation tip balloon.
 * startLoading fills the tip from a tips CSV asset, turns everything on and closes any API loading
 * overlay. It then starts the fade-in and waits for the fade state's length. endLoading fades out
 * and hides all parts. IsLoading marks the span between the two, and ApiLoading reads it so it
 * doesn't show its own view on top.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneLoading : MonoBehaviour
{
    [SerializeField]
    GameObject _objView;

    /// <summary>フェード用アニメーター</summary>
    [SerializeField]
    Animator _fadeAnimator;

    /// <summary>ローディングアイコン用アニメーター</summary>
    [SerializeField]
    Animator _loadingAnimator;

    /// <summary>ローディング下部テキスト用アニメーター</summary>
    [SerializeField]
    Animator _loadingTextAnimator;

    /// <summary>フェード用画像</summary>
    [SerializeField]
    Image _objFadeImage;

    /// <summary>ローディングアイコン用画像</summary>
    [SerializeField]
    Image _objLoadingImage;

    /// <summary>ナビ用画像</summary>
    [SerializeField]
    Image _objNaviImage;

    /// <summary>吹き出し用画像</summary>
    [SerializeField]
    Image _objBalloonImage;

    /// <summary>吹き出し横上の線用</summary>
    [SerializeField]
    Image _objBalloonLineImage;

    /// <summary>tipsの種類</summary>
    [SerializeField]
    Text _objBalloonTypeText;

    /// <summary>ナビタイトルテキスト用</summary>
    [SerializeField]
    Text _objBalloonTitle;

    /// <summary>ナビ吹き出しテキスト用</summary>
    [SerializeField]
    Text _objBalloonText;

    /// <summary>
    /// Set by startLoading, and cleared by endLoading only after its fade-out wait.
    /// </summary>
    public bool IsLoading;

    /// <summary>
    /// Turns the navigation figure, the balloon, its line and all three balloon texts on or off
    /// together.
    /// </summary>
    bool _SetActiveNavi
    {
        set
        {
            _objNaviImage.enabled = value;
            _objBalloonImage.enabled = value;
            _objBalloonLineImage.enabled = value;
            _objBalloonTypeText.enabled = value;
            _objBalloonText.enabled = value;
            _objBalloonTitle.enabled = value;
        }
    }

    private void Start()
    {

    }

    public IEnumerator startLoading(SceneManager.Scenes nextScene)
    {
        // ナビ設定
        // naviの画像を差し替える
        Sprite _tipsNaviSprite = Torrenia.Fc.CommonObject.Instance._NaviAssetBundleManager.getNavigationSprite(NaviAssetBundleManager.NAVI_SD);
        // Keeps the current navigation sprite if none is returned.
        if (_tipsNaviSprite != null)
        {
            _objNaviImage.sprite = _tipsNaviSprite;
        }

        IsLoading = true;
        _objFadeImage.enabled = true;

        _objLoadingImage.enabled = true;

        _SetActiveNavi = true;

        //スタートしている分のloadingを止める
        Loading.Instance._getApiLoading.stopLoading();
        //Tips情報
        TextAsset tipsTextAsset;
        TipsModel _tipsModel;
        // After the tutorial, a random general tip is shown; during it, the tutorial tip matching
        // the next scene is used. If the CSV asset is missing, the balloon is hidden but the rest
        // of the overlay still shows.
        if (SceneManager.Instance._isTutorialClear)
        {
            tipsTextAsset = AssetBundleManager.getTextAsset(Defs.AssetBundleCsvName.tips);
            if (tipsTextAsset != null)
            {
                _tipsModel = new TipsModel(tipsTextAsset);
                _objBalloonText.text = _tipsModel._text;
                _objBalloonTitle.text = _tipsModel._title;
            }
            else
            {
                _SetActiveNavi = false;
            }
        }
        else
        {
            tipsTextAsset = AssetBundleManager.getTextAsset(Defs.AssetBundleCsvName.tutorial_tips);
            if (tipsTextAsset != null)
            {
                _tipsModel = new TipsModel(tipsTextAsset, nextScene);
                _objBalloonText.text = _tipsModel._text;
                _objBalloonTitle.text = _tipsModel._title;
            }
            else
            {
                _SetActiveNavi = false;
            }
        }

        _objView.SetActive(true);

        // The state is read before the cross-fade, so the wait below uses the length of that
        // earlier state. The animations restart only from FadeOut or Default, so a second call
        // during a fade-in leaves them running.
        var currentState = _fadeAnimator.GetCurrentAnimatorStateInfo(0);
        if (currentState.IsName("FadeOut") || currentState.IsName("Default"))
        {
            _fadeAnimator.CrossFade("FadeIn", 0f);
            _loadingAnimator.CrossFade("RotationAnimation01", 0f);
            _loadingTextAnimator.CrossFade("FadeAnimation", 0f);
        }
        yield return new WaitForSeconds(currentState.length);
    }

    public IEnumerator endLoading()
    {
        // Acts only while the fade animator is in FadeIn. In any other state nothing is hidden and
        // IsLoading stays true.
        var currentState = _fadeAnimator.GetCurrentAnimatorStateInfo(0);
        if (currentState.IsName("FadeIn"))
        {
            _fadeAnimator.CrossFade("FadeOut", 0f);
            _loadingAnimator.CrossFade("StopRotation", 0f);
            _loadingTextAnimator.CrossFade("StopFadeAnimation", 0f);

            _objLoadingImage.enabled = false;

            // The overlay parts stay on for the FadeIn state's length, so the fade-out plays over
            // them before they are hidden.
            yield return new WaitForSeconds(currentState.length);

            _objFadeImage.enabled = false;
            _SetActiveNavi = false;
            _objView.SetActive(false);

            IsLoading = false;
        }
    }
}
