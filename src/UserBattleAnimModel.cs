/*
 * Holds the state of one user battle animation: the victory points, the round count, the three
 * sides' facility data and circle levels, and the player, enemy and support card models.
 * DeSerialize must run first, because it reads the battle config and stores the facility arrays
 * and circle levels. setUserBattleAnimCardModel runs next and builds the card models that receive
 * those facilities. During playback, addVictoryCount advances the score and round, which
 * _IsFinishBattle and _GetVictoryPlayerToInt read. Serialize writes a dictionary that uses the
 * same keys both loaders read, so a saved battle can be restored by passing it to DeSerialize and
 * then to setUserBattleAnimCardModel.
 */
using System;
using System.Collections.Generic;
using Torrenia.Fc.Circle;
using System.Linq;

public class UserBattleAnimModel : Model
{
    /// <summary>
    /// Current round, starting at 1 when the payload omits it; addVictoryCount adds one per round
    /// and _IsFinishBattle ends the battle once it exceeds 5.
    /// </summary>
    public int _roundCount;

    /// <summary>
    /// Evaluated once per type and holds the enum member's name as text, so every instance shares
    /// the same key string.
    /// </summary>
    public static string _PlayerPrefsKeyToString = Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString();

    /// <summary>
    /// Facility arrays and circle levels are filled by setFacilityInformation and handed to each
    /// side's cards in setUserBattleAnimCardModel; they stay null if the config block was never
    /// read.
    /// </summary>
    private Torrenia.Fc.Circle.CircleFacilityGroupUserInformation[] _playerFacility;
    private Torrenia.Fc.Circle.CircleFacilityGroupUserInformation[] _enemyFacility;
    private Torrenia.Fc.Circle.CircleFacilityGroupUserInformation[] _supportFacility;

    private int _playerCircleLevel;
    private int _enemyCircleLevel;
    private int _supportCircleLevel;

    public string _battleWinSerif { get; private set; }
    public string _battleLoseSerif { get; private set; }
    public string _battleDrawSerif { get; private set; }
    public string _battleBgmType { get; private set; }
    public string _battlePlayerName { get; private set; }
    public string _battleEnemyName { get; private set; }
    public int _enemyVictoryPoint { get; private set; }
    public int _playerVictoryPoint { get; private set; }

    /// <summary>
    /// Remaining support uses, written out under the participation key by SerializeSupport and
    /// lowered by consumptionSupportCount.
    /// </summary>
    public int _supportCount { get; private set; }

    /// <summary>
    /// -1 when the payload has no battle id.
    /// </summary>
    public int _userBattleId { get; private set; }

    public string _callAgainApiUrl { get; private set; }

    public bool _isExecutionLeaderSkill { get; private set; }

    public UserBattleAnimCalculation _calculation { get; private set; }

    public UserBattleFlyingCircusModel _flyingCircusModel { get; private set; }

    public CircleFacilityGroupUserInformation[] _PlayerFacility
    {
        get
        {
            return this._playerFacility;
        }
    }

    public CircleFacilityGroupUserInformation[] _EnemyFacility
    {
        get
        {
            return this._enemyFacility;
        }
    }

    public CircleFacilityGroupUserInformation[] _SupportFacility
    {
        get
        {
            return this._supportFacility;
        }
    }

    public UserBattleAnimCardModel _supportCard { get; private set; }

    public bool _isFriend { get; private set; }

    public List<UserBattleAnimCardModel> _playerCardModelList { get; private set; }

    public List<UserBattleAnimCardModel> _enemyCardModelList { get; private set; }

    /// <summary>
    /// True once either side has 3 or more victory points or the round count passes 5; for example
    /// a 3-1 score or round 6 both end the battle.
    /// </summary>
    public bool _IsFinishBattle
    {
        get
        {
            return _playerVictoryPoint > 2 || _enemyVictoryPoint > 2 || _roundCount > 5;
        }
    }

