/*
 * Runs the battle start scene. openScene fills the shared _model from one of three sources
 * (tutorial cache, saved interrupt data, or a fresh battle from the APIs), loads both leader
 * textures, hands the model to the cut-in manager and runs game-start leader skills once. The
 * cut-in calls changeScene when its end animation finishes and openSkipPopup when skip is pressed.
 * The popup's OK button runs executeSkip, which drives skip and startSkipUserBattle through the
 * four phase managers. The model is saved to PlayerPrefs after loading and on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using MiniJSON;

public class UserBattleAnimStart : MonoBehaviourBase
{
    [SerializeField] private UserBattleStartCutInManager _cutInManager;
    [SerializeField] private UserBattleAnimBattleFirstPhase _firstPhaseManager;
    [SerializeField] private UserBattleAnimBattleSecondPhase _secondPhaseManager;
    [SerializeField] private UserBattleAnimBattleThirdPhase _thirdPhaseManager;
    [SerializeField] private UserBattleAnimBattleFourthPhase _fourthPhaseManager;
    [SerializeField] private PopupManager _objPopup;

    /// <summary>
    /// Shared battle state: openScene fills it, the cut-in manager reads it, the skip simulation
    /// advances it, and it is serialized to PlayerPrefs and to the cache.
    /// </summary>
    private UserBattleAnimModel _model = new UserBattleAnimModel();
    private UserBattleSkillManager _skillManager = new UserBattleSkillManager();
    /// <summary>
    /// Set once the skip simulation starts. Both openSkipPopup and skip check it, so the popup
    /// cannot reopen and a second OK cannot start another simulation.
    /// </summary>
    private bool _isSkip = false;

    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
        initializePopup();
        // The skill manager must hold the model before executionLeaderSkill or any skip phase uses
        // it.
        _skillManager.setModel(_model);

        // Tutorial battles take precedence over saved interrupt data. Until the tutorial is
        // cleared, battle data comes from TutorialCache rather than from the battle APIs.
        if (!SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                { "tutorial_id", (int)SceneManager.Scenes.UserBattleAnimStart},
            };
            // The callback is null, so the response is not kept here; the play data is read from
            // TutorialCache on the next line.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
            var data = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattlePlayDataCacheBySelectLeaderReplace();
            CacheMasterDataManager.setCardSkillDataList(data);
            _model.DeSerialize(data);
            _model.setUserBattleAnimCardModel(data);
            _model.setCommunicationData(SingletonMonoBehaviour<ApiManager>.Instance._historyUrl, JsonObject.GetIntegerForKey(data, DefsJsonKey.UserBattle.USER_BATTLE_ID));
        }
        else
        if (PlayerPrefs.HasKey(UserBattleAnimModel._PlayerPrefsKeyToString))
        {
            // A saved model under this key means an earlier battle was left unfinished, so that
            // battle is resumed instead of starting a new one.
            yield return StartCoroutine(returnInterruptData());
        }
        else
        {
            ApiResult callback = null;
            // The ready call must finish first. Its response carries the battle id, which
            // getUserBattlePlayDataParam sends to the play-data call and setCommunicationData
            // stores.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                Api.Url.EXE_USER_BATTLE_READY,
                (result) => { callback = result; },
                getUserBattleReadyParam()
            ));
            ApiResult playDataCallback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                Api.Url.GET_USER_BATTLE_PLAY_DATA,
                (result) => { playDataCallback = result; },
                getUserBattlePlayDataParam(callback)
            ));
            // The single play-data response feeds the card, skill and user equipment caches as
            // well as the model built below.
            CacheMasterDataManager.setCardRelatedMasterDataList(playDataCallback._data);
            CacheMasterDataManager.setCardSkillDataList(playDataCallback._data);
            CacheMasterDataManager.setUserEquipmentDataList(playDataCallback._data);
            _model.DeSerialize(playDataCallback._data);
            _model.setUserBattleAnimCardModel(playDataCallback._data);
            _model.setCommunicationData(SingletonMonoBehaviour<ApiManager>.Instance._historyUrl, JsonObject.GetIntegerForKey(callback._data, DefsJsonKey.UserBattle.USER_BATTLE_ID));
            // Saving right after setup means that quitting at any later point leaves the key
            // openScene checks, so the next open resumes this battle.
            PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
        }
        // Both leader textures are loaded before create, which reads them back with
        // ResourceManager.getSprite by the same paths.
        yield return StartCoroutine(ResourceManager.loadTexture(_model._GetPlayerLeaderCardModel._cardImagePath, null));
        yield return StartCoroutine(ResourceManager.loadTexture(_model._GetEnemyLeaderCardModel._cardImagePath, null));
        _cutInManager.create(_model, changeScene, openSkipPopup);
        // This guard lets game-start leader skills run at most once for a model;
        // executionLeaderSkill sets the flag through setExecutionLeaderSkill.
        if (!_model._isExecutionLeaderSkill)
        {
            executionLeaderSkill();
        }
    }

    /// <summary>
    /// ポップアップ作成
    /// </summary>
    private void initializePopup()
    {
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
        // Registers the skip confirmation under the id "SkipWindow", which openSkipPopup must use
        // to open it. Close only closes the popup; OK runs executeSkip.
        var popupButtonModelList = new List<PopupButtonModel>();
        popupButtonModelList.Add(
            new PopupButtonModel(
                DefsStr.PopupButtonText.CLOSE,
                DefsClient.CommonSpriteNames.BTN_OFF,
                _objPopup.closeAnimetion));
        popupButtonModelList.Add(
            new PopupButtonModel(
                DefsStr.PopupButtonText.OK,
                DefsClient.CommonSpriteNames.BTN_ON,
                executeSkip));
        var modelList = new PopupButtonModelList();
        modelList.setModel(
            "SkipWindow",
            "スキップ確認",
            popupButtonModelList,
            null);
        var viewDataList = new List<PopupButtonModelList>();
        viewDataList.Add(modelList);
        _objPopup.setButtonModelList(viewDataList);
    }

    public void openSkipPopup()
    {
        if (!_isSkip)
        {
            // The popup body is two text nodes, a blank line then the skip prompt. Each node is
            // wrapped in its own NodeInfo that uses the popup text view.
            NodeInfoList popupContentsModel = new NodeInfoList();
            List<string> strList = new List<string>()
            {
                string.Empty,
                DefsStr.PopupText.USERBATTLE_SKIP
            };

            foreach (string str in strList)
            {
                NodeInfo.NodeData node = new NodeInfo.NodeData();
                NodeInfo nodeInfo = new NodeInfo();
                CreateTextModel cModel = new CreateTextModel();
                cModel.DeSerialize(new Dictionary<string, object>()
                {
                    { "text", str },
                    { "fontSize", Defs.DEFAULT_FONT_SIZE }
                });
                node._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
                node._data = cModel;
                nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
                nodeInfo._nodeDataList.Add(node);
                popupContentsModel._nodeInfoList.Add(nodeInfo);
            }
            // The coroutine is started without waiting, so this method returns before the popup
            // finishes opening.
            StartCoroutine(_objPopup.openAnimetion("SkipWindow", popupContentsModel, false));
        }
    }

    /// <summary>
    /// 中断データが存在すれば使用する。
    /// </summary>
    private IEnumerator returnInterruptData()
    {
        // _callAgainApiUrl, used in the request below, comes from this saved JSON, so the model
        // must be deserialized before the request.
        var json = (Dictionary<string, object>)Json.Deserialize(PlayerPrefs.GetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()));
        _model.DeSerialize(json);
        ApiResult playDataCallback = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            _model._callAgainApiUrl,
            (result) => { playDataCallback = result; },
            null
        ));
        // The fresh response only refreshes the master-data caches. The card models on the last
        // line are built from the saved JSON rather than from this response.
        CacheMasterDataManager.setCardRelatedMasterDataList(playDataCallback._data);
        CacheMasterDataManager.setCardSkillDataList(playDataCallback._data);
        CacheMasterDataManager.setEquipmentMasterDataList(playDataCallback._data);
        CacheMasterDataManager.setUserEquipmentDataList(playDataCallback._data);
        _model.setUserBattleAnimCardModel(json);
    }

    /// <summary>
    /// Runs each leader's skill that fires at game start, player first and then enemy. Both leaders
    /// are passed every time; the practitioner type tells the skill manager whose skill is acting.
    /// Afterwards the model records that this step is done.
    /// </summary>
    private void executionLeaderSkill()
    {
        if (_model._GetPlayerLeaderCardModel._leaderSkill.isExecuteSkill(DefsSkill.ExecuteTimingType.GameStart))
        {
            _skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Self, _model._GetPlayerLeaderCardModel, _model._GetEnemyLeaderCardModel, DefsSkill.ExecuteTimingType.GameStart, _model._GetPlayerLeaderCardModel._leaderSkill);
        }
        if (_model._GetEnemyLeaderCardModel._leaderSkill.isExecuteSkill(DefsSkill.ExecuteTimingType.GameStart))
        {
            _skillManager.executeSkill(UserBattleSkillManager.PractitionerType.Opponent, _model._GetPlayerLeaderCardModel, _model._GetEnemyLeaderCardModel, DefsSkill.ExecuteTimingType.GameStart, _model._GetEnemyLeaderCardModel._leaderSkill);
        }
        _model.setExecutionLeaderSkill();
    }

    protected override void OnBaseDestroy()
    {
        // Saving on every destroy keeps PlayerPrefs in step with any changes made after loading.
        // It also covers the tutorial path, which never saves in openScene.
        PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
    }

    /// <summary>
    /// ディスプレイを叩いてシーン遷移する補助
    /// </summary>
    /// <returns></returns>
    public override IEnumerator openAnimation()
    {
        // startAnimation only acts while the animator is idle, so repeated taps do not restart the
        // cut-in.
        _cutInManager.startAnimation();
        yield return true;
    }

    public override void clearReferencePath()
    {
    }

    /// <summary>
    /// スキップ処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator skip()
    {
        if (!_isSkip)
        {
            // Set before the first yield, so a second call during the simulation returns at once.
            _isSkip = true;
            //　初回実行
            if (_model._IsFlyingCircusModel)
            {
                // A round already under way is finished first with its own deck numbers, using the
                // same setup the loop below repeats for each new round.
                _model._flyingCircusModel._playerModel = _model._playerCardModelList[_model._flyingCircusModel._playerDeckNumber];
                _model._flyingCircusModel._enemyModel = _model._enemyCardModelList[_model._flyingCircusModel._enemyDeckNumber];
                _model._flyingCircusModel._supportModel = _model._supportCard;
                _model._flyingCircusModel._isFriend = _model._isFriend;
                _model._flyingCircusModel._calculation = _model._calculation;
                _model._flyingCircusModel.setFrontAndBackPlayer();
                yield return StartCoroutine(startSkipUserBattle());
            }

            // Round indexes start at zero here. The loop covers indexes from the current round up
            // to 4, at most five rounds; for example, _roundCount 3 gives indexes 2, 3 and 4.
            int playerCount = _model._roundCount - 1;

            while (5 > playerCount)
            {
                // プレイヤー側は何番目のカードを出すか
                int playerDeckNumber = 0;

                // The player plays the first card not yet used; the number of used cards before it
                // is its index. For example, used, used, unused gives 2.
                foreach (UserBattleAnimCardModel cardModel in _model._playerCardModelList)
                {
                    if (cardModel._isUse)
                    {
                        playerDeckNumber++;
                        continue;
                    }
                    break;
                }

                // The enemy card for this round is the one whose one-based _defenseOrder equals
                // the zero-based round index; setFlyingCircusModel then receives both deck
                // indexes.
                foreach (UserBattleAnimCardModel cardModel in _model._enemyCardModelList)
                {
                    // 配置順計算
                    if (cardModel._defenseOrder - 1 == playerCount)
                    {
                        _model.setFlyingCircusModel(playerDeckNumber, cardModel._defenseOrder - 1);
                        break;
                    }
                }
                // The round model gets the chosen cards, support card, friend flag and calculation
                // before setFrontAndBackPlayer and the phase simulation read them.
                _model._flyingCircusModel._playerModel = _model._playerCardModelList[_model._flyingCircusModel._playerDeckNumber];
                _model._flyingCircusModel._enemyModel = _model._enemyCardModelList[_model._flyingCircusModel._enemyDeckNumber];
                _model._flyingCircusModel._supportModel = _model._supportCard;
                _model._flyingCircusModel._isFriend = _model._isFriend;
                _model._flyingCircusModel._calculation = _model._calculation;
                _model._flyingCircusModel.setFrontAndBackPlayer();
                yield return StartCoroutine(startSkipUserBattle());
                // Victory counts are updated after each simulated round, and the loop stops early
                // once the model reports the battle finished.
                _model.addVictoryCount(_model._flyingCircusModel._playerModel, _model._flyingCircusModel._enemyModel);
                if (_model._IsFinishBattle)
                {
                    break;
                }
                playerCount++;
            }
            // The final model is cached under USER_BATTLE_MODEL, and the cut-in end animation is
            // awaited, before the result scene is pushed.
            Cache.getInstance().set(DefsCache.UserBattleAnim.USER_BATTLE_MODEL, _model.Serialize());
            yield return StartCoroutine(_cutInManager.finishAnimation());
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimResult);
        }
    }

    /// <summary>
    /// スキップ時のバトル処理
    /// </summary>
    /// <returns></returns>
    public IEnumerator startSkipUserBattle()
    {
        // Drives one round's state machine to completion without animation. None and StartPhase
        // step forward here, and the phase cases call their manager with the skip flag set to
        // true. This method never changes _state in those cases, so the loop ends only when those
        // managers advance it and ResultPhase sets ResultWaitPhase.
        bool isFinish = false;
        while (!isFinish)
        {
            switch (_model._flyingCircusModel._state)
            {
                case UserBattleAnimState.None:
                    _model._flyingCircusModel._state = UserBattleAnimState.StartPhase;
                    break;
                case UserBattleAnimState.StartPhase:
                    _model._flyingCircusModel._state = UserBattleAnimState.FirstPhase;
                    break;
                case UserBattleAnimState.FirstPhase:
                    yield return StartCoroutine(_firstPhaseManager.calculationFirstBranch(_model._flyingCircusModel, _skillManager, true));
                    break;
                case UserBattleAnimState.SecondPhaseBattle:
                    yield return StartCoroutine(_secondPhaseManager.calculationSecondBranch(_model._flyingCircusModel, _skillManager, true));
                    break;
                case UserBattleAnimState.SecondPhaseFly:
                    yield return StartCoroutine(_secondPhaseManager.calculationSecondBranch(_model._flyingCircusModel, _skillManager, true));
                    break;
                case UserBattleAnimState.StrategyPhaseBattle:
                    // Behaviour choice for the strategy phase is filled in automatically before
                    // the third-phase calculation runs.
                    BehaviorSelectionManager.skipBehaviorSelection(_model._flyingCircusModel);
                    yield return StartCoroutine(_thirdPhaseManager.calculationThirdBranch(_model._flyingCircusModel, _skillManager, _model._supportCard, _model.consumptionSupportCount, true));
                    break;
                case UserBattleAnimState.StrategyPhaseFly:
                    BehaviorSelectionManager.skipBehaviorSelection(_model._flyingCircusModel);
                    yield return StartCoroutine(_thirdPhaseManager.calculationThirdBranch(_model._flyingCircusModel, _skillManager, _model._supportCard, _model.consumptionSupportCount, true));
                    break;
                case UserBattleAnimState.FourthPhase:
                    yield return StartCoroutine(_fourthPhaseManager.calculationFourthBranch(_model._flyingCircusModel, _skillManager, true));
                    break;
                case UserBattleAnimState.ResultPhase:
                    // Both cards record their win or loss from this round's points and are marked
                    // used with the current _roundCount; the points are then logged.
                    _model._flyingCircusModel._playerModel.setVictory(UserBattleAnimBattle.getBattleState(_model._flyingCircusModel, UserBattleFlyingCircusModel.PlayerType.USER));
                    _model._flyingCircusModel._playerModel.usedSelf(_model._roundCount);
                    _model._flyingCircusModel._enemyModel.setVictory(UserBattleAnimBattle.getBattleState(_model._flyingCircusModel, UserBattleFlyingCircusModel.PlayerType.ENEMY));
                    _model._flyingCircusModel._enemyModel.usedSelf(_model._roundCount);
                    Lg.d("ENEMY_POINT > " + _model._flyingCircusModel._enemyPoint + " | PLAYER_POINT > " + _model._flyingCircusModel._playerPoint);
                    _model._flyingCircusModel._state = UserBattleAnimState.ResultWaitPhase;
                    break;
                case UserBattleAnimState.ResultWaitPhase:
                    isFinish = true;
                    break;
            }
        }
    }

    /// <summary>
    /// スキップ実行処理
    /// </summary>
    private void executeSkip()
    {
        // The tap button is disabled first, so taps no longer reach the cut-in while the skip
        // coroutine runs alongside the popup closing.
        _cutInManager._TapButton.enabled = false;
        StartCoroutine(skip());
        _objPopup.closeAnimetion();
    }

	/// <summary>
	/// シーンの遷移
	/// </summary>
	private void changeScene()
	{
        // Called by the cut-in after its end animation. A finished battle goes to the result
        // scene. Otherwise the next scene is Top1 when a round model is present and Top2 when it
        // is not.
        if (_model._IsFinishBattle)
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimResult);
        }
        else
        {
            SceneManager.Scenes scene = _model._IsFlyingCircusModel ? SceneManager.Scenes.UserBattleAnimTop1 : SceneManager.Scenes.UserBattleAnimTop2;
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(scene);
        }
	}

    /// <summary>
    /// buttleReady用パラメーターの取得
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, object> getUserBattleReadyParam()
    {
        // System.Convert.ToInt32 turns a null cache value into 0 rather than throwing.
        int opponentId = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_OPPONENT_MID));
        int supportId = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_SUPPORT_MID));
        int deckId = System.Convert.ToInt32(Cache.getInstance().get(DefsCache.UserBattle.SELECT_DECK_ID));

        var param = new Dictionary<string, object>(){
            { Api.AddParamKey.EXE_READY_USER_BATTLE_OMID, opponentId},
            { Api.AddParamKey.EXE_READY_USER_BATTLE_SMID, supportId},
            { Api.AddParamKey.EXE_READY_USER_BATTLE_DECK, deckId}
        };
        return param;
    }

    /// <summary>
    /// getUserBattlePlayData用パラメーターの取得
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private Dictionary<string, object> getUserBattlePlayDataParam(ApiResult json)
    {
        // The battle id from the ready response is the only parameter the play-data request takes.
        var userBattleId = JsonObject.GetIntegerForKey(json._data, DefsJsonKey.UserBattle.USER_BATTLE_ID);
        var param = new Dictionary<string, object>()
        {
            {"id", userBattleId}
        };
        return param;
    }
}
