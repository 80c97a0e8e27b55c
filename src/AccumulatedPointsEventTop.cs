/*
 * Runs the top screen of a points-accumulation event. On open it reads the event ID from the
 * cache, fetches event info, loads the event's asset bundle and the ranking lists that apply to
 * the event kind, and only then hands the filled model to the information view, popup manager and
 * button manager. Ranking popups fetch a page using a stored range model's parameters and rebuild
 * the range list from the reply. They also receive a change handler, so picking another range
 * repeats the same fetch. Reward, notice and ranking popups are fed NodeInfoList structures built
 * from the model or from API JSON.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Torrenia.Fc.CircleEvent;
using Torrenia.Fc.FlappyCircus;

/// <summary>
/// イベントTOPシーンスクリプト
/// </summary>
public class AccumulatedPointsEventTop : MonoBehaviourBase
{
    /// <summary>
    /// Receives the event model and the bundle manager only after every fetch in openScene has
    /// finished.
    /// </summary>
    [SerializeField]
    private AccumulatedPointsEventInformation _accumulatedPointsEventInformation;       //イベントトップに表示するイベント情報スクリプト
    /// <summary>
    /// Gets the action-to-handler map built in openScene and decides which buttons call which
    /// handler.
    /// </summary>
    [SerializeField]
    private AccumulatedPointsEventButtonManager _buttonManager;                 //ボタンマネージャー
    /// <summary>
    /// Shared by every popup in this screen, and is also handed openRewardPopup as a callback when
    /// it is initialised.
    /// </summary>
    [SerializeField]
    private AccumulatedPointsEventPopupManager _eventTopPopupManager;        //ポップアップマネージャー
    /// <summary>
    /// Initialised with the loaded bundle manager in getAssetBundle; its open method is bound to
    /// the how-to button.
    /// </summary>
    [SerializeField]
    private HowToManager _objHowTo;                                     //遊び方
    /// <summary>
    /// Not serialized; it is looked up on this GameObject at runtime, so that GameObject must carry
    /// the component.
    /// </summary>
    private EventAssetBundleManager _eventAssetBundleManager;       //イベントアセットバンドルマネージャー
    /// <summary>
    /// Stays -1 until openScene reads the cached ID; every API parameter dictionary here is built
    /// from it.
    /// </summary>
    private int _eventId = -1;                                  //イベントID
    private int flappyEventId = -1;                             //フラッピーイベントID
    /// <summary>
    /// Filled from the event-info reply; its matching, circle and ranking flags choose which
    /// branches the rest of the class takes.
    /// </summary>
    private AccumulatedPointsEventModel _eventModel = new AccumulatedPointsEventModel();                    //イベントモデル
    /// <summary>
    /// Each entry holds the request parameters for one ranking range, so a range's list index is
    /// the count passed to the ranking handlers.
    /// </summary>
    private List<RankingRangeListModel> _rankingRangeModelList = new List<RankingRangeListModel>();         //ランキング情報モデルリスト
    /// <summary>
    /// Same role as the total range list, but for the daily matching ranking; it stays empty for
    /// non-matching events.
    /// </summary>
    private List<DailyRankRangeListModel> _dailyRankRangeModelList = new List<DailyRankRangeListModel>();   //日間ランキング情報モデルリスト
    /// <summary>
    /// Filled once at scene open by SetCircleRankingData and read again each time the circle
    /// ranking popup is built.
    /// </summary>
    private List<CircleEventRankingModel> circleEventRankModelList = new List<CircleEventRankingModel>();

    /// <summary>
    /// シーン開始時処理
    /// </summary>
    public override IEnumerator openScene()
    {
        // Maps each button action to a handler; the button manager gets this map only after
        // loading finishes, so no handler runs on a half-filled model.
        Dictionary<AccumulatedPointsEventButtonManager.ButtonAction, UnityAction> buttonAction = new Dictionary<AccumulatedPointsEventButtonManager.ButtonAction, UnityAction>(){
            {AccumulatedPointsEventButtonManager.ButtonAction.OpenRankingPopup, openEventRankingPopup},            //イベントランキングボタン処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.OpenRewardPopup, openPopupAction},                  //イベントポイント獲得数ボタン処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.OpenHowTo, _objHowTo.openHowToManager},               //遊び方ボタン処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.OpenCautionStatementPopUp, openEventCautionStatementPopUp},//注意文ボタン処理処追加
            {AccumulatedPointsEventButtonManager.ButtonAction.ChangeExchangeShopScene, changeExchangeShopScene},   //（イベント限定品ボタン）処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.OpenRaivelPopup, openRivalPopup},                    //お題ボタン処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.ChangeDeckSelectScene, changeMatchingBattleDeckScene},//マッチングバトルデッキ選択シーンへの遷移ボタン処理追加
            {AccumulatedPointsEventButtonManager.ButtonAction.ChangeFlappyCircusScene, changeFlappyCircusScene}     //フラッピーシーンへの遷移ボタン処理追加
        };
        // The cached value is unboxed straight to int, so the cache must hold an int under this
        // key before the scene opens.
        _eventId = (int)Cache.getInstance().get(DefsCache.EventTop.EVENT_ID);      //イベントIDの設定
        Dictionary<string, object> param = new Dictionary<string, object>() {{"id", _eventId}}; //APIパラメーター作成

        //イベントページ情報API処理
        ApiResult callback = null;                                                                  //API通信結果
        // The lambda stores the reply in a local, and the yield waits for the request coroutine,
        // so callback is set before the next line reads it.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_EVENT_INFO, (ApiResult result) => {callback = result;}, param));    //表示情報リスト情報API通信
        // Every later step reads this model, so it must be deserialized before the asset bundle
        // and ranking loads.
        _eventModel.DeSerialize(callback._data);                                                    //表示イベントリスト情報モデルに設定
        // The same event-info payload also feeds the cached equipment master data.
        CacheMasterDataManager.setEquipmentMasterDataList(callback._data);                          //マスタに設定

        //イベントボタン処理
        yield return StartCoroutine(getAssetBundle(callback));                                      //アセットバンドル読込処理
        // Each load below runs only when its flag is set: the total ranking when the ranking flag
        // is on, the daily ranking for matching events, and the circle ranking for circle events.
        yield return StartCoroutine(getEventRankingList());                                         //ランキングリスト情報読込処理
        yield return StartCoroutine(getDailyRankingList());                                         //日間ランキングリスト読込処理
        yield return StartCoroutine(GetCircleEventRanking(param));
        // The popup manager gets openRewardPopup as its callback, so a selection index chosen
        // inside the popup comes back through the same switch as the points button.
        _eventTopPopupManager.initializationPopup(_eventModel, openRewardPopup);                    //イベントポップアップリストの作成処理
        _accumulatedPointsEventInformation.set(_eventModel, _eventAssetBundleManager);              //イベント情報の設定処理
        _buttonManager.set(_eventModel, buttonAction);                                              //ボタンマネージャー設定処理
        // For matching events the tutorial filter view is enabled after the buttons exist.
        if (_eventModel._isMatchingEventFlg)
        {
            yield return StartCoroutine(TutorialManager.Instance.setActiveFilterViewByInTutorial());//チュートリアルのフィルター有効化
        }
        // Runs last, after the screen is fully set up, and writes 0 to a separate cache key, not
        // the one read at the start.
        Cache.getInstance().set(DefsCache.CommunicationEvent.EVENT_ID, 0); //イベントIDの設定
    }

    /// <summary>
    /// アセットバンドルの取得
    /// </summary>
    /// <param name="callback">ApiResult</param>
    private IEnumerator getAssetBundle(ApiResult callback)
    {
        // The component must already be attached to this GameObject, since it is fetched, not
        // added.
        _eventAssetBundleManager = gameObject.GetComponent<EventAssetBundleManager>();            //アセットバンドルマネージャーを取得
        // Loading is awaited, so the how-to manager below is given a bundle manager whose load has
        // finished.
        yield return StartCoroutine(_eventAssetBundleManager.load(_eventModel));                  //バナーのアセットバンドルを読込み
        _objHowTo.init(_eventAssetBundleManager);                               //遊び方設定の表示
    }

    /// <summary>
    /// シーン開始演出処理
    /// </summary>
    public override IEnumerator openAnimation()
    {
        // No opening animation; the coroutine yields once and ends.
        yield return true;
    }

    /// <summary>
    /// シーン終了処理
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // Nothing to clean up on close whatever the next scene is; the coroutine yields once and
        // ends.
        yield return true;
    }

    /// <summary>
    /// 交換所への遷移処理
    /// </summary>
    void changeExchangeShopScene()
    {
        // The exchange shop reads this key, and for this screen its shop ID is the event ID.
        Cache.getInstance().set(DefsCache.ExchangeShop.SHOP_ID, _eventId);                                                                                     //交換所IDを保存
        // The recent scene name is parsed back into the Scenes enum so the shop can return here;
        // Enum.Parse throws if the name matches no enum member.
        Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, (SceneManager.Scenes)System.Enum.Parse(typeof(SceneManager.Scenes), SceneManager.Instance.getRecentSceneName()));    //戻る時のシーン名を保存
        SceneManager.Instance.pushScene(SceneManager.Scenes.ExchangeShop);                                                                          //交換所遷移
    }

    /// <summary>
    /// バトルデッキシーンへの遷移処理
    /// </summary>
    void changeMatchingBattleDeckScene()
    {
        // No cache values are set before this push, unlike the shop and flappy transitions.
        SceneManager.Instance.pushScene(SceneManager.Scenes.MatchingBattleDeck);                                                                          //バトルデッキ選択遷移
    }

    /// <summary>
    /// イベント限定品の確認ポップアップを開く
    /// </summary>
    public void openEventCautionStatementPopUp()
    {
        // The notice text is rebuilt into nodes on every open, so it always reflects the current
        // model.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.CautionStatement, createNodeInfoListCautionStatement());
    }

    /// <summary>
    /// 獲得ポイント確認ポップアップを開く処理
    /// </summary>
    public void openPopupAction()
    {
        //リーダーボードかランキングか振り分け
        if (_eventModel._eventModel._rankingFlg == true)
        {
            //獲得ポイント確認ポップアップを開く処理を呼び出す
            openRewardPopup(0);
        }
        else
        {
            //獲得ポイント確認ポップアップを開く処理を呼び出す
            openRewardPopup(1);
        }
    }

    /// <summary>
    /// 獲得ポイント確認ポップアップを開く
    /// </summary>
    public void openEventRewardPopup()
    {
        // Lists one node per entry in the model's reward list.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.AccumulatedPointsReward, createNodeInfoListEventRewardPopup());
    }

    /// <summary>
    /// ランキング報酬ポップアップを開く
    /// </summary>
    public void openEventRankingRewardPopup()
    {
        // Builds the tiered reward list, with a header row followed by a reward row for each
        // ranking tier.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.RankingReward, createNodeInfoListEventRankingRewardPopup());
    }

    /// <summary>
    /// サークル報酬ポップアップを開く
    /// </summary>
    public void openCircleEventRewardPopup()
    {
        // The circle model builds its own node list and is given the whole event model.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.CircleRankingReward,_eventModel.circleEventModel.creatNodeInfoListCircleRankingRewardPopup(_eventModel));

    }

    /// <summary>
    /// マッチング報酬ポップアップを開く
    /// </summary>
    public void openMatchingReward()
    {
        // As with the circle popup, the matching model builds the node list from the event model.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.MatchingReward,_eventModel._matchingEventModel.createNodeInfoListMatchingRankRewardPopup(_eventModel));
    }

    /// <summary>
    /// マッチングランクmidterm報酬
    /// </summary>
    public void openMatchingMidtermReward()
    {
        // Same pattern as the matching reward popup, using the midterm reward builder.
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.MatchingMidterm,_eventModel._matchingEventModel.createNodeInfoListMatchingMidtermRewardPopup(_eventModel));
    }


    /// <summary>
    /// 獲得ポイント確認ポップアップを開く処理
    /// </summary>
    /// <param name="dropDownNum">outputのインデックス値</param>
    private void openRewardPopup(int dropDownNum)
    {

        // The meaning of indices 0 and 1 is shared: 0 opens ranking rewards and 1 opens point
        // rewards. Index 2 opens circle rewards for circle events, while other events use 2 for
        // matching rewards and 3 for midterm rewards. Any other value opens nothing; for example,
        // 3 on a circle event is ignored.
        if (_eventModel.IsCircleEventFlg)
        {
            //インデックスが何を指すか判定、指定した値に合わせてポップアップを開く処理を呼び出す
            switch (dropDownNum)
            {
                case 0:
                    openEventRankingRewardPopup();
                    break;

                case 1:
                    openEventRewardPopup();
                    break;

                case 2:
                    openCircleEventRewardPopup();
                    break;
            }
        }
        else

        {
            //インデックスが何を指すか判定、指定した値に合わせてポップアップを開く処理を呼び出す
            switch (dropDownNum)
            {
                case 0:
                    openEventRankingRewardPopup();
                    break;

                case 1:
                    openEventRewardPopup();
                    break;

                case 2:
                    openMatchingReward();
                    break;
                case 3:
                    openMatchingMidtermReward();
                    break;
            }
        }
    }

    /// <summary>
    /// ランキングポップアップを開く
    /// </summary>
    public void openEventRankingPopup()
    {
        // Matching is checked first, so an event flagged as both matching and circle opens the
        // matching ranking; every branch starts at range index 0.
        if (_eventModel._isMatchingEventFlg) { 
             //マッチングランキングポップアップ
             changeMatchingEventRankingView(0);
        } else if (_eventModel.IsCircleEventFlg)
        {
            ChangeCircleEventRanking(0);
        }
        else
        {
            //ランキングポップアップ
            changeRankingView(0);
        }
    }

    /// <summary>
    /// 選択した範囲のランキングポップアップを開く
    /// </summary>
    /// <param name="count">選択した番号</param>
    public void changeRankingView(int count)
    {
        // Started as a coroutine and not awaited, so the popup opens once the request finishes;
        // calling it again starts a second request.
        StartCoroutine(getRankingData(count));
    }

    /// <summary>
    /// ランキングリスト情報読込処理
    /// </summary>
    private IEnumerator getEventRankingList()
    {
        // When the ranking flag is off, no request is made and the range list stays empty.
        if (_eventModel._eventModel._rankingFlg)
        {
            //イベントランキングリスト情報API処理
            Dictionary<string, object> param = new Dictionary<string, object>() {{"id", _eventId}}; //APIパラメーター作成
            ApiResult rankingCallback = null;                                                                                               //API通信結果
            // The first request sends only the event ID, with no range model yet; its reply
            // supplies the range list used for later page requests.
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_EVENT_RANKING_LIST, (ApiResult result) => {rankingCallback = result;}, param));
            yield return StartCoroutine(setRangeModelList(rankingCallback));
        }
        yield return true;
    }

    /// <summary>
    /// 範囲選択モデルのリスト作成処理を呼ぶ
    /// </summary>
    /// <param name="result">ApiResult</param>
    private IEnumerator setRangeModelList(ApiResult result)
    {
        //イベントの順位表示リストAPI処理
        List<Dictionary<string, object>> rangeCallback = JsonObject.GetListJsonDicForKey(result._data, "range_list");     //ランキング表示リスト取得
        // The list is emptied before refilling, so it mirrors only the latest reply's range list.
        _rankingRangeModelList.RemoveAll(tmp => true);                                                                                    //ランキング表示リスト初期化
        // The range list comes from the "range_list" key; each element becomes one range model in
        // reply order.
        foreach (Dictionary<string, object> json in rangeCallback)                                                                      //ランキング表示リスト分の繰り返し処理開始
        {
            RankingRangeListModel model = new RankingRangeListModel();                                                                  //ランキング表示リストモデルの作成
            model.DeSerialize(json);
            _rankingRangeModelList.Add(model);                                                                                          //格納処理
        }
        yield return true;
    }

    /// <summary>
    /// 選択したランキングデータを取得する
    /// </summary>
    /// <param name="count">選択した番号</param>
    private IEnumerator getRankingData(int count)
    {
        //イベントランキングリスト情報API処理
        ApiResult rankingCallback = null;                                                                                                   //API通信結果
        // The count selects which stored range's parameters are sent. Example: with three ranges,
        // choosing index 2 requests the third page, and any count past the end throws from the
        // list indexer.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_EVENT_RANKING_LIST, (ApiResult result) => {rankingCallback = result;}, _rankingRangeModelList[count].getParam()));
        // The range list is rebuilt from this reply before the popup opens, so the popup shows the
        // server's current ranges.
        yield return StartCoroutine(setRangeModelList(rankingCallback));
        // changeRankingView is passed back as the popup's change handler, so choosing another
        // range repeats this whole method.
        yield return StartCoroutine(_eventTopPopupManager.openPopupRanking(createNodeInfoListEventRankingPopup(rankingCallback._data), _rankingRangeModelList, changeRankingView));
    }

    /// <summary>
    /// サークルイベントのランキング変更
    /// </summary>
    /// <param name="count">選択した番号</param>
    private void ChangeCircleEventRanking(int count)
    {
        // Like changeRankingView, this starts the fetch and returns without waiting for it.
        StartCoroutine(SetCircleEventRankPopup(count));
    }

    /// <summary>
    /// サークルイベントのランキングポップアップ生成
    /// </summary>
    /// <param name="count">選択した番号</param>
    private IEnumerator SetCircleEventRankPopup(int count)
    {
        //サークルイベントランキングリスト情報API処理
        ApiResult rankingCallback = null;                                                                                                   //API通信結果
        // Uses the same ranking endpoint and range parameters as the individual ranking; only the
        // popup differs.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_EVENT_RANKING_LIST, (ApiResult result) => { rankingCallback = result; }, _rankingRangeModelList[count].getParam()));
        yield return StartCoroutine(setRangeModelList(rankingCallback));
        // The popup gets two node lists: the individual ranking from this reply, and the circle
        // ranking built from the list loaded at scene open, which is not refetched here.
        yield return StartCoroutine(_eventTopPopupManager.OpenCircleRankPopup(createNodeInfoListEventRankingPopup(rankingCallback._data), 
            _eventModel.circleEventModel.createNodeInfoListCircleEventRank(circleEventRankModelList), _rankingRangeModelList, ChangeCircleEventRanking));
    }

    /// <summary>
    /// 個人ランキング取得
    /// </summary>
    /// <param name="param">APIパラメーター</param>
    private IEnumerator GetCircleEventRanking(Dictionary<string, object> param)
    {
        // Non-circle events skip the request, leaving the circle ranking list empty.
        if (_eventModel.IsCircleEventFlg)
        {
            ApiResult callback = null;                                                                                                 //API通信結果
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_CIRCLE_EVENT_RANKING_LIST,
                (ApiResult result) => { callback = result; }, param));
            // On a failed reply nothing is stored, and scene setup continues with an empty circle
            // list.
            if (callback._isSuccess)
            {
                SetCircleRankingData(callback);
            }
        }
    }

    /// <summary>
    /// 個人ランキングのデータセット
    /// </summary>
    /// <param name="callBack">ApiResult</param>
    private void SetCircleRankingData(ApiResult callBack)
    {
        {
            //イベントランキングリスト情報API処理
            List<Dictionary<string, object>> rankingCallback =
                JsonObject.GetListJsonDicForKey(callBack._data, DefsJsonKey.AccumulatedPointsEventTop.RANKING_LIST);//ランキング表示リスト取得
            // Each element under the ranking-list key is deserialized into a model and added to
            // whatever the list already holds, in reply order.
            foreach (Dictionary<string, object> json in rankingCallback)                                                    //ランキング表示リスト分の繰り返し処理開始
            {
                CircleEventRankingModel model = new CircleEventRankingModel();                                              //ランキング表示リストモデルの作成
                model.DeSerialize(json);
                circleEventRankModelList.Add(model);                                                                        //格納処理
            }
        }
    }

    /// <summary>
    /// 日間ランキングのリスト作成処理を呼ぶ
    /// </summary>
    private IEnumerator getDailyRankingList()
    {
        // Only matching events have a daily ranking; for other events the daily range list stays
        // empty.
        if (_eventModel._isMatchingEventFlg)
        {
            //日間ランキングリスト情報API処理
            Dictionary<string, object> param = new Dictionary<string, object>() {{"id", _eventId}};   //APIパラメーター作成
            ApiResult dailyRankCallback = null;                               //API通信結果
            // Like the total ranking, the first daily request sends only the event ID, and its
            // reply supplies the daily range list.
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_MATCHING_EVENT_DAILY_RANKING_LIST, (ApiResult result) => {dailyRankCallback = result;}, param));
            yield return StartCoroutine(setDailyRankRangeModelList(dailyRankCallback));
        }
        yield return true;
    }

    /// <summary>
    /// 日間の範囲選択モデルのリスト作成処理を呼ぶ
    /// </summary>
    /// <param name="callBack">ApiResult</param>
    private IEnumerator setDailyRankRangeModelList(ApiResult callBack)
    {
        //日間の順位表示リストAPI処理
        List<Dictionary<string, object>> range_list = JsonObject.GetListJsonDicForKey(callBack._data, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.DAILY_RANGE_LIST);     //ランキング表示リスト取得
        // The list is cleared even when the reply has no daily range list, so a missing key leaves
        // it empty instead of stale.
        _dailyRankRangeModelList.RemoveAll(tmp => true);                                                                                    //ランキング表示リスト初期化
        // A null result means the key was absent; skipping the loop keeps the list empty without
        // throwing.
        if(range_list != null)
        {
            foreach (Dictionary<string, object> json in range_list)                                                                      //ランキング表示リスト分の繰り返し処理開始
            {
                DailyRankRangeListModel model = new DailyRankRangeListModel();                                                                  //ランキング表示リストモデルの作成
                model.DeSerialize(json);
                _dailyRankRangeModelList.Add(model);                                                                                          //格納処理
            }
        }
        yield return true;
    }

    /// <summary>
    /// マッチングランキングを選択したマッチングランキングポップアップを開く
    /// </summary>
    /// <param name="count">選択したマッチングランキングの番号</param>
    public void changeMatchingEventRankingView(int count)
    {
        // One handler serves both the daily and the total dropdowns, so picking an index in either
        // refetches both lists.
        StartCoroutine(getMatchingRankingData(count));
    }

    /// <summary>
    /// 選択したマッチングランキングのデータを取得する
    /// </summary>
    /// <param name="count">選択したマッチングランキングの番号</param>
    private IEnumerator getMatchingRankingData(int count)
    {
        ApiResult dailyRankingCallback = null;                                                                                              //日間ランキングAPI通信結果
        ApiResult totalRankingCallback = null;                                                                                              //総合ランキングAPI通信結果
        // An index past the end of a list falls back to 0. Example: with 3 daily ranges and count
        // 5, 2 < 5 gives 0; with count 1, 2 < 1 is false, so 1 is kept.
        int dailyRangeCount = (_dailyRankRangeModelList.Count - 1) < count ? 0 : count;                                                     //日間ランキング範囲番号整形
        // This is clamped on its own, so the two lists may be shown at different indices when
        // their lengths differ.
        int totalRangeCount = (_rankingRangeModelList.Count - 1) < count ? 0 : count;                                                       //総合ランキング範囲番号整形

        //イベントランキングリスト情報API処理
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_MATCHING_EVENT_DAILY_RANKING_LIST, (ApiResult result) => {dailyRankingCallback = result;}, _dailyRankRangeModelList[dailyRangeCount].getParam()));
        // The total ranking request runs only after the daily one has finished; both replies are
        // kept for the popup.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_EVENT_RANKING_LIST, (ApiResult result) => {totalRankingCallback = result;}, _rankingRangeModelList[totalRangeCount].getParam()));
        // Both range lists are rebuilt from the new replies before the popup is built, so its
        // dropdowns match the server's current ranges.
        yield return StartCoroutine(setDailyRankRangeModelList(dailyRankingCallback));
        yield return StartCoroutine(setRangeModelList(totalRankingCallback));
        // The daily list uses the rival-style builder with daily mode on, which marks the player
        // row by a flag; the total list marks the player row by rank.
        yield return StartCoroutine(_eventTopPopupManager.openPopupMatchingRanking(
            createNodeInfoListRaivalPopup(true, dailyRankingCallback._data),            //日間ランキングデータ作成
            createNodeInfoListEventRankingPopup(totalRankingCallback._data),            //総合ランキングデータ作成
            _dailyRankRangeModelList,
            _rankingRangeModelList, 
            changeMatchingEventRankingView,                                             //日間ランキングリスト変更処理
            changeMatchingEventRankingView                                              //総合ランキングリスト変更処理
        ));
    }

    /// <summary>
    /// 挑戦者ランキングポップアップを開く処理
    /// </summary>
    private void openRivalPopup()
    {
        // Starts the rival fetch without waiting; the popup opens when the reply arrives.
        StartCoroutine(startRivalPopupOpen());
    }

    /// <summary>
    /// 挑戦者ランキングポップアップを開く処理
    /// </summary>
    private IEnumerator startRivalPopupOpen()
    {
        //挑戦者情報取得API処理
        ApiResult rivalDataCallBack = null;                                                                               //API結果保存用
        // The rival request needs only the event ID, with no range selection.
        Dictionary<string, object> param = new Dictionary<string, object>() {{"id", _eventId}};                           //APIパラメーター作成
        // The reply is read without checking whether the request succeeded before its data is used
        // to build nodes.
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_MATCHING_RAIVAL_DATA, (ApiResult result) => {rivalDataCallBack = result;}, param));//API通信

        //挑戦者ポップアップ開く処理
        _eventTopPopupManager.openPopup(AccumulatedPointsEventPopupManager.PopupType.RaivalInfo, createNodeInfoListRaivalPopup(false, rivalDataCallBack._data));
    }

    /// <summary>
    /// 再利用リストの作成処理（獲得ポイントポップアップ）
    /// </summary>
    /// <returns>作成したノード情報リスト</returns>
    NodeInfoList createNodeInfoListEventRewardPopup()
    {
        // Builds a single view holding one reward node per reward model, in the model's list
        // order.
        NodeInfoList infoList = new NodeInfoList();                                                     //ノード情報リストモデル作成
        List<NodeInfo> nodeInfoList = new List<NodeInfo>();                                             //ノード情報モデルを管理するリスト作成
        NodeInfo info = new NodeInfo();                                                                 //再利用リスト情報モデルの作成
        info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_REWARD_VIEW;   //再利用リスト情報モデルにアップデートのプレハブネームを入れる
        // An empty reward list still yields one view with no nodes.
        foreach (CreateEventRewardModel model in _eventModel._rewardModelList)                          //列挙分の繰り返し
        {
            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();                                       //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.EVENT_REWARD_NODE;                     //アップデートイベント情報ノードのプレハブのパスを入れる
            nodeData._data = model;                                                                     //アップデートイベント情報モデルを入れる
            info._nodeDataList.Add(nodeData);                                                           //リストに追加
        }
        nodeInfoList.Add(info);                                                                         //リストに追加
        infoList._nodeInfoList = nodeInfoList;                                                          //ここに管理するノード情報リストの追加
        return infoList;                                                                                //作成したノード情報モデルを渡す
    }

    /// <summary>
    /// 再利用リストの作成処理（イベントランキング報酬ポップアップ）
    /// </summary>
    /// <returns>作成したノード情報リスト</returns>
    NodeInfoList createNodeInfoListEventRankingRewardPopup()
    {
        // Each ranking tier adds two views in order: a header view with a single node, then a
        // reward view with one node per reward in that tier. Example: 3 tiers give 6 views,
        // alternating header and reward.
        NodeInfoList infoList = new NodeInfoList();                                                     //ノード情報リストモデル作成
        List<NodeInfo> nodeInfoList = new List<NodeInfo>();                                             //ノード情報モデルを管理するリスト作成
        // The tier model itself is the header node's data, and its reward list supplies the rows
        // that follow.
        foreach (CreateEventRankingRewardModel model1 in _eventModel._rankingRewardList)                //列挙分の繰り返し
        {
            NodeInfo info1 = new NodeInfo();                                                            //再利用リスト情報モデルの作成
            info1._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_HEADER_VIEW;      //再利用リスト情報モデルにアップデートのプレハブネームを入れる

            NodeInfo.NodeData nodeData1 = new NodeInfo.NodeData();                                      //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
            nodeData1._prfabName = DefsClient.NodeDataPrefabPaths.EVENT_RANKING_REWARD_HEADER_NODE;                    //アップデートイベント情報ノードのプレハブのパスを入れる
            nodeData1._data = model1;                                                                   //アップデートイベント情報モデルを入れる
            info1._nodeDataList.Add(nodeData1);                                                         //リストに追加
            nodeInfoList.Add(info1);                                                                    //リストに追加

            NodeInfo info2 = new NodeInfo();                                                            //再利用リスト情報モデルの作成
            info2._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_VIEW;         //再利用リスト情報モデルにアップデートのプレハブネームを入れる
            // A tier with no rewards still adds its header and an empty reward view.
            foreach (CreateEventRankingRewardModel.RewardModel model2 in model1._rewardModelList)       //列挙分の繰り返し
            {
                NodeInfo.NodeData nodeData2 = new NodeInfo.NodeData();                                  //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
                nodeData2._prfabName = DefsClient.NodeDataPrefabPaths.EVENT_RANKING_REWARD_NODE;        //アップデートイベント情報ノードのプレハブのパスを入れる
                nodeData2._data = model2;                                                               //アップデートイベント情報モデルを入れる
                info2._nodeDataList.Add(nodeData2);                                                     //リストに追加
            }
            nodeInfoList.Add(info2);                                                                    //リストに追加
        }
        infoList._nodeInfoList = nodeInfoList;                                                          //ここに管理するノード情報リストの追加
        return infoList;                                                                                //作成したノード情報モデルを渡す
    }

    /// <summary>
    /// 再利用リストの作成処理（ランキングポップアップ）
    /// </summary>
    /// <returns>作成したノード情報リスト</returns>
    NodeInfoList createNodeInfoListEventRankingPopup(Dictionary<string, object> json)
    {
        // Builds one view from a ranking reply: each element under "ranking_list" becomes a node.
        NodeInfoList infoList = new NodeInfoList();                                                     //ノード情報リストモデルの作成
        List<NodeInfo> nodeInfoList = new List<NodeInfo>();                                             //ノード情報モデルのリストモデル作成
        // The player's own rank comes from the "ranking" key and is compared with each entry's
        // rank below.
        int myRanking = JsonObject.GetIntegerForKey(json, "ranking");//自分のランキングを取得
        List<Dictionary<string, object>> rankings = JsonObject.GetListJsonDicForKey(json, "ranking_list");
        NodeInfo info = new NodeInfo();                                                                 //再利用リスト情報モデルの作成
        info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_VIEW;                   //再利用リスト情報モデルにアップデートのプレハブネームを入れる
        foreach (Dictionary<string, object> val in rankings)                                            //列挙分の繰り返し
        {
            CreateEventRankingModel model = new CreateEventRankingModel();                              //ランキングモデルの作成
            model.DeSerialize(val);                                                                     //データをモデルにdeseialize
            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();                                       //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
            // The player prefab is chosen by matching rank values alone, so every entry whose rank
            // equals the player's rank gets the player node.
            nodeData._prfabName = (myRanking == model._ranking)//自分と同じランキングなら違うプレハブに変更
                ? DefsClient.NodeDataPrefabPaths.EVENT_RANKING_PLAYER_NODE : DefsClient.NodeDataPrefabPaths.EVENT_RANKING_OTHER_NODE;
            nodeData._data = model;                                                                     //アップデートイベント情報モデルを入れる
            info._nodeDataList.Add(nodeData);                                                           //リストに追加
        }
        nodeInfoList.Add(info);                                                                         //リストに追加
        infoList._nodeInfoList = nodeInfoList;                                                          //ここに管理するノード情報リストの追加
        return infoList;                                                                                //作成したノード情報モデルを返す
    }

    /// <summary>
    /// 再利用リストの作成処理（日間ランキングポップアップ）
    /// </summary>
    /// <returns>作成したノード情報リスト</returns>
    NodeInfoList createNodeInfoListRaivalPopup(bool isDailyRank, Dictionary<string, object> json)
    {
        // Builds one ranking-style view from either the daily ranking list or the matching member
        // list, chosen by isDailyRank.
        NodeInfoList infoList = new NodeInfoList();                                                     //ノード情報リストモデルの作成
        List<NodeInfo> nodeInfoList = new List<NodeInfo>();                                             //ノード情報モデルのリストモデル作成
        List<Dictionary<string, object>> listJson;                                                      //マッチングメンバー一覧
        // Only the JSON key differs: true reads the daily ranking list, and false reads the member
        // list for the rival popup.
        if (isDailyRank)
        {
            listJson = JsonObject.GetListJsonDicForKey(json, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.DAILY_RANKING_LIST);//ランクインしているユーザー一覧
        }
        else
        {
            listJson = JsonObject.GetListJsonDicForKey(json, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.MATCHING_MEMBER_LIST);//ランクインしていないユーザー一覧
        }
        NodeInfo info = new NodeInfo();                                                                 //再利用リスト情報モデルの作成
        // Both modes reuse the event ranking view prefab; only the node prefabs differ from the
        // total ranking popup.
        info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_VIEW;                   //再利用リスト情報モデルにアップデートのプレハブネームを入れる
        foreach (Dictionary<string, object> val in listJson)                                            //列挙分の繰り返し
        {
            CreatMatchingRaivalModel model = new CreatMatchingRaivalModel();                            //ランキングモデルの作成
            model.DeSerialize(val);                                                                     //データをモデルにdeseialize
            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();                                       //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
            // Here the player row is marked by a flag equal to 1 in each entry, unlike the rank
            // comparison used in the total ranking.
            nodeData._prfabName = (model._mineflag == 1)//自分のデータなら違うプレハブに変更
                ? DefsClient.NodeDataPrefabPaths.MATCHING_RANKING_PLAYER_NODE : DefsClient.NodeDataPrefabPaths.MATCHING_RANKING_OTHER_NODE;
            nodeData._data = model;                                                                     //アップデートイベント情報モデルを入れる
            info._nodeDataList.Add(nodeData);                                                           //リストに追加
        }
        nodeInfoList.Add(info);                                                                         //リストに追加
        infoList._nodeInfoList = nodeInfoList;                                                          //ここに管理するノード情報リストの追加
        return infoList;                                                                                //作成したノード情報モデルを返す
    }

    /// <summary>
    /// 再利用リストの作成処理（限定品確認ポップアップ）
    /// </summary>
    /// <returns>作成したノード情報リスト</returns>
    NodeInfoList createNodeInfoListCautionStatement()
    {
        //改行予約の文字列分割
        string[] lineFeedCodeStrings = StringRelation.splitLineFeedCode(_eventModel._noticeText);
        // Nodes are appended straight into this list's own node-info list, with no separate list
        // built first.
        NodeInfoList infoList = new NodeInfoList();                                                     //ノード情報リストモデルの作成
        // The notice text is first split at its line-feed markers; each piece is then cut into
        // chunks no wider than the terms-text width.
        foreach (string lineText in lineFeedCodeStrings)                                                //1文ごとに繰り返し
        {
            //文字列の文字数で区切る
            List<string> subString = StringRelation.substringAtCount(lineText, Defs.StringWidthMaxSize.CreatTermsText, 0);
            // Each chunk becomes its own view holding a single text node. Example: a notice with
            // two lines, where the second needs two chunks, gives three views.
            foreach (string str in subString)
            {
                CreateTextModel textModel = new CreateTextModel();                                      //テキスト作成用モデル
                // The chunk is first turned into popup text markup, and the text model is then
                // filled from that result.
                textModel.DeSerialize(CreateText.createPopupText(str));                                 //テキストタグ作成
                NodeInfo.NodeData nodeData = new NodeInfo.NodeData();                                   //再利用リスト情報の列挙分の、アップデートノード情報を入れるモデルを作成
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;                              //アップデートイベント情報ノードのプレハブのパスを入れる
                nodeData._data = textModel;                                                             //アップデートイベント情報モデルを入れる

                NodeInfo info = new NodeInfo();                                                         //再利用リスト情報モデルの作成
                info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_SUPPORT_TEXT_VIEW; //再利用リスト情報モデルにアップデートのプレハブネームを入れる
                info._nodeDataList.Add(nodeData);                                                       //リストに追加
                infoList._nodeInfoList.Add(info);                                                       //ここに管理するノード情報リストの追加
            }
        }
        return infoList;                                                                                //作成したノード情報モデルを渡す
    }

    #region フラッピーサーカス

    /// <summary>
    /// Stores the model's flappy event ID in a shared static cache and then pushes the flappy event
    /// top scene, so that scene can read the ID.
    /// </summary>
    private void changeFlappyCircusScene()
    {
        // The ID comes from the event-info model, not from the unused -1 field above.
        CacheInstance.eventId = _eventModel._flappyEventId;                                             //フラッピーイベントギミック再生用イベントIDのセット
        // The scene is pushed only after the ID is set, so the next scene never reads a stale
        // value.
        SceneManager.Instance.pushScene(SceneManager.Scenes.FlappyEventTop);                            //フラッピーイベントトップ画面へ遷移
    }

    #endregion フラッピーサーカス

}
