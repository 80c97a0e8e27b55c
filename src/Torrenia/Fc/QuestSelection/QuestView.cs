/*
 * Runs the quest selection screen. It has three tabs: normal quests, event quests and rival (raid)
 * battles. Normal quests drill down from chapter to section, and event quests from event chapter
 * to difficulty to section. setModel fetches the quest and raid lists from the server, fills the
 * model, loads banners and initializes the five scroll views in order. After that, model events
 * such as tab changes, next and back list clicks and raid or stage picks reach handlers here,
 * which slide views in and out. _nowType and _nowListType record the current tab and list level.
 * _isRaidBoss and the two time fields drive a countdown that Update advances every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Extensions;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.QuestSelection{
    public class QuestView : MonoBehaviour {

        [SerializeField] private Navigation _objNavigation;
        [SerializeField] private Image _alertImage;
        [SerializeField] private Text _alertText;
        [SerializeField] private Text _limitText;
        [SerializeField] private Text _limitTime;
        [SerializeField] private Image _RivalBadge;
        [SerializeField] private Text _RivalBadgeText;
        [SerializeField] private ButtonExtension _normalQuestButton;
        [SerializeField] private Text _normalQuestText;
        [SerializeField] private ButtonExtension _rivalButton;
        [SerializeField] private Text _rivalText;
        [SerializeField] private ButtonExtension _specialQuestButton;
        [SerializeField] private Text _specialQuestText;
        [SerializeField] private Button _changeSceneEventTop;
        [SerializeField] private Button _changeRivalHistry;
        [SerializeField] private QuestScrollView _questScrollView;
        [SerializeField] private SectionScrollView _sectionScrollView;
        [SerializeField] private EventScrollView _eventChapterScrollView;
        [SerializeField] private DifficultyScrollView _difficultyScrollView;
        [SerializeField] private RivalScrollView _rivalScrollView;
        private QuestModel _model;
        /// <summary>
        /// This is the current tab. backBeforeList reads it to decide whether leaving a section
        /// returns to chapters or to difficulties, and onUpdateTab reads it to pick the slide side
        /// when the Rival tab opens.
        /// </summary>
        SelectionType _nowType;
        /// <summary>
        /// This is the list level currently on screen. It is passed to the section and difficulty
        /// setup methods.
        /// </summary>
        QuestListType _nowListType = QuestListType.ChapterList;

        /// <summary>
        /// While this is true, Update advances the raid countdown. _updateLimitTime holds the raid
        /// end. _updateCurrentTime holds the server time, moved forward by each frame's delta.
        /// </summary>
        bool _isRaidBoss = false;
        DateTime _updateLimitTime = default(DateTime);
        DateTime _updateCurrentTime = default(DateTime);

        public void initialize() {
            // These listeners use _model, so setModel needs to have set it before the buttons are
            // pressed.
            _normalQuestButton.Button.onClick.AddListener(() =>
            {
                // Tab presses are ignored while the rival list animation is playing.
                if( _rivalScrollView.isPlayAnimation() == false ) {
                    _objNavigation.setSerifFromQuest(SelectionType.NormalQuest, false);
                    _model.UpdateQuestType(SelectionType.NormalQuest);
                }
            });
            _specialQuestButton.Button.onClick.AddListener(() =>
            {
                if( _rivalScrollView.isPlayAnimation() == false ) {
                    _objNavigation.setSerifFromQuest(SelectionType.EventQuest, false);
                    _model.UpdateQuestType(SelectionType.EventQuest);
                }
            });
            _rivalButton.Button.onClick.AddListener(() =>
            {
                // The rival tab first reloads the raid list from the server, and only then
                // switches; see getRivalList.
                StartCoroutine(getRivalList());
            });
            _changeSceneEventTop.onClick.AddListener(changeEventTop);
            _changeRivalHistry.onClick.AddListener(changeRivalHistry);
        }

        public IEnumerator setModel(QuestModel model) {
            _model = model;
            // The tutorial filter setup is awaited before anything else. userInformationApi below
            // is started but not awaited.
            yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
            StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());
            // These subscriptions exist before initializeQuestType runs below, so any tab update
            // it raises is handled by onUpdateTab.
            _model.OnUpdateTabAsObservable().Subscribe(x => {
                onUpdateTab(x);
            }).AddTo(this);
            _model.OnClickQuestNextListAsObservable().Subscribe(changeQuestNextList).AddTo(this);
            _model.OnClickEventNextListAsObservable().Subscribe(changeEventNextList).AddTo(this);
            _model.OnClickDifficultyNextListAsObservable().Subscribe(changeDifficultyNextList).AddTo(this);
            _model.OnClickBeforeListAsObservable().Subscribe(backBeforeList).AddTo(this);
            _model.OnClickRaidAsObservable().Subscribe(x => {
                selectRival(x);
            }).AddTo(this);
            _model.OnClickQuestAsObservable().Subscribe(x => {
                selectStage(x);
            }).AddTo(this);
            ApiResult apiresult = null;
            ApiResult apiresult2 = null;
            // The two requests run one after the other. Each result arrives through its callback
            // and is read only after its coroutine has finished. The quest list result feeds both
            // the quest infos and the event chapter infos.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_QUEST_LIST, response => apiresult = response));
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_REQUEST_RAID_BATTLE_LIST, response => apiresult2 = response));
            _model.FetchQuestInfos(apiresult);
            _model.FetchRivalInfos(apiresult2);
            _model.FetchEventChapterInfos(apiresult);
            // The order is: fill the model, load the banners, set the raid alert, then initialize
            // each scroll view. Each step is awaited through ToYieldInstruction.
            yield return StartCoroutine(QuestBannerLoadAssetBundle());
            setRivalAlert(apiresult2);
            yield return _rivalScrollView.Initialize(_model).ToYieldInstruction();
            yield return _questScrollView.Initialize(_model).ToYieldInstruction();
            yield return _sectionScrollView.Initialize(_model).ToYieldInstruction();
            yield return _eventChapterScrollView.Initialize(_model).ToYieldInstruction();
            yield return _difficultyScrollView.Initialize(_model).ToYieldInstruction();

            _model.initializeQuestType();
            _objNavigation.setSerifFromQuest(_model._Type, true);

            // The event-top button appears if either event id is non-zero. changeEventTop gives
            // the communication event priority.
            bool isEnableEvent = _model._EventId != 0 || _model._CommunicationEventId != 0;
            _changeSceneEventTop.gameObject.SetActive(isEnableEvent);
        }

        IEnumerator QuestBannerLoadAssetBundle(){
            yield return StartCoroutine(CommonObject.Instance._QuestBannerAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.QuestSelectBanner, _model)); // メインクエスト選択用アセットバンドル
        }

        /// <summary>
        /// Reads "request_list" from the raid response. The badge shows the number of entries, and
        /// only the first entry decides the alert. When that entry's _raid_battle_type is 0, the
        /// countdown starts. For example, an end of 12:30:00 and a server time of 12:00:00 first
        /// display as "00:30:00", and Update reformats the text each frame after that. The
        /// IS_APPEAR_RAIDBOSS cache flag mirrors whether the alert is shown.
        /// </summary>
        void setRivalAlert(ApiResult apiresult){
            var requestlistarray = new List<Dictionary<string, object>>();
            requestlistarray = JsonObject.GetListJsonDicForKey(apiresult._data, "request_list");

            if(requestlistarray.Count > 0){
                _RivalBadge.gameObject.SetActive(true);
                _RivalBadgeText.text = requestlistarray.Count.ToString();
                var firstdata = new RivalInfo();
                firstdata.DeSerialize(requestlistarray[0]);
                // The server time is stored as a string and parsed again below, so its text form
                // must be accepted by DateTime.Parse, just as _end_raid_time must be.
                firstdata._accsess_time = apiresult._serverTime.ToString();
                if(firstdata._raid_battle_type == 0){
                    var endtime = DateTime.Parse(firstdata._end_raid_time);
                    var servertime = DateTime.Parse(firstdata._accsess_time);
                    var time = endtime - servertime;
                    _updateLimitTime = endtime;
                    _updateCurrentTime = servertime;
                    _isRaidBoss = true;
                    _limitTime.text = string.Format("{0}", time);
                    _limitText.text = "残り時間";
                    _alertText.text = firstdata._raid_battle_title;
                    _alertImage.gameObject.SetActive(true);
                    Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, true);
                }else{
                    _alertImage.gameObject.SetActive(false);
                    _isRaidBoss = false;
                    Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, false);
                }
            }else{
                _isRaidBoss = false;
                _RivalBadge.gameObject.SetActive(false);
                _alertImage.gameObject.SetActive(false);
                Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, false);
            }
        }

        /// <summary>
        /// The section comes from a quest chapter, so a fresh, empty EventDifficultyInfo fills the
        /// event argument of setBackButton.
        /// </summary>
        public void setQuestSectionModel(QuestInfo info, QuestListType type) {
            var tmp = new EventDifficultyInfo();
            _model.FetchQuestSectionInfos(info);
            _model.initializeSectionView(type);
            _sectionScrollView.setBackButton(info, tmp);
        }

        /// <summary>
        /// This mirrors setQuestSectionModel: the section comes from an event difficulty, so an
        /// empty QuestInfo fills the quest argument.
        /// </summary>
        public void setEventSectionModel(EventDifficultyInfo info, QuestListType type) {
            var tmp = new QuestInfo();
            _model.FetchEventSectionInfos(info);
            _model.initializeSectionView(type);
            _sectionScrollView.setBackButton(tmp, info);
        }

        public void setDifficultyModel(EventInfo info, QuestListType type) {
            _model.FetchEventDifficultyInfos(info);
            _model.initializeDifficultyView();
            _difficultyScrollView.setBackButton(info);
        }

        /// <summary>
        /// The bool passed to nowSelectOutSide and moveInSide selects a side. Views not being shown
        /// are parked on the side given by flag, and the incoming view enters from the other side.
        /// The default case resets the state but moves no view.
        /// </summary>
        void onUpdateTab(SelectionType type) {
            if( _rivalScrollView.isPlayAnimation() == false ) {
                bool flag = true;
                switch (type) {
                case SelectionType.NormalQuest:
                    flag = false;
                    // The chapter list enters with false only when it was already the current
                    // list, and with true otherwise.
                    _questScrollView.moveInSide((_nowListType == QuestListType.ChapterList) ?  false : true);
                    _eventChapterScrollView.nowSelectOutSide(flag);
                    _difficultyScrollView.nowSelectOutSide(flag);
                    _sectionScrollView.nowSelectOutSide(flag);
                    _rivalScrollView.nowSelectOutSide(flag);
                    _nowListType = QuestListType.ChapterList;
                    _nowType = SelectionType.NormalQuest;
                    break;
                case SelectionType.EventQuest:
                    flag = true;
                    _eventChapterScrollView.moveInSide((flag == false));
                    _questScrollView.nowSelectOutSide(flag);
                    _difficultyScrollView.nowSelectOutSide(flag);
                    _sectionScrollView.nowSelectOutSide(flag);
                    _rivalScrollView.nowSelectOutSide(flag);
                    _nowListType = QuestListType.EventChapter;
                    _nowType = SelectionType.EventQuest;
                    break;
                case SelectionType.Rival:
                    // Coming from NormalQuest, flag is true: the other views park with true and
                    // the rival list enters with false. Coming from any other tab, the sides are
                    // reversed.
                    flag = (_nowType == SelectionType.NormalQuest ) ?  true : false;
                    _rivalScrollView.moveInSide((flag == false));
                    _questScrollView.nowSelectOutSide(flag);
                    _eventChapterScrollView.nowSelectOutSide(flag);
                    _difficultyScrollView.nowSelectOutSide(flag);
                    _sectionScrollView.nowSelectOutSide(flag);
                    _nowListType = QuestListType.Rival;
                    _nowType = SelectionType.Rival;
                    break;
                default:
                    _nowListType = QuestListType.ChapterList;
                    _nowType = SelectionType.NormalQuest;
                    break;
                }
                // The selected tab's button becomes non-interactable and the other two become
                // interactable again. The text argument is not used by changeTabButton.
                changeTabButton(_normalQuestButton.Button, _normalQuestText, ( (type == SelectionType.NormalQuest) == false ) );
                changeTabButton(_specialQuestButton.Button, _specialQuestText, ( (type == SelectionType.EventQuest) == false ) );
                changeTabButton(_rivalButton.Button, _rivalText, ( (type == SelectionType.Rival) == false ) );
            }
        }

        void changeTabButton(Button button, Text text, bool isSetActive) {
            button.interactable = isSetActive;
        }

        /// <summary>
        /// The model and the alert are refreshed even while an animation plays. Only the tab switch
        /// is skipped in that case.
        /// </summary>
        IEnumerator getRivalList(){
            ApiResult apiresult = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_REQUEST_RAID_BATTLE_LIST, response => apiresult = response));
            _model.FetchRivalInfos(apiresult);
            setRivalAlert(apiresult);
            if( _rivalScrollView.isPlayAnimation() == false ) {
                _objNavigation.setSerifFromQuest(SelectionType.Rival, false);
                _model.UpdateQuestType(SelectionType.Rival);
            }
        }

        /// <summary>
        /// Refreshes only the alert, not the model's rival list.
        /// </summary>
        IEnumerator isRival(){
            ApiResult apiresult = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_REQUEST_RAID_BATTLE_LIST, response => apiresult = response));
            setRivalAlert(apiresult);
        }

        /// <summary>
        /// Going back reverses the forward slides. The outgoing view moves out with false and the
        /// incoming view moves in with true. List types other than Section and Difficulty do
        /// nothing here.
        /// </summary>
        public void backBeforeList(QuestListType type){
            if( _rivalScrollView.isPlayAnimation() == false ) {
                switch (type){
                case QuestListType.Section:
                    // A section is reached from chapters on the normal tab and from difficulties
                    // otherwise, so _nowType chooses which list returns.
                    if(_nowType == SelectionType.NormalQuest){
                        _sectionScrollView.moveOutSide(false);
                        _questScrollView.moveInSide(true);
                        _nowListType = QuestListType.ChapterList;
                    }else{
                        _sectionScrollView.moveOutSide(false);
                        _difficultyScrollView.moveInSide(true);
                        _nowListType = QuestListType.Difficulty;
                    }
                    break;
                case QuestListType.Difficulty:
                    _difficultyScrollView.moveOutSide(false);
                    _eventChapterScrollView.moveInSide(true);
                    _nowListType = QuestListType.EventChapter;
                    break;
                }
            }
        }

        void changeQuestNextList(QuestInfo info) {
            if( _rivalScrollView.isPlayAnimation() == false ) {
                // The section data is loaded into the model before the slides start.
                setQuestSectionModel(info, _nowListType);
                _questScrollView.moveOutSide(true);
                _sectionScrollView.moveInSide(false);
            }
        }

        void changeEventNextList(EventInfo info) {
            if( _rivalScrollView.isPlayAnimation() == false ) {
                setDifficultyModel(info, _nowListType);
                _difficultyScrollView.moveInSide(false);
                _eventChapterScrollView.moveOutSide(true);
            }
        }

        void changeDifficultyNextList(EventDifficultyInfo info) {
            if( _rivalScrollView.isPlayAnimation() == false ) {
                setEventSectionModel(info, _nowListType);
                _difficultyScrollView.moveOutSide(true);
                _sectionScrollView.moveInSide(false);
                
            }
        }

        /// <summary>
        /// Writes the raid choice into Cache for the QuestAnim scene. IS_CHOICE_RAIDBOSS is 2 here
        /// and 0 in selectStage.
        /// </summary>
        void selectRival(RivalInfo info){
            Cache.getInstance().set(DefsCache.SelectQuest.TRANSITION_TYPE, BattleResultWindow.TransitionType.RIVAL);
            Cache.getInstance().set(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS, 2);
            Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, info._raid_battle_id);
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
        }

        public void changeRivalHistry(){
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RivalHistory);
        }

        /// <summary>
        /// A non-zero communication event id takes priority. Otherwise the communication id is
        /// written as 0, so any earlier value left in Cache is overwritten.
        /// </summary>
        public void changeEventTop() {
            if (_model._CommunicationEventId != 0) {
                Cache.getInstance().set(DefsCache.CommunicationEvent.EVENT_ID, _model._CommunicationEventId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommunicationTop);
            } else {
                Cache.getInstance().set(DefsCache.CommunicationEvent.EVENT_ID, 0);
                Cache.getInstance().set(DefsCache.EventTop.EVENT_ID, _model._EventId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.AccumulatedPointsEventTop);
            }
        }

        /// <summary>
        /// The alert refresh and the user information request start in the background without being
        /// awaited. The stamina check uses a strict less-than. With 5 AP and a stage cost of 10,
        /// the AP item popup opens and pushScene is its callback. With 10 AP and a cost of 10, the
        /// scene is pushed directly.
        /// </summary>
        void selectStage(QuestSectionInfo sectionInfo){
            StartCoroutine(isRival());
            StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());
            Cache.getInstance().set(DefsCache.SelectQuest.TRANSITION_TYPE, BattleResultWindow.TransitionType.QUEST);
            Cache.getInstance().set(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS, 0);
            if(SingletonMonoBehaviour<SceneManager>.Instance._ActionPoint < sectionInfo._stamina ){
                var parentObject = this.transform.parent.gameObject;
                ItemPopUp.openPopup(
                    parentObject.transform,
                    ItemModel.SubCategory.AP,
                    () => {pushScene(sectionInfo);},
                    null
                );
            }else{
                pushScene(sectionInfo);
            }
        }

        void pushScene(QuestSectionInfo sectionInfo){
            // The stage id is written under two keys: one for quest selection and one for
            // QuestAnim.
            Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, sectionInfo._id);
            Cache.getInstance().set(DefsCache.QuestAnim.STAGE_ID, sectionInfo._id);
            Cache.getInstance().set(DefsCache.QuestAnim.STAGE_STAMINA, sectionInfo._stamina);
            if(sectionInfo._isScenario){
                // Each entry of ScenrioJsonList is deserialized into sectionInfo in order before
                // _scenarioStatus is read. A status of 0 leads to the scenario scene, and any
                // other status leads to QuestAnim.
                foreach (Dictionary<string, object> data in sectionInfo.ScenrioJsonList) {
                    sectionInfo.ScenarioDeSerialize(data);
                }
                if(sectionInfo._scenarioStatus == 0){
                    Cache.getInstance().set(DefsCache.ScenarioExecution.TYPE, ScenarioExecution.ScenarioType.QUEST);
                    Cache.getInstance().set(DefsCache.ScenarioSelect.URL, sectionInfo._scenarioUrl);
                    Cache.getInstance().set(DefsCache.ScenarioSelect.DIR, sectionInfo._scenarioDir);
                    Cache.getInstance().set(DefsCache.ScenarioSelect.NO, sectionInfo._scenarioNo);
                    SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioExecution);
                }else{
                    SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
                }
            }else{
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
            }
        }

        private void UpdateEndTime(){
            // The frame delta is converted to ticks, so sub-millisecond parts are kept.
            var timespan = GetCurrentRaidBossTime(TimeSpan.FromTicks((long)((double)Time.deltaTime*TimeSpan.TicksPerSecond)));
            // Whole days are folded into the hours: 1 day 2 h shows as 26:00:00.
            var stringTime = ((int)timespan.TotalHours).ToString("00")+":"+timespan.Minutes.ToString("00")+":"+timespan.Seconds.ToString("00");
            // The text is assigned only when the formatted string changes, which avoids rewriting
            // the UI text every frame. For example, 90 seconds remaining formats as "00:01:30".
            if(_limitTime.text != stringTime ){
                _limitTime.text = stringTime;
            }
            // Once time runs out, the countdown stops and the badge and alert are hidden. The list
            // is fetched again only if the rival tab is showing.
            if(timespan <= TimeSpan.Zero){
                _isRaidBoss = false;
                _RivalBadge.gameObject.SetActive(false);
                _alertImage.gameObject.SetActive(false);
                if(_nowType == SelectionType.Rival){
                    StartCoroutine(DelayFetchRival(2f));
                }
            }
        }

        /// <summary>
        /// 指定秒数後にレイド情報を再取得
        /// </summary>
        private IEnumerator DelayFetchRival(float waitTime){
            yield return new WaitForSeconds(waitTime);
            ApiResult apiresult = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_REQUEST_RAID_BATTLE_LIST, response => apiresult = response));
            _model.FetchRivalInfos(apiresult);
            setRivalAlert(apiresult);
            // Unlike the button path, this tab update is not gated on the rival animation.
            _model.UpdateQuestType(SelectionType.Rival);
        }

        /// <summary>
        /// Each call moves the stored current time forward, so calling it more than once in a frame
        /// would count that frame's time more than once.
        /// </summary>
        private TimeSpan GetCurrentRaidBossTime(TimeSpan timespan){
            _updateCurrentTime += timespan;
            return _updateLimitTime - _updateCurrentTime;
        }

        void Update(){
            if(_isRaidBoss){
                UpdateEndTime();
            }
        }
    }
}
