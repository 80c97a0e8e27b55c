/*
 * Base scene behaviour for tutorial screens. Opening asks TutorialManager to set up the filter
 * view, the opening animation slides the navigation and slide item in, and closing slides them
 * out. onClickNext advances to the next tutorial scene, and onClickActiveFilterView reruns the
 * filter view setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルMonoBehaviourBase.
/// </summary>
public class TutorialMonoBehaviourBase : MonoBehaviourBase
{
    [SerializeField]
    Navigation _objNavigation;

    [SerializeField]
    SlideItem _objSlideItem;

    /// <summary>
    /// シーンオープン.
    /// </summary>
    /// <returns> The scene.</returns>
    public override IEnumerator openScene()
    {
        yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
    }

    /// <summary>
    /// アニメーションオープン.
    /// </summary>
    /// <returns> The scene.</returns>
    public override IEnumerator openAnimation()
    {
        _objNavigation.animetionInSide(true);
        _objSlideItem.animetionInSide();

        yield return true;
    }

    /// <summary>
    /// シーンが閉じた
    /// </summary>
    /// <param name="nextScene">遷移するシーン</param>
    /// <returns>終了ステータス</returns>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // The slide item's out animation is not waited on; only the navigation's returned duration
        // delays the close.
        _objSlideItem.animetionOutSide();
        
        // Waits for the number of seconds animetionOutSide returns, so the close coroutine ends
        // after the navigation has left.
        yield return new WaitForSeconds(_objNavigation.animetionOutSide());
    }

    /// <summary>
    /// 次へボタンが押されたら呼び出される処理
    /// </summary>
    public void onClickNext()
    {
        SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
    }

    /// <summary>
    /// TutoialFilterView Activeさせる
    /// </summary>
    public void onClickActiveFilterView()
    {
        StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
    }
}
