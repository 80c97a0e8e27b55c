/*
 * Routes popup requests for an accumulated-points event screen to four serialized PopupManager
 * instances: reward, ranking, caution statement and rival. initializationPopup has to run first,
 * because it stores the reward dropdown callback and gives each popup its prefab view and a close
 * button. It picks the ranking layout from the event model's matching and circle flags. After
 * that, openPopup and the coroutine methods start each popup's opening animation, passing the same
 * PopupKey that was used when the buttons were set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour is needed because every open path runs through StartCoroutine or a yielded
/// enumerator.
/// </summary>
public class AccumulatedPointsEventPopupManager : MonoBehaviour
{
    [SerializeField]
    private PopupManager _objRewardPopUp;

    [SerializeField]
    private PopupManager _objRankingPopUp;

    [SerializeField]
    private PopupManager _objCautionStatementPopUp;

    /// <summary>
    /// Only gets a view and buttons through raivalPopupInit, which initializationPopup calls just
    /// for matching events.
    /// </summary>
    [SerializeField]
    private PopupManager _objRaivalPopup;

    // 報酬一覧のプルダウン選択時の処理
    private UnityEngine.Events.UnityAction<int> _rewardPullDownAction = null;

    #region PopupType

    /// <summary>
    /// 表示するポップアップ種別
    /// </summary>
    public enum PopupType
    {
        // ランキング報酬
        RankingReward = 0,
        // 累計ポイント報酬
        AccumulatedPointsReward = 1,

        // マッチング報酬
        MatchingReward = 2,

        // マッチング中間ポイント報酬
        MatchingMidterm,

        // ランキング
        Ranking,

        // 注意事項
        CautionStatement,

        // 対戦相手
        RaivalInfo,
        
        // サークルランキング
        CircleRankingReward,
    }

    #endregion PopupType

    #region OpenPopup

    /// <summary>
    /// 各ポップアップを表示する
    /// </summary>
    /// <param name="type">ポップアップ種別</param>
    /// <param name="nodeInfoList">表示情報</param>
    public void openPopup(PopupType type, NodeInfoList nodeInfoList)
    {
        // The coroutines started here are not awaited, so openPopup returns before any animation
        // finishes. PopupType.Ranking matches no case and does nothing here. Ranking popups are
        // opened by the coroutine methods below, which take model lists and callbacks.
        switch (type)
        {
            // All five reward cases share _objRewardPopUp and the EventRewardInfo key and differ
            // only in RewardType. They pass _rewardPullDownAction, which stays null until
            // initializationPopup assigns it.
            case PopupType.AccumulatedPointsReward:
                // 累計ポイント報酬
                StartCoroutine(_objRewardPopUp.openRewardPopup(PopupManager.PopupKey.EventRewardInfo, nodeInfoList, CreatePopupReward.RewardType.TotalPoint, _rewardPullDownAction));
                break;
            case PopupType.RankingReward:
                // ランキング報酬
                StartCoroutine(_objRewardPopUp.openRewardPopup(PopupManager.PopupKey.EventRewardInfo, nodeInfoList, CreatePopupReward.RewardType.Ranking, _rewardPullDownAction));
                break;
            case PopupType.CircleRankingReward:
                // サークルランキング報酬
                StartCoroutine(_objRewardPopUp.openRewardPopup(PopupManager.PopupKey.EventRewardInfo, nodeInfoList, CreatePopupReward.RewardType.CircleRanking, _rewardPullDownAction));
                break;

            case PopupType.MatchingReward:

                // マッチング報酬
                StartCoroutine(_objRewardPopUp.openRewardPopup(PopupManager.PopupKey.EventRewardInfo, nodeInfoList, CreatePopupReward.RewardType.MatchingBattle, _rewardPullDownAction));
                break;


            // マッチング中間報酬
            case PopupType.MatchingMidterm:
                StartCoroutine(_objRewardPopUp.openRewardPopup(PopupManager.PopupKey.EventRewardInfo, nodeInfoList, CreatePopupReward.RewardType.MatchingMidterm, _rewardPullDownAction));
                break;

            // 注意事項
            case PopupType.CautionStatement:
                // The caution popup opens through the generic openAnimetion, with no reward type
                // or dropdown callback.
                StartCoroutine(_objCautionStatementPopUp.openAnimetion(PopupManager.PopupKey.CautionStatement, nodeInfoList));
                break;

            // Goes through openPopupMatchingRaival, which starts a second coroutine that waits on
            // the rival popup's own animation.
            case PopupType.RaivalInfo:

                // 対戦相手
                StartCoroutine(openPopupMatchingRaival(PopupManager.PopupKey.RaivalInfo, nodeInfoList));
                break;
        }
    }

    /// <summary>
    /// ランキングを開く。
    /// </summary>
    /// <param name="nodeInfoList"></param>
    /// <param name="modelList"></param>
    /// <returns></returns>
    public IEnumerator openPopupRanking(NodeInfoList nodeInfoList, List<RankingRangeListModel> modelList, UnityEngine.Events.UnityAction<int> action)
    {
        // Yielding on StartCoroutine keeps this coroutine running until the ranking popup's
        // opening finishes, so a caller that yields on openPopupRanking resumes only afterwards.
        yield return StartCoroutine(_objRankingPopUp.openAnimetionFromRanking(PopupManager.PopupKey.EventRankings, nodeInfoList, modelList, action));
    }

    public IEnumerator OpenCircleRankPopup(NodeInfoList personalInfo, NodeInfoList circleInfo, List<RankingRangeListModel> personalModelList, UnityEngine.Events.UnityAction<int> dropDownAction)
    {
        // The returned enumerator is yielded directly instead of wrapped in StartCoroutine. Unity
        // then runs it as a nested coroutine, and this method still waits for it to finish.
        yield return _objRankingPopUp.OpenAnimationFromCircleRank(PopupManager.PopupKey.EventRankings, personalInfo, circleInfo, personalModelList, dropDownAction);
    }

    /// <summary>
    /// マッチングランキングを開く。
    /// </summary>
    /// <param name="dailyNodeInfoList">日次ノード情報</param>
    /// <param name="totalNodeInfoList">累計ノード情報</param>
    /// <param name="dailyModelList">日次モデルリスト</param>
    /// <param name="totalModelList">累計モデルリスト</param>
    /// <param name="dailyAction">日次コールバック</param>
    /// <param name="totalAction">累計コールバック</param>
    /// <returns></returns>
    public IEnumerator openPopupMatchingRanking(NodeInfoList dailyNodeInfoList, NodeInfoList totalNodeInfoList, List<DailyRankRangeListModel> dailyModelList, List<RankingRangeListModel> totalModelList, UnityEngine.Events.UnityAction<int> dailyAction, UnityEngine.Events.UnityAction<int> totalAction)
    {
        // Daily and total data travel as parallel arguments: dailyModelList goes with dailyAction
        // and totalModelList with totalAction.
        yield return StartCoroutine(_objRankingPopUp.openAnimetionFromMatchingRanking(PopupManager.PopupKey.EventRankings, dailyNodeInfoList, totalNodeInfoList, dailyModelList, totalModelList, dailyAction, totalAction));
    }

    // 対戦相手を開く。
    public IEnumerator openPopupMatchingRaival(PopupManager.PopupKey modeName, NodeInfoList raivalInfoList)
    {
        yield return StartCoroutine(_objRaivalPopup.openAnimationFromMatchingRaival(modeName, raivalInfoList));
    }
    #endregion OpenPopup


    #region InitializationPopup

    /// <summary>
    /// ポップアップの初期化
    /// </summary>
    /// <param name="model"></param>
    public void initializationPopup(AccumulatedPointsEventModel model, UnityEngine.Events.UnityAction<int> dropDownAction)
    {
        // Kept for later openPopup reward calls. Calling initializationPopup again replaces it.
        _rewardPullDownAction = dropDownAction;

        // ランキングポップアップの初期化
        List<PopupButtonModel> literalButtonList = new List<PopupButtonModel>
            {
                new PopupButtonModel(
                    DefsStr.PopupButtonText.CLOSE
                    , DefsClient.CommonSpriteNames.BTN_OFF
                    , _objRankingPopUp.closeAnimetion)
            };

        // マッチングフラグ
        if (model._isMatchingEventFlg)
        {
            // The matching flag is checked before the circle flag, so a model with both set gets
            // the matching layout and the rival popup.
            raivalPopupInit();

            _objRankingPopUp.creatMatchingEventRankPopupPrefab(DefsClient.PopupPrefabPaths.VIEW_MATCHING_EVENT_RANK_VIEW, model);
            // The matching and circle layouts pass an empty title, while the default layout below
            // passes a title string. All three share the one close-button list bound to the
            // ranking popup.
            _objRankingPopUp.setPopupButtonData(PopupManager.PopupKey.EventRankings, string.Empty, literalButtonList);
        }
        else if(model.IsCircleEventFlg)
        {
            _objRankingPopUp.creatCircelEventRankPopup(DefsClient.PopupPrefabPaths.CIRCLE_EVENT_RANKING_VIEW, model);
            _objRankingPopUp.setPopupButtonData(PopupManager.PopupKey.EventRankings, string.Empty, literalButtonList);
        }
        else
        {
            // This layout is built without the event model, unlike the matching and circle
            // variants.
            _objRankingPopUp.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_EVENT_RANKING_VIEW);
            _objRankingPopUp.setPopupButtonData(PopupManager.PopupKey.EventRankings, "ランキング", literalButtonList);
        }

        //// 累計報酬ポップアップの初期化
        _objRewardPopUp.createPopupViewEventRewardPrefab(DefsClient.PopupPrefabPaths.VIEW_EVENT_REWARD_VIEW, model);

        //// 注意事項ポップアップの初期化
        _objCautionStatementPopUp.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);

        // Each popup gets its own list because every close button is bound to the closeAnimetion
        // of the popup it belongs to.
        List<PopupButtonModel> literalButtonList2 = new List<PopupButtonModel>
            {
                new PopupButtonModel(
                    DefsStr.PopupButtonText.CLOSE
                    , DefsClient.CommonSpriteNames.BTN_OFF
                    ,_objRewardPopUp.closeAnimetion)
            };
        // EventRewardInfo must match the key openPopup passes for every reward type.
        _objRewardPopUp.setPopupButtonData(PopupManager.PopupKey.EventRewardInfo, "報酬", literalButtonList2);

        List<PopupButtonModel> literalButtonList3 = new List<PopupButtonModel>
            {
                new PopupButtonModel(
                    DefsStr.PopupButtonText.CLOSE
                    , DefsClient.CommonSpriteNames.BTN_OFF
                    ,_objCautionStatementPopUp.closeAnimetion)
            };
        // CautionStatement must match the key openPopup passes when it opens this popup.
        _objCautionStatementPopUp.setPopupButtonData(PopupManager.PopupKey.CautionStatement, "注意事項", literalButtonList3);
    }


    // 対戦相手ポップアップの初期化
    public void raivalPopupInit()
    {
        // The view prefab is created before its buttons are set, the same order used for every
        // other popup here.
        _objRaivalPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MATCHING_EVENT_RAIVAL_VIEW);
        List<PopupButtonModel> literalButtonList = new List<PopupButtonModel>
            {
                new PopupButtonModel(
                    DefsStr.PopupButtonText.CLOSE
                    , DefsClient.CommonSpriteNames.BTN_OFF
                    , _objRaivalPopup.closeAnimetion)
            };
        // RaivalInfo is the key openPopupMatchingRaival receives from openPopup.
        _objRaivalPopup.setPopupButtonData(PopupManager.PopupKey.RaivalInfo, "対戦相手", literalButtonList);
    }

    #endregion InitializationPopup
}
