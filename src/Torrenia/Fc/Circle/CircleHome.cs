/*
 * Drives the circle home screen. On entry it refetches the player's circle status and stops if the
 * player has been expelled. Otherwise it builds the chat, facility and home models in turn,
 * fetches their data and hands them to the views. openAnimation reads the status cached by that
 * same fetch to choose between an expulsion popup that leads to the Home scene and the normal
 * slide-in. The call order in openScene matters, because the views must subscribe before the home
 * model pushes its first update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

using Torrenia.Fc.Chat;

namespace Torrenia.Fc.Circle
{

/// <summary>
/// サークルホーム画面のスクリプト.
/// </summary>
public class CircleHome : MonoBehaviourBase
{
// ----------------------------------
// SerializeField values.
// ----------------------------------
    [SerializeField]
    private SlideItem _objSlideItem;

    [SerializeField]
    private ConfirmationExecutionPopup _confirmationExecutionPopup;

    [SerializeField]
    private CircleInvestmentPopUp circleInvestmentPopUp;

    [SerializeField]
    private CircleHomeView _circleHomeView;

    [SerializeField]
    private CircleHomeChatView circleHomeChatView;

    [SerializeField]
    private CanvasGroup _animation;

// ----------------------------------
// values.
// ----------------------------------
    /// <summary>
    /// サークルホーム画面のモデル.
    /// </summary>
    private CircleHomeModel _circleHomeModel;

    private CircleFacilitiesModel circleFacilitiesModel;
    private ChatFunctionModel chatFunctionModel;

// ----------------------------------
// Player methods.
// ----------------------------------
    /// <summary>
    /// 画面遷移した.
    /// </summary>
    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn(false, true);
        // The canvas group stays at alpha 1 while membership is checked and drops to 0 only once
        // the player is confirmed not expelled; on expulsion it is left at 1.
        _animation.alpha = 1f;
        _confirmationExecutionPopup.initialize();

        // 除名されていたら中断.
        yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
        // Expulsion is set only when a fetch fails after an earlier fetch had succeeded. The early
        // exit leaves every model unbuilt, and openAnimation then shows the expulsion popup.
        if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion)
        {
            yield break;
        }
        _animation.alpha=0f;

        // チャットの初期化.
        chatFunctionModel = new ChatFunctionModel();
        chatFunctionModel.initialize(null);
        yield return chatFunctionModel.FetchUserInfo().ToYieldInstruction();
        yield return chatFunctionModel.FetchStampInfo().ToYieldInstruction();
        // 掲示板情報取得.
        yield return chatFunctionModel.FetchBulletinBoardSystem().ToYieldInstruction();
        var infos = chatFunctionModel._ChatMessageScrollItemViewModel.GetChatMessageInfos();
        // Only the last entry of the fetched messages is passed to the chat preview; with no
        // messages it gets null and hides itself.
        if (infos.Length > 0)
        {
            var lastChatIndex = infos.Length - 1;
            circleHomeChatView.Initialize(chatFunctionModel, infos[lastChatIndex]);
        }
        else
        {
            circleHomeChatView.Initialize(chatFunctionModel, null);
        }
        // サークル施設モデル.
        circleFacilitiesModel = new CircleFacilitiesModel();
        yield return circleFacilitiesModel.FetchUserInfo().ToYieldInstruction();
        yield return circleFacilitiesModel.FetchMyFacilityInformation().ToYieldInstruction();

        // サークルホーム画面のモデル.
        _circleHomeModel = new CircleHomeModel();

        // The information view subscribes to the home model's update stream here. initializeUpdate
        // below pushes only to existing subscriptions, so this call must come before it. The
        // background is picked from the facilities model's selected group, so this call also
        // follows that model's fetches.
        _circleHomeView.initialize(_circleHomeModel, circleFacilitiesModel, chatFunctionModel);
        yield return StartCoroutine(circleInvestmentPopUp.initialize(circleFacilitiesModel));

        // ホーム情報、施設情報、サークル情報を取得.
        yield return CircleFacilityMasterInformationCache.FetchFacilityMasterInformation()
            .ToYieldInstruction();
        // Facility master data is fetched first because FetchMyCircleInformation loads facility
        // asset bundles only when that master data is already cached.
        yield return _circleHomeModel.FetchMyCircleInformation().ToYieldInstruction();

        _circleHomeModel.initializeUpdate();

        // サークル投資の表示更新.
        circleFacilitiesModel.upDateView();
    }

    /// <summary>
    /// 画面を離れた.
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // Waits for the slide-out duration returned by the slide item before sliding the main menu
        // back in.
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn(true, true);
    }

    public override IEnumerator openAnimation()
    {
        if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion)
        {
            CircleInformationCache.ClearCache();
            // The cached circle details are removed but the Expulsion status stays until the next
            // fetch; the popup sends the player to the Home scene.
            var model = new ConfirmationExecutionPopupModel("サークルが解散されたか\nサークルから除名されました\nホームに移動します", SceneManager.Scenes.Home);
            _confirmationExecutionPopup.open(model);
        }
        else
        {
            _objSlideItem.animetionInSide();
        }
        yield return true;
    }

    public void changeSceneCircleMenu()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleMenu);
    }
}

} // namespace Torrenia.Fc.Circle {
