/*
 * Runs one battle scene from loading to the next scene. openScene reads the battle model from JSON
 * in PlayerPrefs. It links the player, enemy and support cards into the flying-circus model,
 * starts the image loads, and hands the model to the view, scoreboard and status manager.
 * openAnimation then starts startUserBattleAnimation, a loop that sends each _state value to the
 * matching phase component. The loop saves the model to PlayerPrefs between phases. It exits only
 * after the screen button sets _isFinish. The result is then cached and the next scene is pushed.
 * The phase loop uses references that openScene sets, so openScene must run first.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using UserBattleAnimAsset;

/// <summary>
/// バトルシーン制御
/// </summary>
public class UserBattleAnimBattle : MonoBehaviourBase  {
    [SerializeField]
    private FlyingCircusBulletinBoardManager _bulletinBoardManager;
    [SerializeField]
    private BehaviorSelectionManager _behaviorSelectionManager;
    [SerializeField]
    private UserBattleAnimUsersStatusManager _userStatusManager;
    [SerializeField]
    private GameObject _objInformation;
    [SerializeField]
    private Text _winText;
    [SerializeField]
    private Text _loseText;
    [SerializeField]
    private Text _drawText;
    [SerializeField]
    private Button _screenButton;
    [SerializeField]
    private Button _skipButton;
    [SerializeField]
    private Image _skipCheckImage;
    
    /// <summary>
    /// フェーズマネージャー.
    /// </summary>
    [SerializeField]
    private UserBattleAnimView _userBattleAnimView;
    
    /// <summary>
    /// アニメーションイベントコントローラー.
    /// </summary>
    [SerializeField]
    private AnimationEventController _animationEventController;
    
    /// <summary>
    /// 第一フェーズ制御クラス.
    /// </summary>
    [SerializeField]
    private UserBattleAnimBattleFirstPhase _firstPhaseManager;
    
    /// <summary>
    /// 第二フェーズ制御クラス.
    /// </summary>
    [SerializeField]
    private UserBattleAnimBattleSecondPhase _secondPhaseManager;
    
    /// <summary>
    /// 第三フェーズ制御クラス.
    /// </summary>
    [SerializeField]
    private UserBattleAnimBattleThirdPhase _thirdPhaseManager;
    
    /// <summary>
    /// 第四段フェーズ制御クラス.
    /// </summary>
    [SerializeField]
    private UserBattleAnimBattleFourthPhase _fourthPhaseManager;
    
    
    /// <summary>
    /// モデルクラス.
    /// </summary>
    private UserBattleAnimModel _model = new UserBattleAnimModel();
    
    /// <summary>
    /// 技のマネージャー.
    /// </summary>
    private UserBattleSkillManager _skillManager = new UserBattleSkillManager();
    
    /// <summary>
    /// バトルスキップ.
    /// </summary>
    private bool _isSkip;
    
    /// <summary>
    /// 終了フラグ.
    /// </summary>
    private bool _isFinish;
    
    /// <summary>
    /// スキップ表示切り替え
    /// </summary>
    private void Update()
    {
        // Checked every frame so the check mark follows _isSkip; onClickSkip only flips the flag.
        _skipCheckImage.enabled = _isSkip;
    }
    
    public override IEnumerator openScene()
    {
        // The screen button ends the state loop through _isFinish, and the skip button toggles
        // _isSkip.
        _screenButton.onClick.AddListener(onClickResult);
        _skipButton.onClick.AddListener(onClickSkip);
        
        //  モデルの設定
        _skillManager.setModel(_model);
        
        //  パーセルからモデルの情報を取得
        var json = (Dictionary<string, object>)Json.Deserialize(PlayerPrefs.GetString
                                                           (Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()));
        // All three calls read the same dictionary; the card lists filled here are indexed just
        // below.
        _model.DeSerialize(json);
        _model.setUserBattleAnimCardModel(json);
        _model.setFlyingCircusModel(json);
        
        //  AnimationEventControllerにコールバック関数を登録
        _animationEventController._callbackDict.Add("addPoint", addPoint);
        // Animation events look up these keys to call back into this class. Dictionary.Add throws
        // if either key is already registered on this controller.
        _animationEventController._callbackDict.Add("addPointBuoyTouch", addPointBuoyTouch);
        
        //  自分と相手のプレイヤーのセット&テクスチャ取得
        _model._flyingCircusModel._playerModel = _model._playerCardModelList[_model._flyingCircusModel._playerDeckNumber - 1];
        _model._flyingCircusModel._enemyModel = _model._enemyCardModelList[_model._flyingCircusModel._enemyDeckNumber - 1];
        _model._flyingCircusModel._supportModel = _model._supportCard;
        _model._flyingCircusModel._isFriend = _model._isFriend;
        _model._flyingCircusModel._calculation = _model._calculation;
        // Called only after player, enemy, support, friend and calculation fields are all assigned
        // above.
        _model._flyingCircusModel.setFrontAndBackPlayer();
        
        // A card with no master entry gets no thumbnail load.
        var playerCardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_model._flyingCircusModel._playerModel._data.getId(CardStatusId.CardId));
        if (playerCardMaster != null) {
            // These thumbnail loads are started but not awaited; they run alongside the SD and
            // full-body loads below.
            StartCoroutine(ResourceManager.loadTexture(JsonObject.GetStringForKey(playerCardMaster, DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH), null));
        }

        var enemyCardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey(_model._flyingCircusModel._enemyModel._data.getId(CardStatusId.CardId));
        if (enemyCardMaster != null) {
            StartCoroutine(ResourceManager.loadTexture(JsonObject.GetStringForKey(enemyCardMaster, DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH), null));
        }
        
        //  自分と相手のSDキャラ画像の取得
        yield return StartCoroutine(getSDCharaImage());
        
        //  3者のカードのフルボディの絵を取得
        yield return StartCoroutine(getFullBodyCharaImage());

        //  フェーズマネージャーにはここでモデルを渡す必要がある
        _userBattleAnimView.setModel(_model._flyingCircusModel, _model._playerCardModelList, _model._enemyCardModelList);
        
        //  ここでスコアボードに名前とレート値コンボボックスにデータを取得
        _bulletinBoardManager.initialize(_model);
        
        //  結果管理用の情報を更新
        setInformation();
        
        //  UserBattleAnimUserStatusManagerの初期化
        _userStatusManager.setModel(_model._flyingCircusModel._playerModel, _model._flyingCircusModel._enemyModel);
        
        // A non-null yield makes Unity resume one frame later, and then the coroutine ends.
        yield return true;
    }
    
    /// <summary>
    /// Registers and loads SD character bundles for both sides. When both cards share a character
    /// ID, the enemy's cache entry and load are skipped, so the bundle is loaded once.
    /// </summary>
    private IEnumerator getSDCharaImage()
    {
        // 自分と相手のキャラのSD画像のロード
        var currentCharaID = _model._flyingCircusModel._playerModel._data.getId(CardStatusId.CharacterId);
        var enemyCharaID = _model._flyingCircusModel._enemyModel._data.getId(CardStatusId.CharacterId);
        
        var isNotEquals = currentCharaID != enemyCharaID ? true : false;
        
        //  現在所持しているリストにロード対象があるかどうかを確認する
        AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, 
                                  _model._flyingCircusModel._playerModel.getSDCharaImagePath());
        if (isNotEquals) {
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, 
                                      _model._flyingCircusModel._enemyModel.getSDCharaImagePath());
        }
        
        // Both loads run at the same time. Waiting on the enemy first and then the player still
        // ends when the slower one is done.
        var currentLoader = StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load
                                          (AssetBundleUseBase.AssetBundleDataKey.SdCharacter, _model._flyingCircusModel._playerModel._data.getId(CardStatusId.CharacterId), true));
        if (isNotEquals)
        {
            var enemyLoader = StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load
                                             (AssetBundleUseBase.AssetBundleDataKey.SdCharacter, _model._flyingCircusModel._enemyModel._data.getId(CardStatusId.CharacterId), true));
            yield return enemyLoader;
        }
        yield return currentLoader;
    }
    
    /// <summary>
    /// All three full-body loads start before any wait, so the total wait is about the slowest load
    /// rather than the sum.
    /// </summary>
    private IEnumerator getFullBodyCharaImage()
    {
        var currentLoader = StartCoroutine(ResourceManager.loadTexture(_model._flyingCircusModel._playerModel._cardImagePath, null));
        var enemyLoader = StartCoroutine(ResourceManager.loadTexture(_model._flyingCircusModel._enemyModel._cardImagePath, null));
        var supportLoader = StartCoroutine(ResourceManager.loadTexture(_model._flyingCircusModel._supportModel._cardImagePath, null));
        
        yield return currentLoader;
        yield return enemyLoader;
        yield return supportLoader;
    }
    
    
    /// <summary>
    /// 戦闘開始制御.
    /// </summary>
    public override IEnumerator openAnimation()
    {
        // Not awaited, so openAnimation returns after one frame while the battle keeps running in
        // its own coroutine.
        StartCoroutine(startAnimation());
        yield return null;
    }
    
    private IEnumerator startAnimation()
    {
        // Returns only after _isFinish is set, that is, after the result screen has been tapped.
        yield return StartCoroutine(startUserBattleAnimation());
        
        //  バトル終了後データの加算
        _model.addVictoryCount(_model._flyingCircusModel._playerModel,
                               _model._flyingCircusModel._enemyModel);
        
        //  一時保存データに終了した際のモデルデータを保存
        Cache.getInstance().set(DefsCache.UserBattleAnim.USER_BATTLE_MODEL, _model.Serialize()); 
        
        //  どの世代まで進んだか判定をとって、結果シーンに移動するかどうかを判断
        if (_model._IsFinishBattle) {
            // _IsFinishBattle picks the result scene; otherwise the player goes back to card
            // selection for another round.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimResult);
        } else {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimSelectCard);
        }
    }


    /// <summary>
    /// バトルの勝敗チェック処理
    /// </summary>
    /// <param name="model">Be flying circus model.</param>
    /// <param name="playerType">Player type.</param>
    public static UserBattleAnimCardModel.VictoryState getBattleState(UserBattleFlyingCircusModel model,
                                                     UserBattleFlyingCircusModel.PlayerType playerType)
    {
        // The result depends only on points and which side asks. For example, with player 3 and
        // enemy 1, USER gets WIN and ENEMY gets LOSE. With 2 and 2, both sides get DRAW.
        if (model._playerPoint == model._enemyPoint) 
        {
            return UserBattleAnimCardModel.VictoryState.DRAW;
        }
        else if (model._playerPoint > model._enemyPoint) 
        {
            return playerType == UserBattleFlyingCircusModel.PlayerType.USER
                   ? UserBattleAnimCardModel.VictoryState.WIN
                   : UserBattleAnimCardModel.VictoryState.LOSE;
        }
        else
        {
            return playerType == UserBattleFlyingCircusModel.PlayerType.USER
                ? UserBattleAnimCardModel.VictoryState.LOSE
                : UserBattleAnimCardModel.VictoryState.WIN;
        }
    }

    /// <summary>
    /// Drops sprite and image references held by this scene and by the shared map.
    /// </summary>
    public override void clearReferencePath() {
        _skipButton.image.sprite = null;
        _skipCheckImage.sprite = null;
        _userBattleAnimView.clearImage();
        _behaviorSelectionManager.clearImage();
        SingletonMonoBehaviour<UserBattleAnimMap>.Instance.clearImage();
    }

    protected override void OnBaseDestroy()
    {
        // Uses the same key as the saves in the phase loop, so the latest model state is kept when
        // the scene is destroyed.
        PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
    }
    
    
    
    /// <summary>
    /// カオスロワイアル戦闘アニメーション.
    /// </summary>
    /// <returns>The user battle animation.</returns>
    public IEnumerator startUserBattleAnimation()
    {
        // The loop reads _state again on each pass. It assigns _state only for None, StartPhase
        // and ResultPhase. For the phase states it relies on the called coroutine to change
        // _state; otherwise the same phase runs again.
        while (!_isFinish) 
        {
            switch(_model._flyingCircusModel._state) 
            {
                //  初期化
                case UserBattleAnimState.None:
                    _model._flyingCircusModel._state = UserBattleAnimState.StartPhase;
                    break;

                //  戦闘開始時
                case UserBattleAnimState.StartPhase:
                    _model._flyingCircusModel._state = UserBattleAnimState.FirstPhase;
                    break;

                //  第一フェーズ
                case UserBattleAnimState.FirstPhase:
                    // _isSkip is passed by value when the phase starts. Toggling skip during a
                    // phase takes effect from the next phase.
                    yield return StartCoroutine(_firstPhaseManager.calculationFirstBranch(_model._flyingCircusModel, _skillManager, _isSkip));
                    // Saved after each phase so progress so far is kept in PlayerPrefs.
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    break;

                //  第二フェーズ 戦闘ステージ
                case UserBattleAnimState.SecondPhaseBattle:
                    yield return StartCoroutine(_secondPhaseManager.calculationSecondBranch(_model._flyingCircusModel, _skillManager, _isSkip));
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    break;

                //  第二フェーズ 空対空移動ステージ
                case UserBattleAnimState.SecondPhaseFly:
                    // Same call as the battle stage; any difference between the two stages is
                    // handled inside the second-phase component.
                    yield return StartCoroutine(_secondPhaseManager.calculationSecondBranch(_model._flyingCircusModel, _skillManager, _isSkip));
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    break;

                //  第三フェーズ 戦闘ステージ
                case UserBattleAnimState.StrategyPhaseBattle:
                    
                    // With skip on, the behavior is chosen without user input; otherwise the
                    // interactive selection runs.
                    if (_isSkip)
                    {
                        BehaviorSelectionManager.skipBehaviorSelection(_model._flyingCircusModel);
                    }
                    else
                    {
                        yield return StartCoroutine(executeStrategySelection());
                    }
                    // Saving between selection and the third phase keeps the chosen behavior even
                    // if the third phase does not finish.
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    yield return StartCoroutine(_thirdPhaseManager.calculationThirdBranch(_model._flyingCircusModel, _skillManager, _model._supportCard, _model.consumptionSupportCount, _isSkip));
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    break;

                    
                //  第三フェーズ 空対空移動ステージ
                case UserBattleAnimState.StrategyPhaseFly:
                    
                    if (_isSkip)
                    {
                        BehaviorSelectionManager.skipBehaviorSelection(_model._flyingCircusModel);
                    }
                    else
                    {
                        yield return StartCoroutine(executeStrategySelection());
                    }
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    yield return StartCoroutine(_thirdPhaseManager.calculationThirdBranch(_model._flyingCircusModel, _skillManager, _model._supportCard, _model.consumptionSupportCount, _isSkip));
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    break;

                //  第四フェーズ
                case UserBattleAnimState.FourthPhase:
                    // No save here; ResultPhase, which follows, saves the model.
                    yield return StartCoroutine(_fourthPhaseManager.calculationFourthBranch(_model._flyingCircusModel, _skillManager, _isSkip));
                    break;

                //  結果フェーズ
                case UserBattleAnimState.ResultPhase:
                    // Hides the battle UI and records each side's result from its own point of
                    // view. It marks both cards as used for this round and saves. It then moves to
                    // ResultWaitPhase, so this block runs once.
                    _bulletinBoardManager.setPoint(_model._flyingCircusModel._playerPoint, _model._flyingCircusModel._enemyPoint);
                    _skipButton.gameObject.SetActive(false);
                    _objInformation.gameObject.SetActive(false);
                    _userStatusManager.gameObject.SetActive(false);
                    SingletonMonoBehaviour<UserBattleAnimMap>.Instance.gameObject.SetActive(false);
                    _model._flyingCircusModel._playerModel.setVictory(getBattleState(_model._flyingCircusModel, UserBattleFlyingCircusModel.PlayerType.USER));
                    _model._flyingCircusModel._playerModel.usedSelf(_model._roundCount);
                    _model._flyingCircusModel._enemyModel.setVictory(getBattleState(_model._flyingCircusModel, UserBattleFlyingCircusModel.PlayerType.ENEMY));
                    _model._flyingCircusModel._enemyModel.usedSelf(_model._roundCount);
                    PlayerPrefs.SetString(UserBattleAnimModel._PlayerPrefsKeyToString, Json.Serialize(_model.Serialize()));
                    _model._flyingCircusModel._state = UserBattleAnimState.ResultWaitPhase;
                    break;

                case UserBattleAnimState.ResultWaitPhase:
                    // The state stays ResultWaitPhase, so each pass replays the Result clip.
                    // _isFinish is checked only after a pass completes.
                    yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.Result));
                    _screenButton.gameObject.SetActive(true);
                    yield return null;
                    break;
            }
        }
    }
    
    /// <summary>
    /// 結果画面までフェードアウト移動.
    /// </summary>
    private void onClickResult()
    {
        // Read at the top of the state loop, so the loop exits after its current pass.
        _isFinish = true;
    }
    
    /// <summary>
    /// ポイント加算.
    /// </summary>
    private void addPoint()
    {
        // Reached through the "addPoint" animation event. The model adds the dogfight point, view
        // and scoreboard refresh, then the header marks the scoring side from _getPointPlayer.
        _model._flyingCircusModel.addPointDogfight();
        setDisplayAndHeaderPoint();
        _bulletinBoardManager.hederScoreChoice(_model._flyingCircusModel._getPointPlayer);
    }
    
    /// <summary>
    /// ブイタッチ時のポイント.
    /// </summary>
    private void addPointBuoyTouch()
    {
        // Reached through the "addPointBuoyTouch" event. When skipping, the first phase calls the
        // model's addPointBuoyTouch directly, and these display updates do not run.
        _model._flyingCircusModel.addPointBuoyTouch();
        setDisplayAndHeaderPoint();
        _bulletinBoardManager.hederScoreChoice(_model._flyingCircusModel._getPointPlayer);
    }
    
    /// <summary>
    /// ポイントの表示と加算処理の同時実行.
    /// </summary>
    private void setDisplayAndHeaderPoint()
    {
        _userBattleAnimView.setDisplayPoint();
        // Keeps the view and the scoreboard showing the same point totals.
        _bulletinBoardManager.setPoint(_model._flyingCircusModel._playerPoint, _model._flyingCircusModel._enemyPoint);
    }
    
    /// <summary>
    /// 戦略選択処理.
    /// </summary>
    /// <returns>The strategy phase selection.</returns>
    private IEnumerator executeStrategySelection()
    {
        // Selection runs only while _isDogFight is null. Otherwise the method only yields once.
        if (_model._flyingCircusModel._isDogFight == null)
        {
            yield return StartCoroutine(_userBattleAnimView.playTest(UserBattleAnimView.AnimationClipName.InitialPosition));
            yield return StartCoroutine(_behaviorSelectionManager.startBehaviorSelection(_model._flyingCircusModel, _model._supportCount));
        }

        yield return true;
    }
    
    /// <summary>
    /// 戦績をセットします.
    /// </summary>
    private void setInformation()
    {
        // Counts the results of the player's cards. Cards with no result yet are skipped. For
        // example, WIN, null, LOSE, WIN shows 2 wins, 1 loss and 0 draws.
        int win = 0;
        int lose = 0;
        int draw = 0;
        foreach (var battleCardModel in _model._playerCardModelList) 
        {
            if (battleCardModel._victoryState == null) continue;
            
            switch (battleCardModel._victoryState)
            {
                case UserBattleAnimCardModel.VictoryState.WIN:
                    ++win;
                    break;
                    
                case UserBattleAnimCardModel.VictoryState.LOSE:
                    ++lose;
                    break;
                    
                case UserBattleAnimCardModel.VictoryState.DRAW:
                    ++draw;
                    break;
            }
        }
        
        _winText.text = win.ToString();
        _loseText.text = lose.ToString();
        _drawText.text = draw.ToString();
    }
    
    /// <summary>
    /// スキップボタンが押された時の処理
    /// </summary>
    private void onClickSkip()
    {
        // Each press flips the flag. The next phase read by the state loop picks up the new value.
        _isSkip = !_isSkip;
    }
}
