/*
 * Stores the quest selection data and relays user actions between views. The Fetch methods parse
 * an API result, or a parent entry the user chose, into arrays that the matching Get methods
 * return. The change and Update methods push values into UniRx subjects. Each subject is created
 * lazily by its AsObservable method, and each push checks for null, so a push made before anyone
 * has asked for that observable is dropped. The chosen tab is kept in the Cache under
 * START_QUEST_VIEW, where FetchQuestInfos and updateQuestTypeInternal read it back.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.QuestSelection
{
    //! クエストのモデル
    public class QuestModel
    {
        /// <summary>
        /// Current tab. It is written by FetchQuestInfos and UpdateQuestType, and overwritten from
        /// the cache by updateQuestTypeInternal.
        /// </summary>
        SelectionType _type;
        QuestListType _listType = QuestListType.ChapterList;
        /// <summary>
        /// Event ID taken from open_event_id in the quest list response.
        /// </summary>
        int _eventId;
        /// <summary>
        /// Starts empty and is replaced by the BANNER_ASSET string in FetchQuestInfos.
        /// </summary>
        string _bannerAsset = string.Empty;

        // クエスト章情報のリスト
        QuestInfo[] normalChapterQuestList = new QuestInfo[0];

        // イベント
        EventInfo[] _eventChapterList = new EventInfo[0];

        // 救援
        RivalInfo[] _rivalInfoList = new RivalInfo[0];

        // セクションのリスト
        QuestSectionInfo[] _sectionList = new QuestSectionInfo[0];

        // イベントのセクションリスト
        QuestSectionInfo[] _eventQuestList = new QuestSectionInfo[0];

        // 難易度リスト
        EventDifficultyInfo[] _difficultyList = new EventDifficultyInfo[0];

        // サブジェクト
        #region
        // 難易度リストの更新
        Subject<QuestListType> _upDateDifficultyView;
		// リストタイプの更新
		Subject<QuestListType> _upDateSectionView;
		// 通常クエストは"QUEST"、イベントクエストは"EVENT"
		Subject<SelectionType> _onChangeTab;

        // 救援のリスト遷移
        Subject<SelectionType> _onChangeRivalList;

        // 戻るボタンが押されたとき
        Subject<QuestListType> _changeToBeforeList;

        // NEXTが押されたとき
        Subject<QuestInfo> _changeToQuestNextList;
        /// <summary>
        /// Emits the chosen event so the view can open its difficulty level.
        /// </summary>
        Subject<EventInfo> _changeToEventNextList;
        /// <summary>
        /// Emits the chosen difficulty so the view can open its section list.
        /// </summary>
        Subject<EventDifficultyInfo> _changeToDifficultyNextList;

        // クエストをクリックしたとき
        Subject<QuestSectionInfo> _changeSceneToQuest;

        // 救援をクリックしたとき
        Subject<RivalInfo> _changeSceneToRaid;

        // タイトルビューの更新
        Subject<SelectionType> _onUpdateTabView;
        #endregion

        //! クエストタイプ
        public SelectionType _Type { get { return _type; } }

        // 現在のリストタイプ
        public QuestListType _ListType { get { return _listType; } }

        public int _EventId { get { return _eventId; } }

        /// <summary>
        /// Set from open_comm_event_id. Unlike the neighbouring properties, it is an auto property
        /// with a private setter and no backing field.
        /// </summary>
        public int _CommunicationEventId { private set; get; }

        public string _BannerAsset { get { return _bannerAsset; } }

        // msgpackのフェッチ
        public void FetchQuestInfos(ApiResult result)
        {
            // 章情報の取得
            normalChapterQuestList = createQuestList(result);

            // 章リストのキャッシュ
            object keepQuestType = Cache.getInstance().get(DefsCache.Quest.START_QUEST_VIEW);

            // Read from the top-level data, not from the NORMAL_QUEST sub-dictionary that
            // createQuestList reads.
            _bannerAsset = JsonObject.GetStringForKey(result._data, DefsJsonKey.GetQuestList.BANNER_ASSET);

            // Restores the tab that UpdateQuestType saved, and falls back to NormalQuest when the
            // cache holds nothing. The cast requires the cached object to be a boxed
            // SelectionType.
            _type = (keepQuestType == null) ? SelectionType.NormalQuest : (SelectionType)keepQuestType;

            _eventId = JsonObject.GetIntegerForKey(result._data, "open_event_id");

            _CommunicationEventId = JsonObject.GetIntegerForKey(result._data, "open_comm_event_id");
        }

        /// <summary>
        /// Replaces only the event chapters; the normal chapters, banner and tab stay as
        /// FetchQuestInfos set them.
        /// </summary>
        public void FetchEventChapterInfos(ApiResult result)
        {
            //イベント章情報を格納
            _eventChapterList = createEventList(result);

        }

        /// <summary>
        /// Parses the chosen chapter's stage list. Until this runs, GetQuestSectionInfos returns
        /// the previous chapter's sections, or an empty array.
        /// </summary>
        public void FetchQuestSectionInfos(QuestInfo info)
        {
            _sectionList = createSectionList(info);
        }

        /// <summary>
        /// Uses the EventDifficultyInfo overload, so event sections go into _eventQuestList and
        /// never overwrite the normal sections in _sectionList.
        /// </summary>
        public void FetchEventSectionInfos(EventDifficultyInfo info)
        {
            _eventQuestList = createSectionList(info);
        }

        /// <summary>
        /// Difficulties come from the chosen EventInfo that is already held, not from a new API
        /// result.
        /// </summary>
        public void FetchEventDifficultyInfos(EventInfo info)
        {
            _difficultyList = createDifficultyList(info);
        }

        public void FetchRivalInfos(ApiResult result)
        {
            _rivalInfoList = createRivalList(result);
        }

        public QuestInfo[] GetQuestChapterInfos()
        {
            // The stored array itself is returned, so a caller that changes its elements changes
            // the model's copy too.
            return normalChapterQuestList;
        }

        public QuestSectionInfo[] GetQuestSectionInfos()
        {
            return _sectionList;
        }

        public QuestSectionInfo[] GetEventSectionInfos()
        {
            return _eventQuestList;
        }

        public EventDifficultyInfo[] GetDifficultyInfos()
        {
            return _difficultyList;
        }

        public EventInfo[] GetEventChapterInfos()
        {
            return _eventChapterList;
        }

        public RivalInfo[] GetRivalInfos()
        {
            return _rivalInfoList;
        }

        /// <summary>
        /// 救援クエスト一覧情報をモデルに格納
        /// </summary>
        /// <returns>The rival list.</returns>
        /// <param name="result">Result.</param>
        RivalInfo[] createRivalList(ApiResult result)
        {
            // 格納のコンテナ
            List<RivalInfo> rivalConteiner = new List<RivalInfo>();

            // 一時格納のリスト
            List<Dictionary<string, object>> RivalAuxList = new List<Dictionary<string, object>>();
            // The helper's result for request_list replaces the empty list created just above.
            RivalAuxList = JsonObject.GetListJsonDicForKey(result._data, "request_list");

            // シリアライズをしながらコンテナにもづめ
            foreach (Dictionary<string, object> aux in RivalAuxList)
            {
                RivalInfo info = new RivalInfo();
                info.DeSerialize(aux);
                // Each entry is stamped with this response's server time as a string, because
                // DeSerialize never sets _accsess_time.
                info._accsess_time = result._serverTime.ToString();
                rivalConteiner.Add(info);
            }
            return rivalConteiner.ToArray();
        }

        /// <summary>
        /// クエスト一覧情報をモデルに格納
        /// </summary>
        /// <param name="result">fetch = ApiRequestでPARSEしたレスポンスのこと</param>
        QuestInfo[] createQuestList(ApiResult result)
        {
            List<QuestInfo> questContainer = new List<QuestInfo>();

            var jsonObj = new Dictionary<string, object>();
            // Normal chapters are nested twice, first under NORMAL_QUEST and then under
            // QUEST_LIST; events sit in a single list directly under SPECIAL_QUEST.
            jsonObj = JsonObject.GetJsonDicForKey(result._data, DefsJsonKey.GetQuestList.NORMAL_QUEST);

            // jsonObj以下にquest_listが存在するか
            var stageInfo = new List<Dictionary<string, object>>();
            stageInfo = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GetQuestList.QUEST_LIST);

            // QuestJsonsのコンテナにquest_listのデータをもづめ
            foreach (var aux in stageInfo)
            {
                // One QuestInfo per element, in the order the response lists them.
                QuestInfo info = new QuestInfo();
                var parseToDic = aux as Dictionary<string, object>;
                info.DeSerialize(parseToDic);
                questContainer.Add(info);
            }

            return questContainer.ToArray();
        }

        /// <summary>
        /// イベントクエスト一覧情報をモデルに格納
        /// </summary>
        /// <param name="result">fetch = ApiRequestでPARSEしたレスポンスのこと</param>
        EventInfo[] createEventList(ApiResult result)
        {
            List<EventInfo> eventContainer = new List<EventInfo>();

            // One EventInfo is made per element of the SPECIAL_QUEST list, keeping the response
            // order.
            var eventInfos = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.GetQuestList.SPECIAL_QUEST);

            // EventQuestJson配列にquest_listを格納
            foreach (var info in eventInfos)
            {
                EventInfo eventInfo = new EventInfo();
                var parsedToDic = info as Dictionary<string, object>;
                eventInfo.DeSerialize(parsedToDic);
                eventContainer.Add(eventInfo);
            }

            return eventContainer.ToArray();
        }

        /// <summary>
        /// フェッチしたjsonをdeserializeしてEventDifficult情報をDifficultyInfo配列に格納
        /// </summary>
        /// <returns>The difficult list.</returns>
        /// <param name="info">Info.</param>
        EventDifficultyInfo[] createDifficultyList(EventInfo info)
        {
            List<EventDifficultyInfo> difficultyConteiner = new List<EventDifficultyInfo>();

            var difficultyList = info._difficultyList;
            // An event with no difficulty list yields an empty array rather than null.
            if (difficultyList != null)
            {
                foreach (var difficult in difficultyList)
                {
                    EventDifficultyInfo difficultyData = new EventDifficultyInfo();
                    // An element that is not a dictionary becomes null here and is passed on to
                    // DeSerialize as null.
                    var difficultData = difficult as Dictionary<string, object>;
                    difficultyData.DeSerialize(difficultData);
                    difficultyConteiner.Add(difficultyData);
                }
            }
            return difficultyConteiner.ToArray();
        }

        /// <summary>
        /// クエスト一覧の情報をフェッチしたjsonをdeserializeして章情報をStageInfoの配列に格納
        /// </summary>
        /// <returns>The section list.</returns>
        /// <param name="info">Info.</param>
        QuestSectionInfo[] createSectionList(QuestInfo info)
        {
            List<QuestSectionInfo> sectionContainer = new List<QuestSectionInfo>();

            var stageList = info._stageList;
            // Same null guard as the difficulty list: a chapter without stages gives zero
            // sections.
            if (stageList != null)
            {   
                foreach (var stage in stageList)
                {
                    QuestSectionInfo stageData = new QuestSectionInfo();
                    var stageAux = stage as Dictionary<string, object>;
                    stageData.DeSerialize(stageAux);
                    sectionContainer.Add(stageData);
                }
            }
            return sectionContainer.ToArray();
        }

        /// <summary>
        /// イベントクエスト一覧の情報をフェッチしたjsonをdeserializeして章情報をStageInfoの配列に格納
        /// </summary>
        /// <returns>The section list.</returns>
        /// <param name="info">Info.</param>
        QuestSectionInfo[] createSectionList(EventDifficultyInfo info)
        {
            // Same steps as the QuestInfo overload, but it reads the stage list of an event
            // difficulty.
            List<QuestSectionInfo> sectionContainer = new List<QuestSectionInfo>();

            var stageList = info._stageList;
            if (stageList != null)
            {
                foreach (var stage in stageList)
                {
                    QuestSectionInfo stageData = new QuestSectionInfo();
                    var stageAux = stage as Dictionary<string, object>;
                    stageData.DeSerialize(stageAux);
                    sectionContainer.Add(stageData);
                }
            }
            return sectionContainer.ToArray();
        }

        /// <summary>
        /// クエストタイプの初期化
        /// </summary>
        public void initializeQuestType()
        {
            // Reads the tab back from the cache and announces it; unlike UpdateQuestType, it does
            // not write to the cache.
            updateQuestTypeInternal();
        }

        public void initializeDifficultyView()
        {
            UpdateDifficultyView();
        }

        public void initializeSectionView(QuestListType type)
        {
            UpdateSectionView(type);
        }

        //! クエストタイプを変更
        public void UpdateQuestType(SelectionType selection)
        {
            // The value is assigned and cached before the internal update, which then reads it
            // back and emits it. For example, UpdateQuestType(Rival) stores Rival, pushes Rival to
            // the rival-list subject and then to the tab-view subject.
            _type = selection;
            // キャッシュに画面情報を格納
            Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, _type);

            updateQuestTypeInternal();
        }

        //! クエストリストの切り替えタイプを変更する
        public void UpdateSectionView(QuestListType type)
        {
            // With no subscriber the subject is still null, and the request is dropped.
            if (_upDateSectionView != null)
                _upDateSectionView.OnNext(type);
        }

        //! 難易度リスト切り替えに指示を出す
        public void UpdateDifficultyView()
        {
            if (_upDateDifficultyView != null)
            {
                // Always emits Difficulty, whatever list is currently shown.
                QuestListType type = QuestListType.Difficulty;
                _upDateDifficultyView.OnNext(type);
            }
        }

        //! 内部用
        void updateQuestTypeInternal()
        {
            // _type is overwritten with the cached value, so the cache, not any earlier
            // assignment, decides which subjects fire.
            _type = Cache.getInstance().get<SelectionType>(DefsCache.Quest.START_QUEST_VIEW);
            switch (_type)
            {
                // NormalQuest and EventQuest both go to the tab subject, where subscribers tell
                // them apart by the value.
                case SelectionType.NormalQuest:
                    if (_onChangeTab != null)
                        _onChangeTab.OnNext(_type);
                    break;

                case SelectionType.EventQuest:
                    if (_onChangeTab != null)
                        _onChangeTab.OnNext(_type);
                    break;

                // Rival goes to the rival-list subject instead. A value outside these three cases
                // emits nothing in the switch.
                case SelectionType.Rival:
                    if (_onChangeRivalList != null)
                        _onChangeRivalList.OnNext(_type);
                    break;
            }

            // The tab-view subject is notified on every call, including for values the switch
            // ignores.
            if (_onUpdateTabView != null)
                _onUpdateTabView.OnNext(_type);
        }

        //! クエストタイプを変更(前のリスト)
        public void changeBeforeList(QuestListType type)
        {
            if (_changeToBeforeList != null)
                _changeToBeforeList.OnNext(type);
        }

        //! クエストタイプを変更(次のリスト)
        public void changeQuestNextList(QuestInfo info)
        {
            if (_changeToQuestNextList != null)
                _changeToQuestNextList.OnNext(info);
        }

        //! クエストタイプを変更(次のリスト)
        public void changeEventNextList(EventInfo info)
        {
            if (_changeToEventNextList != null)
                _changeToEventNextList.OnNext(info);
        }

        //! イベントクエストの難易度選択画面に遷移
        public void changeDifficultyNextList(EventDifficultyInfo info)
        {
            if (_changeToDifficultyNextList != null)
                _changeToDifficultyNextList.OnNext(info);
        }

        //! クエストを選択したとき
        public void changeScene(QuestSectionInfo info)
        {
            if (_changeSceneToQuest != null)
                _changeSceneToQuest.OnNext(info);
        }

        //! 救援を選択したとき
        public void changeSceneToRaid(RivalInfo info)
        {
            if (_changeSceneToRaid != null)
                _changeSceneToRaid.OnNext(info);
        }

        /// <summary>
        /// 難易度リストの切り替えのObserver
        /// </summary>
        /// <returns>The update difficulty view as observable.</returns>
        public IObservable<QuestListType> OnUpdateDifficultyViewAsObservable()
        {
            // Creates the subject on the first request and returns that same instance afterwards,
            // so all subscribers share it, and UpdateDifficultyView starts emitting only after
            // this has run.
            return _upDateDifficultyView ?? (_upDateDifficultyView = new Subject<QuestListType>());
        }

        /// <summary>
        /// セクションリストの切り替えのObserver
        /// </summary>
        /// <returns>The update section view as observable.</returns>
        public IObservable<QuestListType> OnUpdateSectionViewAsObservable()
        {
            return _upDateSectionView ?? (_upDateSectionView = new Subject<QuestListType>());
        }

        /// <summary>
        /// クエスト、イベントの切り替えのObserver
        /// </summary>
        /// <returns>The update quest type as observable.</returns>
        public IObservable<SelectionType> OnUpdateQuestTypeAsObservable()
        {
            // Shared by the NormalQuest and EventQuest switches in updateQuestTypeInternal.
            return _onChangeTab ?? (_onChangeTab = new Subject<SelectionType>());
        }

        public IObservable<SelectionType> OnUpdateTabAsObservable()
        {
            // Receives every tab value that updateQuestTypeInternal emits, Rival included.
            return _onUpdateTabView ?? (_onUpdateTabView = new Subject<SelectionType>());
        }

        /// <summary>
        /// 画面遷移タイプの切り替えのObserver
        /// </summary>
        /// <returns>The update rival type as observable.</returns>
        public IObservable<SelectionType> OnUpdateRivalTypeAsObservable()
        {
            // Only the Rival case of updateQuestTypeInternal pushes into this subject.
            return _onChangeRivalList ?? (_onChangeRivalList = new Subject<SelectionType>());
        }

        /// <summary>
        /// クエストを押下したときのObserver
        /// </summary>
        /// <returns>The click quest as observable.</returns>
        public IObservable<QuestSectionInfo> OnClickQuestAsObservable()
        {
            // Fed by changeScene when a quest section is chosen.
            return _changeSceneToQuest ?? (_changeSceneToQuest = new Subject<QuestSectionInfo>());
        }

        /// <summary>
        /// リストを戻すときのObserver
        /// </summary>
        /// <returns>The click before list as observable.</returns>
        public IObservable<QuestListType> OnClickBeforeListAsObservable()
        {
            return _changeToBeforeList ?? (_changeToBeforeList = new Subject<QuestListType>());
        }

        /// <summary>
        /// クエスト章にアクセスしたときのObserver
        /// </summary>
        /// <returns>The click quest next list as observable.</returns>
        public IObservable<QuestInfo> OnClickQuestNextListAsObservable()
        {
            return _changeToQuestNextList ?? (_changeToQuestNextList = new Subject<QuestInfo>());
        }

        /// <summary>
        /// イベントにアクセスしたときのObserver
        /// </summary>
        /// <returns>The click event next list as observable.</returns>
        public IObservable<EventInfo> OnClickEventNextListAsObservable()
        {
            return _changeToEventNextList ?? (_changeToEventNextList = new Subject<EventInfo>());
        }

        /// <summary>
        /// イベントクエストの難易度選択を押したときのObserver
        /// </summary>
        /// <returns>The click difficulty next list as observable.</returns>
        public IObservable<EventDifficultyInfo> OnClickDifficultyNextListAsObservable()
        {
            return _changeToDifficultyNextList ?? (_changeToDifficultyNextList = new Subject<EventDifficultyInfo>());
        }

        /// <summary>
        /// レイドクエストを押下したときのObserver
        /// </summary>
        /// <returns>The click raid as observable.</returns>
        public IObservable<RivalInfo> OnClickRaidAsObservable()
        {
            // Fed by changeSceneToRaid when a rescue entry is chosen.
            return _changeSceneToRaid ?? (_changeSceneToRaid = new Subject<RivalInfo>());
        }
    }
}
