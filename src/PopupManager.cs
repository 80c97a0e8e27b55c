/*
 * Builds one popup at a time from a Resources prefab placed under this object, then drives it
 * through its open and close animations. A create method must run first, because every other
 * member works on the CreatePopup instance it stores. Each coroutine opener follows the same
 * order: turn on the popup camera if one is assigned, block touches, push view data into the popup
 * or one of its components, wait for the popup to build its button models for the mode name, then
 * play the open animation. Button models are registered beforehand under the name of a PopupKey
 * member, which is the same string the PopupKey openers pass on. Closing plays the popup's close
 * animation and lifts the touch block once the reported animation length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour {
    /// <summary>
    /// The popup receives each member's name, not its number, because openers and
    /// setPopupButtonData pass key.ToString(). For example, PopupKey.ApiRetry arrives as
    /// "ApiRetry", so renaming a member changes the string that registration and opening must
    /// share.
    /// </summary>
    public enum PopupKey {
        ///通信リトライ
        ApiRetry,
        ///致命的エラー
        ApiFatal,
        ///日付変更中
        ApiDateChange,
        ///アプリバージョンアップ
        ApiAppVerUp,
        ///リブート
        ApiReboot,
        ///メンテナンス
        ApiMaintenance,
        ///成功
        ApiProcessOk,
        ///失敗
        ApiProcessNg,
        ///引継ぎ
        Takeover,
        ///キャッシュ削除確認
        DeleteCache,
        ///カード所持過多確認 キャンセル or 売却
        CardHolderBoxUpConfirmation,
        ///装備所持過多確認 キャンセル or 売却
        EquipmentHolderBoxUpConfirmation,
        ///所持過多確認 キャンセル
        BoxUpConfirmation,
        ///カード所持過多結果 アイコン表示 完了
        CardHolderBoxUpReslut,
        ///行動Pt回復
        RecoveryActionPointConfirmation,
        ///戦闘Pt回復
        RecoveryBattlePointConfirmation,
        ///ウォレットポイント残高確認
        UserWalletCheck,
        ///アイテムポップアップ
        ItemPopup,
        ///アイテム実行確認
        ItemExecutionConfirmation,
        ///アイテム実行結果
        ItemExecutionResult,
        ///クエスト継続確認
        QuestPlayContinuation,
        ///クエスト継続連戦確認
        QuestFullPlayContinuation,
        ///行動Pt回復ホーム画面へ
        RecoveryActionPointConfirmationReturnHome,
        ///戦闘Pt回復ホーム画面へ
        RecoveryBattlePointConfirmationReturnHome,
        ///クエストヘルプ
        QuestHelp,
        ///1分以内
        EndTime,
        ///クエストリカバリ
        QuestRecovery,
        ///ユーザ戦闘リカバリ
        UserBattleRecovery,
        ///ユーザ戦闘リザルトリカバリ
        UserBattleResultRecovery,
        ///確認
        Confirmation,
        ///確認
        ConfirmationClose,
        ///結果
        Result,
        ///申請確認
        ApprovalConfirmation,
        ///申請完了
        ApprovalCompletion,
        ///却下確認
        DeniedConfirmation,
        ///全員却下確認
        AllDeniedConfirmation,
        ///却下完了
        DeniedCompletion,
        ///自己紹介文 承認キャンセル確認
        ConfirmationSelfIntroduction,
        ///オートデッキ
        AutoDeck,
        ///ガチャの詳細状態
        GachaDetail,
        ///期間内ガチャポイント不足
        NotEnoughPoint,
        ///交換所チャージ値不足
        NotEnoughWallet,
        ///イベント報酬一覧ボタン
        EventRewardInfo,
        ///ランキング
        EventRankings,
        ///交換所注意書き
        CautionStatement,
        ///交換所詳細
        ExchangeInfo,
        ///対戦相手
        RaivalInfo,
        ///不適切な文言
        NgValue,
        ///不適切な文言(入力時)
        NgInputValue,
        ///ガチャ終了
        NotGacha,
        ///ガチャリセット時の確認ポップアップ
        GachaBoxResetConfirmation,
        ///ガチャ中に再度リセット時の確認ポップアップ
        GachaPanelResetConfirmation,
    }

    /// <summary>
    /// This is the blocker that setTouchProtection toggles, and only the Image component's enabled
    /// flag changes. It must be assigned in the Inspector, because setTouchProtection uses it
    /// without a null check.
    /// </summary>
    [SerializeField]
    Image _objTouchProtection;
    
    /// <summary>
    /// This camera is optional, since every opener null-checks it. Openers activate its GameObject,
    /// but no member here deactivates it again.
    /// </summary>
    [SerializeField]
    Camera _popupCamera;       //! ポップアップ用カメラ

    /// <summary>
    /// Holds the popup built by the latest create call. Each new create call overwrites this
    /// reference without destroying the previous instance, and every other member dereferences it
    /// without a check.
    /// </summary>
    CreatePopup _objPopup;


    /// <summary>
    /// ポップアップのプレハブの生成
    /// </summary>
    public void createPopupViewPrefab(string prefabName)
    {
        // The name must resolve to a prefab under a Resources folder. Its root needs a
        // RectTransform and a CreatePopup component, because the next two lines fetch both without
        // checks.
        GameObject prefabObject = Instantiate(Resources.Load(prefabName)) as GameObject;
        // Passing worldPositionStays as false keeps the prefab's own anchors and offsets relative
        // to this object instead of preserving its world placement.
        prefabObject.GetComponent<RectTransform>().SetParent(gameObject.transform, false);
        _objPopup = prefabObject.GetComponent<CreatePopup>();
    }

    /// <summary>
    /// ポップアップのプレハブの生成
    /// </summary>
    public void createPopupViewEventRewardPrefab(string prefabName, AccumulatedPointsEventModel model)
    {
        createPopupViewPrefab(prefabName);
        // The prefab root must also carry a CreatePopupReward. Its buttons are set up from the
        // event model right after creation, before any opener runs.
        _objPopup.GetComponent<CreatePopupReward>().initializeButton(model);
    }

    /// <summary>
    /// このPopupM用はマッチングイベントのランキングポップアップの生成
    /// </summary>
    public void creatMatchingEventRankPopupPrefab(string prefabName, AccumulatedPointsEventModel model)
    {
        createPopupViewPrefab(prefabName);
        // Same pattern as the reward variant, but the prefab root must carry the matching-ranking
        // component that receives the model.
        _objPopup.GetComponent<CreatPopupMatchingRanking>().initButtons(model);
    }

    /// <summary>
    /// このPopupM用はサークルイベントのランキングポップアップの生成
    /// </summary>
    public void creatCircelEventRankPopup(string prefabName, AccumulatedPointsEventModel model)
    {
        createPopupViewPrefab(prefabName);
        // Same pattern again, here with the circle-event ranking component, which must be on the
        // prefab root.
        _objPopup.GetComponent<Torrenia.Fc.CircleEvent.CreatCircleEventRankPopup>().InitButtons(model);
    }

    /// <summary>
    /// ポップアップを開く
    /// </summary>
    public IEnumerator openAnimetion(PopupKey modeName, NodeInfoList info = null)
    {
        // Starts the string-based opener as a separate coroutine and yields once. A caller that
        // yields on this wrapper therefore resumes after one frame step, not when the popup has
        // finished opening.
        StartCoroutine(openAnimetion(modeName.ToString(), info));
        yield return true;
    }

    /// <summary>
    /// Uses the same one-step wrapper pattern as above, forwarding the key's name to the ranking
    /// opener.
    /// </summary>
    public IEnumerator openAnimetionFromRanking(PopupKey modeName, NodeInfoList info, List<RankingRangeListModel> modelList, UnityAction<int> action)
    {
        StartCoroutine(openAnimetionFromRanking(modeName.ToString(), info, modelList, action));
        yield return true;
    }

    public IEnumerator OpenAnimationFromCircleRank(PopupKey modeName, NodeInfoList personalInfo, NodeInfoList circleInfo, List<RankingRangeListModel> personalModelList, UnityAction<int> dropDownAction)
    {
        StartCoroutine(OpenCircleRankAnim(modeName.ToString(), personalInfo, circleInfo, personalModelList, dropDownAction));
        yield return true;
    }

    public IEnumerator openAnimetionFromMatchingRanking(PopupKey modeName, NodeInfoList dailyInfo, NodeInfoList totalInfo, List<DailyRankRangeListModel> dailyModelList, List<RankingRangeListModel> totalModelList, UnityAction<int> dailyAction, UnityAction<int> totalAction)
    {
        StartCoroutine(openAnimetionFromMatchingRanking(modeName.ToString(), dailyInfo, totalInfo, dailyModelList, totalModelList, dailyAction, totalAction));
        yield return true;
    }

    public IEnumerator openAnimationFromMatchingRaival(PopupKey modeName, NodeInfoList raivalInfo)
    {
        StartCoroutine(openAnimationFromRaival(modeName.ToString(), raivalInfo));
        yield return true;
    }

    public IEnumerator openRewardPopup(PopupKey modeName, NodeInfoList rewardInfo, CreatePopupReward.RewardType type, UnityAction<int> pullDownAction)
    {
        StartCoroutine(openAnimetionFromReward(modeName.ToString(), rewardInfo, type, pullDownAction));
        yield return true;
    }

    /// <summary>
    /// Unlike the general opener, this one does not clear the popup's view node list. The reward
    /// component receives its data directly.
    /// </summary>
    IEnumerator openAnimetionFromReward(string modeName, NodeInfoList info, CreatePopupReward.RewardType type, UnityAction<int> pullDownAction)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        // Touches are blocked before the button models are built, so input stays off through both
        // the build and the open animation.
        setTouchProtection(true);
        // 説明文などを入れる
        _objPopup.GetComponent<CreatePopupReward>().setViewNodeListDataFromReward(type, info, pullDownAction);
        // The open animation plays only after the popup's button-model coroutine for this mode
        // name has finished.
        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// Opens an already built popup at once, without a button-model step. Touch protection is
    /// turned on after the animation starts, which is the reverse of the coroutine openers' order.
    /// </summary>
    public void openAnimetion()
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        _objPopup.openAnimetion();
        setTouchProtection (true);
    }

    /// <summary>
    /// Follows the same sequence as openAnimetionFromReward, but sends the data to
    /// CreatePopupRanking, which must be on the popup.
    /// </summary>
    IEnumerator openAnimetionFromRanking(string modeName, NodeInfoList info, List<RankingRangeListModel> modelList, UnityAction<int> action)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        setTouchProtection(true);
        // 説明文などを入れる
        _objPopup.GetComponent<CreatePopupRanking>().setViewNodeListFromRanking(info, modelList, action);
        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// Same sequence, with the personal and circle lists going to the circle-event ranking
    /// component.
    /// </summary>
    IEnumerator OpenCircleRankAnim(string modeName, NodeInfoList personalInfo, NodeInfoList circleInfo, List<RankingRangeListModel> personalModelList, UnityAction<int> dropDownAction)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        setTouchProtection(true);
        _objPopup.GetComponent<Torrenia.Fc.CircleEvent.CreatCircleEventRankPopup>().SetCircleEventRankingPopupView(personalInfo, circleInfo, personalModelList, dropDownAction);
        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// Same sequence. The daily and total lists, with one dropdown action each, go to the
    /// matching-ranking component.
    /// </summary>
    IEnumerator openAnimetionFromMatchingRanking(string modeName, NodeInfoList dailyInfo, NodeInfoList totalInfo, List<DailyRankRangeListModel> dailyModelList, List<RankingRangeListModel> totalModelList, UnityAction<int> dailyAction, UnityAction<int> totalAction)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        setTouchProtection(true);
        // 説明文などを入れる
        _objPopup.GetComponent<CreatPopupMatchingRanking>().setViewNodeListFromMatchingRanking(dailyInfo, totalInfo, dailyModelList, totalModelList, dailyAction, totalAction);
        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// Same sequence, with the rival data going to CreatePopupMatchingRaival.
    /// </summary>
    IEnumerator openAnimationFromRaival(string modeName, NodeInfoList raivalInfo)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        setTouchProtection(true);
        // 説明文などを入れる
        _objPopup.GetComponent<CreatPopupMatchingRaival>().setViewNodeListFromMatchingRaival(raivalInfo);
        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// General opener: the list replaces what the popup showed. isDefaultPosition is passed on to
    /// setViewNodeList.
    /// </summary>
    public IEnumerator openAnimetion(string modeName, NodeInfoList info, bool isDefaultPosition = false)
    {
        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        setTouchProtection (true);
        // info may be null when the PopupKey wrapper's default is used, and it is passed to
        // setViewNodeList unchanged.
        _objPopup.deleteViewNodeList();
        _objPopup.setViewNodeList(info, isDefaultPosition);
        yield return StartCoroutine(create(modeName));
        
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// Adds every list in turn without clearing earlier content. Unlike the other openers, this one
    /// never turns touch protection on. An empty list goes straight to building and opening.
    /// </summary>
    public IEnumerator openAnimetion(string modeName, List<NodeInfoList> list, bool isDefaultPosition = false)
    {
        foreach(NodeInfoList info in list) {
            _objPopup.setViewNodeList(info, isDefaultPosition);
        }

        if (_popupCamera != null) {
            _popupCamera.gameObject.SetActive(true);
        }

        yield return StartCoroutine(create(modeName));
        _objPopup.openAnimetion();
        yield return true;
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public void closeAnimetion()
    {
        // closeCamera receives the animation length from the popup, so touch protection lifts only
        // after the close animation has had time to run. The camera itself is left active.
        _objPopup.closeAnimetion(closeCamera);
    }

    /// <summary>
    /// callBack must not be null, because it is invoked without a check. It runs right after
    /// closeCamera has only scheduled the delayed unblock, so touches are still blocked while it
    /// executes.
    /// </summary>
    public void closeAnimetion(UnityAction<float> callBack)
    {
        _objPopup.closeAnimetion((float f) =>
        {
            closeCamera(f);
            callBack(f);
        });
    }

    #region ポップアップが遷移する時の処理

    /// <summary>
    /// Touch protection is lifted at once, before the close animation's callback fires, and the
    /// animation length is ignored. This differs from closeAnimetion.
    /// </summary>
    public void transitionPopUp(Action callback = null)
    {
        _objPopup.closeAnimetion((float f) =>
        {
            if (callback != null) callback.Invoke();
        });
        setTouchProtection(false);
    }

    #endregion

    public void closeCamera(float length)
    {
        StartCoroutine(closeCameraAnimetion(length));
    }

    IEnumerator closeCameraAnimetion(float length)
    {
        // For example, a length of 0.3 keeps touches blocked for 0.3 seconds of scaled game time,
        // because WaitForSeconds follows Time.timeScale. Touches are then unblocked.
        yield return new WaitForSeconds(length);
        setTouchProtection (false);
    }


    /// <summary>
    /// ContenstManagerから取得したデータをセット
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="title">Title.</param>
    /// <param name="footerModel">Footer model.</param>
    public void setPopupButtonData(PopupKey key, string title, List<PopupButtonModel> footerModel) {
        // Registers footer buttons only, passing null for the header list.
        setPopupButtonData(key, title, footerModel, null);
    }
    /// <summary>
    /// ContenstManagerから取得したデータをセット
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="title">Title.</param>
    /// <param name="footerModel">Footer model.</param>
    /// <param name="headerModel">Header model.</param>
    public void setPopupButtonData(PopupKey key, string title, List<PopupButtonModel> footerModel, List<PopupButtonModel> headerModel)
    {
        // Builds a model tagged with the key's member name, which is the same string an opener
        // later hands to create. Call this after the popup is created and before opening it.
        PopupButtonModelList setPopupButtonModel = new PopupButtonModelList();
        setPopupButtonModel.setModel(key.ToString(), title, footerModel, headerModel);

		_objPopup.setButtonModel (setPopupButtonModel);
    }

    public void setButtonModelList(List<PopupButtonModelList> modelList)
    {
        // Registers several prepared models at once on the current popup.
        _objPopup.setButtonModel(modelList);
    }

    /// <summary>
    /// タッチプロテクションの有効・無効を切り替える
    /// </summary>
    /// <param name="isTouchProtection">If set to <c>true</c> is touch protection.</param>
    public void setTouchProtection(bool isTouchProtection) {
        _objTouchProtection.enabled = isTouchProtection;
    }

    IEnumerator create(string modeName) {
		// Waits for the popup's own coroutine to build the button models for modeName.
		yield return StartCoroutine (_objPopup.createButtonModel (modeName));
    }
}