    /// <summary>
    /// 2 for a tie, 1 when the player leads and 0 when the enemy leads; for example player 2, enemy
    /// 1 gives 1, and 2-2 gives 2.
    /// </summary>
    public int _GetVictoryPlayerToInt
    {
        get
        {
            if (_playerVictoryPoint == _enemyVictoryPoint)
            {
                return 2;
            }
            else if (_playerVictoryPoint > _enemyVictoryPoint)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// A non-null model is set by either overload of setFlyingCircusModel or by
    /// setUserBattleAnimCardModel, and addVictoryCount clears it.
    /// </summary>
    public bool _IsFlyingCircusModel
    {
        get { return _flyingCircusModel != null; }
    }

    /// <summary>
    /// The leader is the first card in each list, so these getters need the lists built and
    /// non-empty; an empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public UserBattleAnimCardModel _GetPlayerLeaderCardModel
    {
        get { return _playerCardModelList[0]; }
    }

    public UserBattleAnimCardModel _GetEnemyLeaderCardModel
    {
        get { return _enemyCardModelList[0]; }
    }

    /// <summary>
    /// Collects card ids from the player cards, then the enemy cards, then the support card, drops
    /// ids that are 0 or negative and removes duplicates while keeping first-seen order; for
    /// example ids 5, 0, 5, 7 give 5, 7.
    /// </summary>
    public List<int> _GetCardIdList
    {
        get
        {
            List<int> result = new List<int>();

            foreach (UserBattleAnimCardModel card in _playerCardModelList)
            {
                result.Add(card._data.getId(CardStatusId.CardId));
            }
            foreach (UserBattleAnimCardModel card in _enemyCardModelList)
            {
                result.Add(card._data.getId(CardStatusId.CardId));
            }
            result.Add(_supportCard._data.getId(CardStatusId.CardId));

            return result.Where(i => 0 < i).Distinct().ToList();
        }
    }

    /// <summary>
    /// Parses the top-level battle payload; card models are not built here and must be loaded
    /// afterwards with setUserBattleAnimCardModel.
    /// </summary>
    public override void DeSerialize(Dictionary<string, Object> jsonObj)
    {
        _calculation = new UserBattleAnimCalculation();
        // The calculation object is always replaced, so state from an earlier load is not carried
        // over.
        _calculation.DeSerialize(jsonObj);

        setVictoryPoint(jsonObj);

        // Names, the friend flag and facility data come from the nested config block; when it is
        // absent these keep their previous values, which on a new instance are null and false.
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.USER_BATTLE_CONF))
        {
            Dictionary<string, System.Object> userBattleConf = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.USER_BATTLE_CONF);
            _battlePlayerName = JsonObject.GetStringForKey(userBattleConf, DefsJsonKey.UserBattle.UserBattleModel.BATTLE_PLAYER_NAME);
            _battleEnemyName = JsonObject.GetStringForKey(userBattleConf, DefsJsonKey.UserBattle.UserBattleModel.BATTLE_ENEMY_NAME);

            int isFriend = JsonObject.GetIntegerForKey(userBattleConf, DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_FRIEND_FLG);
            // Any non-zero flag counts as a friend.
            _isFriend = isFriend != 0 ? true : false;

            setFacilityInformation(userBattleConf);
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.ROUND_COUNT))
        {
            _roundCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.ROUND_COUNT);
        }
        else
        {
            // A missing round count means the battle starts at round 1, not 0.
            _roundCount = 1;
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.CALL_AGAIN_API_URL))
        {
            _callAgainApiUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.CALL_AGAIN_API_URL);
        }
        else
        {
            _callAgainApiUrl = String.Empty;
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.IS_EXECUTION_LEADER_SKILL))
        {
            _isExecutionLeaderSkill = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.IS_EXECUTION_LEADER_SKILL);
        }
        else
        {
            _isExecutionLeaderSkill = false;
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.USER_BATTLE_ID))
        {
            _userBattleId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.USER_BATTLE_ID);
        }
        else
        {
            _userBattleId = -1;
        }

        // This fallback reads _isFriend, so the config block must be parsed above before this
        // step: a friend support defaults to 2 uses and anyone else to 1.
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_COUNT))
        {
            _supportCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_COUNT);
        }
        else
        {
            if (_isFriend)
            {
                _supportCount = 2;
            }
            else
            {
                _supportCount = 1;
            }
        }
    }

    /// <summary>
    /// Maps each character id to its SD image path for the player and enemy cards; the first card
    /// seen for a character wins, so player cards take precedence over enemy cards with the same
    /// character, and the support card is not included.
    /// </summary>
    public Dictionary<int, string> getSDCharaImagePathList()
    {
        var result = new Dictionary<int, string>();
        foreach (UserBattleAnimCardModel card in _playerCardModelList)
        {
            if (!result.ContainsKey(card._data.getId(CardStatusId.CharacterId)))
            {
                result.Add(card._data.getId(CardStatusId.CharacterId), card.getSDCharaImagePath());
            }
        }
        foreach (UserBattleAnimCardModel card in _enemyCardModelList)
        {
            if (!result.ContainsKey(card._data.getId(CardStatusId.CharacterId)))
            {
                result.Add(card._data.getId(CardStatusId.CharacterId), card.getSDCharaImagePath());
            }
        }
        return result;
    }

    /// <summary>
    /// Reads the three facility lists and circle levels from the config block; each array ends up
    /// non-null, empty when its key is missing or its list is null.
    /// </summary>
    private void setFacilityInformation(Dictionary<string, Object> jsonObj)
    {
        List<Torrenia.Fc.Circle.CircleFacilityGroupUserInformation> playerList = new List<CircleFacilityGroupUserInformation>();
        List<Torrenia.Fc.Circle.CircleFacilityGroupUserInformation> enemyList = new List<CircleFacilityGroupUserInformation>();
        List<Torrenia.Fc.Circle.CircleFacilityGroupUserInformation> supportList = new List<CircleFacilityGroupUserInformation>();

        // Each entry becomes a new facility object that parses its own dictionary; the enemy and
        // support blocks below repeat this for their keys.
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.PLAYER_FACILITY))
        {
            List<Dictionary<string, Object>> playerArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.PLAYER_FACILITY);
            if (playerArray != null)
            {
                foreach (Dictionary<string, Object> playerJsonObj in playerArray)
                {
                    Torrenia.Fc.Circle.CircleFacilityGroupUserInformation circleFacilityGroupUserInformation = new CircleFacilityGroupUserInformation();
                    circleFacilityGroupUserInformation.Deserialize(playerJsonObj);
                    playerList.Add(circleFacilityGroupUserInformation);
                }
            }
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.ENEMY_FACILITY))
        {
            List<Dictionary<string, Object>> enemyArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.ENEMY_FACILITY);
            if (enemyArray != null)
            {
                foreach (Dictionary<string, Object> enemyJsonObj in enemyArray)
                {
                    Torrenia.Fc.Circle.CircleFacilityGroupUserInformation circleFacilityGroupUserInformation = new CircleFacilityGroupUserInformation();
                    circleFacilityGroupUserInformation.Deserialize(enemyJsonObj);
                    enemyList.Add(circleFacilityGroupUserInformation);
                }
            }
        }

        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_FACILITY))
        {
            List<Dictionary<string, Object>> supportArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_FACILITY);
            if (supportArray != null)
            {
                foreach (Dictionary<string, Object> supportJsonObj in supportArray)
                {
                    Torrenia.Fc.Circle.CircleFacilityGroupUserInformation circleFacilityGroupUserInformation = new CircleFacilityGroupUserInformation();
                    circleFacilityGroupUserInformation.Deserialize(supportJsonObj);
                    supportList.Add(circleFacilityGroupUserInformation);
                }
            }
        }

        // A circle level that is absent from the payload keeps its previous value instead of being
        // reset to 0.
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.PLAYER_CIRCLE_LEVEL))
        {
            _playerCircleLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.PLAYER_CIRCLE_LEVEL);
        }
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.ENEMY_CIRCLE_LEVEL))
        {
            _enemyCircleLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.ENEMY_CIRCLE_LEVEL);
        }
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_CIRCLE_LEVEL))
        {
            _supportCircleLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_CIRCLE_LEVEL);
        }


        // The arrays are assigned only after all parsing, so earlier facility data is replaced in
        // one step.
        _playerFacility = playerList.ToArray();
        _enemyFacility = enemyList.ToArray();
        _supportFacility = supportList.ToArray();
    }

    /// <summary>
    /// 勝利数加算
    /// </summary>
    public void addVictoryCount(UserBattleAnimCardModel player, UserBattleAnimCardModel enemy)
    {
        // Each side whose card finished the round in the WIN state gets one point; both checks are
        // independent, so both sides can score in the same round.
        if (player._victoryState == UserBattleAnimCardModel.VictoryState.WIN && player._victoryState != null)
        {
            this._playerVictoryPoint++;
        }
        if (enemy._victoryState == UserBattleAnimCardModel.VictoryState.WIN && enemy._victoryState != null)
        {
            this._enemyVictoryPoint++;
        }

        this._roundCount++;

        // Clearing the model after every round means a model set for one round is not reused in
        // the next.
        this._flyingCircusModel = null;
    }

    /// <summary>
    /// Builds thumbnail paths in player, enemy and support order from the cached card master rows;
    /// a card with no master row is skipped and duplicates are kept, so the count can differ from
    /// _GetCardIdList.
    /// </summary>
    public List<string> getCardThumbnailPathList()
    {
        var result = new List<string>();

        foreach (UserBattleAnimCardModel card in _playerCardModelList)
        {
            var cardData = card._data;
            Dictionary<string, object> masterData = CacheMasterDataManager.getCardMasterByPrimaryKey(cardData.getId(CardStatusId.CardId));
            if (masterData != null)
            {
                result.Add(JsonObject.GetStringForKey(masterData, DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH));
            }
        }
        foreach (UserBattleAnimCardModel card in _enemyCardModelList)
        {
            var cardData = card._data;
            Dictionary<string, object> masterData = CacheMasterDataManager.getCardMasterByPrimaryKey(cardData.getId(CardStatusId.CardId));
            if (masterData != null)
            {
                result.Add(JsonObject.GetStringForKey(masterData, DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH));
            }
        }

        Dictionary<string, object> masterDataSupport = CacheMasterDataManager.getCardMasterByPrimaryKey(_supportCard._data.getId(CardStatusId.CardId));
        if (masterDataSupport != null)
        {
            result.Add(JsonObject.GetStringForKey(masterDataSupport, DefsJsonKey.Card.CardMaster.CARD_THUMBNAIL_PATH));
        }

        return result.ToList();
    }

    /// <summary>
    /// Builds the flying circus model and all card models from the payload; it relies on the
    /// facility arrays and circle levels that DeSerialize set, so it must run after it.
    /// </summary>
    public void setUserBattleAnimCardModel(Dictionary<string, Object> jsonObj)
    {
        if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.FLYING_CIRCUS_MODEL))
        {
            _flyingCircusModel = new UserBattleFlyingCircusModel();
            _flyingCircusModel.DeSerialize(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.FLYING_CIRCUS_MODEL));
        }
        else
        {
            _flyingCircusModel = null;
        }

        var playerArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.PLAYER_USER_CARD_LIST);
        this._playerCardModelList = new List<UserBattleAnimCardModel>();
        // Every player card gets the season bonus from the top-level ranking info, and the same
        // bonus id is written into the card's own dictionary when that dictionary lacks one, so
        // the card's own DeSerialize can read it; this changes the caller's dictionary in place.
        foreach (var item in playerArray)
        {
            var cardModel = new UserBattleAnimCardModel();
            var playerRankingInfoJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "ranking_info");
            cardModel.SetSeasonBonus(JsonObject.GetIntegerForKey(playerRankingInfoJsonObj, "season_bonus_id"));
            if(!item.ContainsKey("season_bonus_id")) item.Add("season_bonus_id", JsonObject.GetIntegerForKey(playerRankingInfoJsonObj, "season_bonus_id"));

            // Facilities and circle level are attached before the card parses its data.
            cardModel.setFacilityGroupInformations(_playerFacility, _playerCircleLevel);
            cardModel.DeSerialize(item);
            this._playerCardModelList.Add(cardModel);
        }

        var enemyArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.ENEMY_USER_CARD_LIST);
        this._enemyCardModelList = new List<UserBattleAnimCardModel>();
        // Enemy cards take the same top-level ranking info as the player cards, with the enemy
        // facilities and circle level.
        foreach (var item in enemyArray)
        {
            var cardModel = new UserBattleAnimCardModel();
            var enemyRankingInfoJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "ranking_info");
            cardModel.SetSeasonBonus(JsonObject.GetIntegerForKey(enemyRankingInfoJsonObj, "season_bonus_id"));
            if (!item.ContainsKey("season_bonus_id")) item.Add("season_bonus_id", JsonObject.GetIntegerForKey(enemyRankingInfoJsonObj, "season_bonus_id"));

            cardModel.setFacilityGroupInformations(_enemyFacility, _enemyCircleLevel);
            cardModel.DeSerialize(item);
            this._enemyCardModelList.Add(cardModel);
        }

        var supportArray = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_USER_CARD_LIST);
        // A fresh support card is created even if the support list is empty, in which case it
        // stays an unparsed card model; otherwise only the first entry is used.
        this._supportCard = new UserBattleAnimCardModel();
        foreach (var item in supportArray)
        {
            var supportRankingInfoJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "ranking_info");
            this._supportCard.SetSeasonBonus(JsonObject.GetIntegerForKey(supportRankingInfoJsonObj, "season_bonus_id"));
            if (!item.ContainsKey("season_bonus_id")) item.Add("season_bonus_id", JsonObject.GetIntegerForKey(supportRankingInfoJsonObj, "season_bonus_id"));

            this._supportCard.setFacilityGroupInformations(_supportFacility, _supportCircleLevel);
            this._supportCard.DeSerialize(item);

            // 来ない場合None、2人目以降の投げ銭では2つ以上返ってくる
            break;
        }
    }

    /// <summary>
    /// No lower bound is enforced, so repeated calls can take the count below zero.
    /// </summary>
    public void consumptionSupportCount()
    {
        _supportCount = _supportCount - 1;
    }

    /// <summary>
    /// Overwrites the id and URL that DeSerialize read; both are written back by Serialize.
    /// </summary>
    public void setCommunicationData(string url, int userBattleId)
    {
        _userBattleId = userBattleId;
        _callAgainApiUrl = url;
    }

    public void setExecutionLeaderSkill()
    {
        _isExecutionLeaderSkill = true;
    }

    /// <summary>
    /// Wraps the two selected card numbers in a dictionary with the flying circus keys so the model
    /// is built through the same DeSerialize path as server data.
    /// </summary>
    public void setFlyingCircusModel(int playerNumber, int enemyNumber)
    {
        _flyingCircusModel = new UserBattleFlyingCircusModel();

        _flyingCircusModel.DeSerialize(new Dictionary<string, Object>(){
            {DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_SELECT_CARD, playerNumber},
            {DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_SELECT_CARD, enemyNumber}
        });
    }

    /// <summary>
    /// Reads the nested flying circus block without first checking that the key exists, unlike
    /// setUserBattleAnimCardModel.
    /// </summary>
    public void setFlyingCircusModel(Dictionary<string, Object> jsonObj)
    {
        _flyingCircusModel = new UserBattleFlyingCircusModel();
        _flyingCircusModel.DeSerialize(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.FLYING_CIRCUS_MODEL));
    }

    /// <summary>
    /// A null payload or a missing key both give 0 points for that side.
    /// </summary>
    private void setVictoryPoint(Dictionary<string, Object> jsonObj)
    {
        if (jsonObj != null)
        {
            if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.PLAYER_VICTORY_POINT))
            {
                this._playerVictoryPoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.PLAYER_VICTORY_POINT);
            }
            else
            {
                this._playerVictoryPoint = 0;
            }

            if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.UserBattleModel.ENEMY_VICTORY_POINT))
            {
                this._enemyVictoryPoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserBattle.UserBattleModel.ENEMY_VICTORY_POINT);
            }
            else
            {
                this._enemyVictoryPoint = 0;
            }
        }
        else
        {
            this._playerVictoryPoint = 0;
            this._enemyVictoryPoint = 0;
        }
    }


    /// <summary>
    /// Writes the card lists, score, round, support count, URL, leader skill flag and battle id at
    /// top level, and names, bonus elements, the friend flag, facilities and circle levels in the
    /// nested config; both card lists and all three facility arrays must be set, since a null one
    /// throws NullReferenceException in its loop.
    /// </summary>
    public override Dictionary<string, Object> Serialize()
    {
        Dictionary<string, Object> result = new Dictionary<string, Object>();

        List<Object> playerArray = new List<Object>();
        foreach (UserBattleAnimCardModel card in this._playerCardModelList)
        {
            playerArray.Add(card.Serialize());
        }
        List<Object> enemyArray = new List<Object>();
        foreach (UserBattleAnimCardModel card in this._enemyCardModelList)
        {
            enemyArray.Add(card.Serialize());
        }
        List<Object> supportArray = new List<Object>();
        // The support list always holds exactly one entry, matching the single entry
        // setUserBattleAnimCardModel reads.
        supportArray.Add(_supportCard.Serialize());

        List<Dictionary<string, Object>> playerFacilityArray = new List<Dictionary<string, Object>>();
        foreach (CircleFacilityGroupUserInformation facility in this._playerFacility)
        {
            playerFacilityArray.Add(facility.Serialize());
        }
        List<Dictionary<string, Object>> enemyFacilityArray = new List<Dictionary<string, Object>>();
        foreach (CircleFacilityGroupUserInformation facility in this._enemyFacility)
        {
            enemyFacilityArray.Add(facility.Serialize());
        }
        List<Dictionary<string, Object>> supportFacilityArray = new List<Dictionary<string, Object>>();
        foreach (CircleFacilityGroupUserInformation facility in this._supportFacility)
        {
            supportFacilityArray.Add(facility.Serialize());
        }

        result.Add(DefsJsonKey.UserBattle.UserBattleModel.PLAYER_VICTORY_POINT, _playerVictoryPoint);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.PLAYER_USER_CARD_LIST, playerArray);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.ENEMY_VICTORY_POINT, _enemyVictoryPoint);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.ENEMY_USER_CARD_LIST, enemyArray);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_USER_CARD_LIST, supportArray);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_COUNT, this._supportCount);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.ROUND_COUNT, this._roundCount);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.CALL_AGAIN_API_URL, this._callAgainApiUrl);
        result.Add(DefsJsonKey.UserBattle.UserBattleModel.IS_EXECUTION_LEADER_SKILL, _isExecutionLeaderSkill);
        result.Add(DefsJsonKey.UserBattle.USER_BATTLE_ID, _userBattleId);

        // The flying circus key is written only when a model is set, so loading the result through
        // setUserBattleAnimCardModel gives a null model when it is absent.
        if (_flyingCircusModel != null)
        {
            result.Add(DefsJsonKey.UserBattle.UserBattleModel.FLYING_CIRCUS_MODEL, _flyingCircusModel.Serialize());
        }

        // The friend flag is written as 1 or 0 so DeSerialize reads it back through its non-zero
        // test.
        int isFriend = _isFriend ? 1 : 0;

        Dictionary<string, Object> userBattleConf = new Dictionary<string, Object>(){
            {DefsJsonKey.UserBattle.UserBattleModel.BATTLE_PLAYER_NAME, this._battlePlayerName},
            {DefsJsonKey.UserBattle.UserBattleModel.BATTLE_ENEMY_NAME, this._battleEnemyName},
            {DefsJsonKey.UserBattle.Calculation.BATTLE_BONUS_ELEMENT, this._calculation.SerializeBonusElementList()},
            {DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_FRIEND_FLG, isFriend},
            {DefsJsonKey.UserBattle.UserBattleModel.PLAYER_FACILITY, playerFacilityArray},
            {DefsJsonKey.UserBattle.UserBattleModel.ENEMY_FACILITY, enemyFacilityArray},
            {DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_FACILITY, supportFacilityArray},
            {DefsJsonKey.UserBattle.UserBattleModel.PLAYER_CIRCLE_LEVEL, _playerCircleLevel},
            {DefsJsonKey.UserBattle.UserBattleModel.ENEMY_CIRCLE_LEVEL, _enemyCircleLevel},
            {DefsJsonKey.UserBattle.UserBattleModel.SUPPORT_CIRCLE_LEVEL, _supportCircleLevel}
        };

        result.Add(DefsJsonKey.UserBattle.UserBattleModel.USER_BATTLE_CONF, userBattleConf);
        
        return result;
    }

    /// <summary>
    /// Recalculates the support card's status first so the speed, attack and defense read from its
    /// calculated data are current, then returns them with the thumbnail, name, technique and
    /// evasion text and the remaining support count.
    /// </summary>
    public Dictionary<string, Object> SerializeSupport()
    {
        Dictionary<string, Object> result = null;
        _supportCard.recalculationStatus();
        CardData data = _supportCard._data;
        // The equipped flag picks the branch, and both branches fill the same keys from the same
        // sources.
        if(data.getFlg(CardFlg.EquippedFlg))
        {
            result = new Dictionary<string, Object>()
            {
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_THUMBNAIL, _supportCard.SerializeThumbnail()},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_NAME, _supportCard._data.getStatusStr(CardStatusStr.Name)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_SPEED, _supportCard._calculationData._calculationSpeed},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_ATTACK, _supportCard._calculationData._calculationAttack},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_DEFENSE, _supportCard._calculationData._calculationDefense},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_TECHNIQUE, _supportCard._data.getStatusStr(CardStatusStr.TechniqueText)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_EVASION, _supportCard._data.getStatusStr(CardStatusStr.EvadeText)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_PARTICIPATION, this._supportCount}
            };
        }
        else
        {
            result = new Dictionary<string, Object>()
            {
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_THUMBNAIL, _supportCard.SerializeThumbnail()},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_NAME, _supportCard._data.getStatusStr(CardStatusStr.Name)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_SPEED, _supportCard._calculationData._calculationSpeed},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_ATTACK, _supportCard._calculationData._calculationAttack},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_DEFENSE, _supportCard._calculationData._calculationDefense},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_TECHNIQUE, _supportCard._data.getStatusStr(CardStatusStr.TechniqueText)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_EVASION, _supportCard._data.getStatusStr(CardStatusStr.EvadeText)},
                {DefsJsonKey.UserBattle.SupportInfoModel.SUPPORT_PARTICIPATION, this._supportCount}
            };
        }
        return result;
    }
}
