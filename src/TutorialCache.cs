/*
 * Builds and serves cached JSON that lets the tutorial screens run on asset data instead of real
 * API calls. setTutorialCache must run first. It stores the tutorial-init response, registers
 * master data, and loads each tutorial JSON asset into the shared Cache under the key the matching
 * API result would use. The public get...BySelectLeaderReplace methods read those entries back and
 * patch them so the leader card chosen in the tutorial (TutorialManager's _leaderSelectModel)
 * replaces the placeholder first card. They also attach card, character and skill master lists
 * taken from the stored init response, and setCacheCardExeEvolution writes the evolution-execution
 * data into the composition caches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアル用キャッシュクラス
/// </summary>
public class TutorialCache : SingletonMonoBehaviour<TutorialCache>
{
    /// <summary>
    /// Loads every asset the later tutorial screens need in one pass, and every getter here depends
    /// on it. GET_TUTORIAL_INIT is stored first so that the master data in jsonObj is registered
    /// before any derived data is built.
    /// </summary>
    public void setTutorialCache(Dictionary<string, object> jsonObj) {
        Cache.getInstance().set (DefsCache.ApiResultData.GET_TUTORIAL_INIT, jsonObj);

        //カードレア度，キャラクターマスタなどをキャッシュに登録.
        CacheMasterDataManager.setCardRelatedMasterDataList(jsonObj);

        //Skill系マスター
        CacheMasterDataManager.setCardSkillDataList(jsonObj);

        // Stored under the tutorial's own SELECT_CHARA key rather than an API result key;
        // getGetTutorialCharaCache reads it back.
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_leader_chara, DefsCache.Tutorial.SELECT_CHARA);

        #region ホーム画面に遷移の為登録するキャッシュ

        //UserCard
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_user_card_list, DefsCache.ApiResultData.GET_USER_CARD_LIST);

        //Deck
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_deck_list, DefsCache.ApiResultData.GET_DECK_LIST);

        //Gacha RsultPage
        TutorialResult gachaCache = setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.exe_gacha, DefsCache.ApiResultData.GACHA_RESULT);
        // The gacha asset has no card master data, so the card master list from the init response
        // is copied in and the entry is stored again under the same key.
        Dictionary<string, object> gachaJson = gachaCache._data;
        //カード親密度演出の為カードマスタが必要
        gachaJson[DefsJsonKey.GachaResult.CARD_MASTER] = jsonObj[DefsJsonKey.Tutorial.TutorialDataMaster.CARD_MASTER];
        //オブジェクト上書き
        Cache.getInstance().set(DefsCache.ApiResultData.GACHA_RESULT, gachaJson);

        //進化情報
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_user_card_evo_lis, DefsCache.ApiResultData.CARD_EVOLUTION_INFO);
        // Sets the composition screen's selected card to the placeholder user card ID, which is
        // the same ID the leader replacement data uses, so that screen resolves to the replaced
        // leader card.
        Cache.getInstance ().set (DefsCache.CardCompo.SELECT_USER_CARD_ID, SingletonMonoBehaviour<DefsTutorial>.Instance.PRELACEMENT_USER_CARD_USER_CARD_ID);

        //必殺技補充薬
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_user_item_list, DefsCache.ApiResultData.GET_USER_ITEM);

        #endregion

        #region サポーターカードに遷移の為登録するキャッシュ

        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_chara_list, DefsCache.ApiResultData.GET_SCENARIO_CHARA_LIST);

        //ユーザーバトル中の初期カードレア度などに必要なキャッシュ
        TutorialResult battleDataCache = setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.user_battle_support_data, DefsCache.ApiResultData.GET_USER_BATTLE_SUPPORT_DATA);
        // Builds the support card data by requesting the same asset again through
        // getUserBattleSupportData and wrapping the first list entry under the thumbnail
        // user-card-list key.
        Dictionary<string, object> battleData = getUserBattleSupportData ();
        Cache.getInstance ().set (DefsCache.UserBattle.SUPPORT_CARD_JSONOBJ_DATA, battleData);

        //サポートリスト
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_supporter_list, DefsCache.ApiResultData.GET_USER_BATTLE_SUPPORT_LSIT);

        #endregion

        #region ユーザーバトルに遷移するのに必要なキャッシュ

        //バトルシーン
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_user_battle_play_data, DefsCache.ApiResultData.GET_USER_BATTLE_PLAY_DATA);

        //リザルトシーン
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.get_user_battle_result, DefsCache.ApiResultData.GET_USER_BATTLE_RESULT);

        #endregion

        #region カード進化に遷移する為のキャッシュ

        //カード進化解除演出
        setCacheByRequestTextAsset (Defs.AssetBundleJsonNameByTutorial.exe_user_card_evo, DefsCache.ApiResultData.EXE_USER_CARD_EVO);

        #endregion

    }
    /// <summary>
    /// チュートリアルアセットバンドルjsonFileから.jsonファイルを取得し、キャッシュに登録.
    /// </summary>
    /// <param name="assetBundleKey">アセットバンドルキー</param>
    /// <param name="cacheKey">キャッシュに登録するキー</param>
    private TutorialResult setCacheByRequestTextAsset(Defs.AssetBundleJsonNameByTutorial assetBundleKey, string cacheKey){
        // When TutorialManager returns null, nothing is written to the Cache and the caller
        // receives null.
        TutorialResult tutorialCache = SingletonMonoBehaviour<TutorialManager> .Instance.requestTextAsset (assetBundleKey);
        if (tutorialCache != null) {
            Cache.getInstance().set (cacheKey, tutorialCache._data);
        }
        return tutorialCache;
    }

    /// <summary>
    /// Stored as an int; getLeaderSelectCharaIdCache converts it back and yields 0 while nothing is
    /// stored.
    /// </summary>
    public void setLeaderSelectCharaIdCache(int charaId) {
        Cache.getInstance().set(DefsCache.Tutorial.SELECT_LEADER_CONFIRM, charaId);
    }

    /// <summary>
    /// まだAPIが発行されていないUserCardに対する置換データ
    /// </summary>
    private Dictionary<string, object> selectLeaderReplaceDataByUserCard()
    {
        // Builds a user card entry from fixed tutorial values in DefsTutorial, taking only the
        // card ID from the chosen leader. It stands in for the first card of the cached lists
        // because no real user card exists yet.
        Dictionary<string, object> userCardData = new Dictionary<string, object>();
        userCardData.Add(DefsJsonKey.UserCard.USER_CARD_ID,SingletonMonoBehaviour<DefsTutorial>.Instance.PRELACEMENT_USER_CARD_USER_CARD_ID);
        userCardData.Add(DefsJsonKey.UserCard.CARD_ID,SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId);
        userCardData.Add(DefsJsonKey.UserCard.LEVEL,SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_LEVEL);
        userCardData.Add(DefsJsonKey.UserCard.SKILL_LEVEL,SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_SKILL_LEVEL);
        userCardData.Add(DefsJsonKey.UserCard.LIMIT_BREAK_CNT,SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_LIMIT_BREAK_CNT);
        userCardData.Add(DefsJsonKey.UserCard.FRIEND_SHIP, SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_FRIEND_SHIP);
        userCardData.Add(DefsJsonKey.UserCard.ADD_ATTACK_COUNT, SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_ADD_ATTACK_COUNT);
        userCardData.Add(DefsJsonKey.UserCard.ADD_DEFENSE_COUNT, SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_ADD_DEFENSE_COUNT);
        userCardData.Add(DefsJsonKey.UserCard.ADD_HP_COUNT, SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_ADD_HP_COUNT);
        return userCardData;
    }

    /// <summary>
    /// One scenario character entry for the chosen leader, with the reading field left as an empty
    /// string.
    /// </summary>
    private object createScenarioCategory(){
        Dictionary<string, object> characterSelectInfo = new Dictionary<string, object> ();
        characterSelectInfo.Add (DefsJsonKey.Scenario.characterSelect.CHARACTER_ID, SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._characterId);
        characterSelectInfo.Add (DefsJsonKey.Scenario.characterSelect.CHARACTER_NAME, SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._name);
        characterSelectInfo.Add (DefsJsonKey.Scenario.characterSelect.CHARACTER_YOMI, string.Empty);
        characterSelectInfo.Add (DefsJsonKey.Scenario.characterSelect.DEFAULT_CARD_ID, SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId);
        return characterSelectInfo;
    }

    /// <summary>
    ///  ScenarioCharaListに置換えるデータ.
    /// </summary>
    private object createSelectLeaderReplaceDataByScenario(){
        // Puts the leader entry in as the single item of CATEGORY1, so the scenario character list
        // offers only the chosen leader.
        Dictionary<string, object> characterSelect = new Dictionary<string, object> ();
        characterSelect.Add(
            DefsJsonKey.Scenario.CharaList.CATEGORY1,
            new List<object>() {
                //リーダー选択CARD
                createScenarioCategory()
            });
        return characterSelect;
    }

    /// <summary>
    /// 置換えるUserCard情報を取得
    /// </summary>
    private List<object> getReplaceUserCardData(Dictionary<string, object> data, string key)
    {
        // When key is missing, an empty list is returned and nothing is replaced. For example, a
        // list of three cards comes back with the first replaced by the leader placeholder and the
        // other two unchanged. The list is patched in place, so data also holds the replaced
        // entry.
        List<object> userCardList = new List<object>();
        if(data.ContainsKey(key))
        {
            userCardList = data[key] as List<object>;
        }
        //置換え
        if(0 < userCardList.Count)
        {
            userCardList[0] = selectLeaderReplaceDataByUserCard();
        }
        return userCardList;
    }

    /// <summary>
    /// Patches the dictionary read for GET_USER_CARD_LIST so that its first card is the chosen
    /// leader.
    /// </summary>
    public Dictionary<string, object> getUserCardListCacheBySelectLeaderReplace(){
        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_USER_CARD_LIST);
        cacheBase[DefsJsonKey.UserCard.LIST] = getReplaceUserCardData(cacheBase, DefsJsonKey.UserCard.LIST);
        return cacheBase;
    }

    /// <summary>
    /// Reuses the patched user-card list for the deck, so the deck and card list screens show the
    /// same leader card.
    /// </summary>
    public Dictionary<string, object> getDeckListCacheBySelectLeaderReplace(){
        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_DECK_LIST);
        cacheBase[DefsJsonKey.UserCard.LIST] = getUserCardListCacheBySelectLeaderReplace()[DefsJsonKey.UserCard.LIST];
        return cacheBase;
    }

    /// <summary>
    /// Patches the battle play data in three ways. The first player card becomes the leader, the
    /// battle card images come from the leader's card master, and the master lists are copied from
    /// the init response.
    /// </summary>
    public Dictionary<string, object> getUserBattlePlayDataCacheBySelectLeaderReplace(){
        //getUserBattlePlayDataControllerより引用
        Dictionary<string, object> tutorialCacheBase = Cache.getInstance().get (DefsCache.ApiResultData.GET_TUTORIAL_INIT) as Dictionary<string, object>;
        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_USER_BATTLE_PLAY_DATA);

        cacheBase[DefsJsonKey.GetUserBattlePlayData.PLAYER_USER_CARD_LIST] = getReplaceUserCardData(cacheBase, DefsJsonKey.GetUserBattlePlayData.PLAYER_USER_CARD_LIST);
        //TutorialのJSONファイルにbattle_conf.code_nameがない為、置換helper.
        Dictionary<string, object> cardMasterRes = CacheMasterDataManager.getCardMasterByPrimaryKey(SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId);
        Dictionary<string, object> userBattleConfcache = cacheBase[DefsJsonKey.GetUserBattlePlayData.USER_BATTLE_CONF] as Dictionary<string, object>;
        userBattleConfcache[DefsJsonKey.GetUserBattlePlayData.BATTLE_CARD_IMG] = cardMasterRes["card_img_path"].ToString();
        userBattleConfcache[DefsJsonKey.GetUserBattlePlayData.BATTLE_CARD_BG_IMG] = cardMasterRes["card_bg_img_path"].ToString();
        cacheBase[DefsJsonKey.GetUserBattlePlayData.USER_BATTLE_CONF] = userBattleConfcache;

        cacheBase[DefsJsonKey.GetUserBattlePlayData.CARD_MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.CARD_MASTER];
        cacheBase[DefsJsonKey.GetUserBattlePlayData.CHARACTER_MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.CHARA_MASTER];
        cacheBase[DefsJsonKey.GetUserBattlePlayData.SKILL_MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.SKILL_MASTER];

        return cacheBase;
    }

    /// <summary>
    /// Requests the support data asset on every call instead of reading the Cache. It returns a new
    /// dictionary holding only the first entry of the asset's user card list, and an empty list
    /// makes the [0] index throw.
    /// </summary>
    private Dictionary<string, object> getUserBattleSupportData(){
        Dictionary<string, object> data = new Dictionary<string, object>();
        TutorialResult tutorialCache = getJsonCache (Defs.AssetBundleJsonNameByTutorial.user_battle_support_data);
        data.Add(
            DefsJsonKey.Thumbnail.USER_CARD_LIST,
            JsonObject.GetListJsonDicForKey (tutorialCache._data, DefsJsonKey.UserCard.LIST) [0]);
        return data; 
    }

    /// <summary>
    /// Builds a model from the leader's card master, then rewrites the result's battle info and
    /// replaces the friendship-max list with a single entry for the leader.
    /// </summary>
    public Dictionary<string, object> getUserBattleResultBySelectLeaderReplace(){
        Dictionary<string, object> tutorialCacheBase = Cache.getInstance().get (DefsCache.ApiResultData.GET_TUTORIAL_INIT) as Dictionary<string, object>;
        TutorialCardMasterModel leaderModel = new TutorialCardMasterModel();
        leaderModel.DeSerialize(CacheMasterDataManager.getCardMasterByPrimaryKey(SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId));

        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_USER_BATTLE_RESULT);
        Dictionary<string, object> data = JsonObject.GetJsonDicForKey (cacheBase, DefsJsonKey.GetUserBattleResult.USER_BATTLE_INFO);
        cacheBase[DefsJsonKey.GetUserBattleResult.USER_BATTLE_INFO] = setUserBattleResultInfo (leaderModel._card_id, data);
        cacheBase [DefsJsonKey.GetUserBattleResult.FRIENDSHIP_MAX_LIST] = createUserBattleResultFriendshipMaxList (leaderModel);
        cacheBase[DefsJsonKey.GetUserBattleResult.CARD_MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.CARD_MASTER];
        return cacheBase;
    }

    /// <summary>
    /// Adds the init response's card master list to the support list under the card master key.
    /// </summary>
    public Dictionary<string, object> getUserBattleSelectSupportCache(){
        Dictionary<string, object> tutorialCacheBase = Cache.getInstance().get (DefsCache.ApiResultData.GET_TUTORIAL_INIT) as Dictionary<string, object>;
        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_USER_BATTLE_SUPPORT_LSIT);
        cacheBase[DefsJsonKey.Card.MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.CARD_MASTER];
        return cacheBase;
    }

    /// <summary>
    /// Returns a list with exactly one entry, built from the leader's card ID, friendship-max line,
    /// card image URL and voice asset URL.
    /// </summary>
    private List<object> createUserBattleResultFriendshipMaxList(TutorialCardMasterModel model){
        Dictionary<string, object> friendshipMaxList = new Dictionary<string, object> {
            { DefsJsonKey.GetUserBattleResult.FriendshipMaxList.CARD_ID, model._card_id },
            { DefsJsonKey.GetUserBattleResult.FriendshipMaxList.SELIF, model._friendshipMaxSelif },
            { DefsJsonKey.GetUserBattleResult.FriendshipMaxList.CARD_IMG_URL, model._cardImgUrl },
            { DefsJsonKey.GetUserBattleResult.FriendshipMaxList.VOICE_ASSET_URL, model._voiceAssetUrl }
        };
        return new List<object> () { friendshipMaxList };
    }

    /// <summary>
    /// Overwrites four battle-info fields in baseJsonObj and returns that same dictionary. The
    /// fields are the leader card ID, the supporter leader card from the support asset, and the
    /// start and end friendship points from DefsTutorial.
    /// </summary>
    private Dictionary<string, object> setUserBattleResultInfo(int cardId,  Dictionary<string, object> baseJsonObj = null){
        baseJsonObj [DefsJsonKey.GetUserBattleResult.UserBattleInfo.CARD_ID1] = cardId;
        baseJsonObj [DefsJsonKey.GetUserBattleResult.UserBattleInfo.SUPPORTER_LEADER_CARD] = getUserBattleSupportData()[DefsJsonKey.UserCard.LIST];
        baseJsonObj [DefsJsonKey.GetUserBattleResult.UserBattleInfo.ST_FRIENDSHIP_PT1] = SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_BATTLE_RESULT_ST_FRIENDSHIP_PT1;
        baseJsonObj [DefsJsonKey.GetUserBattleResult.UserBattleInfo.ED_FRIENDSHIP_PT1] = SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_BATTLE_RESULT_ED_FRIENDSHIP_PT1;
        return baseJsonObj;
    }

    /// <summary>
    /// Replaces the evolution info's user card list with a single leader placeholder entry, so the
    /// evolution list is resolved for the leader card only.
    /// </summary>
    public Dictionary<string, object> getTutorialEvoInfoCache(){
        Dictionary<string, object> tutorialCacheBase = Cache.getInstance().get (DefsCache.ApiResultData.GET_TUTORIAL_INIT) as Dictionary<string, object>;
        Dictionary<string, object> cacheBase = getTutorialResultByJsonObj (DefsCache.ApiResultData.CARD_EVOLUTION_INFO);
        cacheBase[DefsJsonKey.Evolve.USER_CARD_LIST] = new List<object>{selectLeaderReplaceDataByUserCard()};
        cacheBase[DefsJsonKey.Evolve.CARD_MASTER] = tutorialCacheBase[DefsJsonKey.Tutorial.TutorialDataMaster.CARD_MASTER];
        return cacheBase;
    }

    //private
    private Dictionary<string, object> getTutorialResultByJsonObj(string key){
        // Returns null both when the key is unset and when the stored value is not a
        // Dictionary<string, object>. The getters that index the result rely on setTutorialCache
        // having stored it.
        object data = Cache.getInstance().get (key);
        return (data != null)? data as Dictionary<string, object> : null;
    }

    public Dictionary<string, object> getTutorialInitApiResult() {
        return getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_TUTORIAL_INIT);
    }
    public Dictionary<string, object> getGetTutorialCharaCache(){
        return getTutorialResultByJsonObj (DefsCache.Tutorial.SELECT_CHARA);
    }

    public Dictionary<string, object> getTutorialUserItemCache(){
        return getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_USER_ITEM);
    }

    /// <summary>
    /// Replaces the character list with the single-leader category built by
    /// createSelectLeaderReplaceDataByScenario.
    /// </summary>
    public Dictionary<string, object> getTutorialScenarioCharaListCache () {
        Dictionary<string, object> cache = getTutorialResultByJsonObj (DefsCache.ApiResultData.GET_SCENARIO_CHARA_LIST);
        cache [DefsJsonKey.Scenario.CharaList.CHARACTER_LIST] = createSelectLeaderReplaceDataByScenario ();
        return cache;
    }

    /// <summary>
    /// Fills the evolution-execution entry with the leader as base card, its evolution target, both
    /// card masters and the material items. It then hands the entry to CardEvolution and marks the
    /// composition process as evolution.
    /// </summary>
    public void setCacheCardExeEvolution(){
        EvolutionCardMasterModel evolModel = getEvolutionSelectLeader ();

        //Json
        Dictionary<string, object> tryData = getTutorialResultByJsonObj(DefsCache.ApiResultData.EXE_USER_CARD_EVO);
        tryData[DefsJsonKey.Evolve.USER_CARD_LIST] = createEvolutionBaseCardData(evolModel);
        tryData[DefsJsonKey.Evolve.CARD_MASTER] = createEvolutionMasterData(evolModel);
        tryData[DefsJsonKey.Evolve.CardEvolutionAnim.MTRL_ITEM_ID_LIST] = createEvolutionMtrlItemIdListData(evolModel);

        //Cache-Set
        CardEvolution.setExeCache(tryData);
        CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Evolution);
    }

    /// <summary>
    /// Deserializes the patched evolution info, whose only user card is the leader placeholder.
    /// </summary>
    private GetCardEvolutionListModel createGetCardEvolutionListModel(){
        //TutorialのAssetBundleから取得したdataを格納し直し.
        Dictionary<string, object> data = getTutorialEvoInfoCache ();
        GetCardEvolutionListModel model = new GetCardEvolutionListModel ();
        model.DeSerialize (data);
        return model;
    }

    /// <summary>
    /// 選択したLeaderに対しての進化先を取得
    /// </summary>
    /// <returns>The evolution select leader.</returns>
    private EvolutionCardMasterModel getEvolutionSelectLeader(){
        // Returns null when the evolution list has no entry keyed by the leader's card ID.
        GetCardEvolutionListModel model = createGetCardEvolutionListModel ();
        return (!model._evolutionCardMasterModelByCardIdKey.ContainsKey (SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId)) 
            ? null 
            : model._evolutionCardMasterModelByCardIdKey [SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId];
    }


    /// <summary>
    /// The base entry is the full leader placeholder. The evolved entry reuses the placeholder user
    /// card ID, level and limit-break count, with the target card ID taken from the model.
    /// </summary>
    private object createEvolutionBaseCardData(EvolutionCardMasterModel model = null){
        Dictionary<string, object> userCardList = new Dictionary<string, object> ();

        //ベースカード
        userCardList.Add (DefsJsonKey.Evolve.CardEvolutionAnim.BASE_CARD, this.selectLeaderReplaceDataByUserCard());
        //素材カード
        userCardList.Add(
            DefsJsonKey.Evolve.CardEvolutionAnim.EVO_CARD,
            new Dictionary<string, object>() {
                { DefsJsonKey.UserCard.USER_CARD_ID,SingletonMonoBehaviour<DefsTutorial>.Instance.PRELACEMENT_USER_CARD_USER_CARD_ID },
                { DefsJsonKey.UserCard.CARD_ID,model._evolutionCardId },
                { DefsJsonKey.UserCard.LEVEL,SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_LEVEL },
                { DefsJsonKey.UserCard.LIMIT_BREAK_CNT,SingletonMonoBehaviour<DefsTutorial>.Instance.RELACEMENT_USER_CARD_LIMIT_BREAK_CNT},
            });

        return userCardList;
    }

    /// <summary>
    /// Serializes each material model in list order.
    /// </summary>
    private object createEvolutionMtrlItemIdListData(EvolutionCardMasterModel model = null){
        List<object> materialList = new List<object>();
        foreach (EvolutionMaterialModel evoModel in model._materialModelList) {
            materialList.Add(evoModel.Serialize());
        }
        return materialList;
    }

    /// <summary>
    /// Returns two card master entries in order: the leader's current card first, then its
    /// evolution target.
    /// </summary>
    private object createEvolutionMasterData(EvolutionCardMasterModel model = null){
        List<object> cardMasterList = new List<object>();
        cardMasterList.Add (CacheMasterDataManager.getCardMasterByPrimaryKey(SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._cardId));
        cardMasterList.Add (CacheMasterDataManager.getCardMasterByPrimaryKey(model._evolutionCardId));
        return cardMasterList;
    }

    /// <summary>
    /// Looks up the leader's character master and returns its result image path.
    /// </summary>
    public string getUserBattleAnimResultPath(){
        //UserBattleResult Animetion Path For SelectLeader CharaId.
        Dictionary<string, object> characterMasterRes = CacheMasterDataManager.getCharacterMasterByPrimaryKey (SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectModel._characterId);
        return JsonObject.GetStringForKey (characterMasterRes, DefsJsonKey.UserBattle.RESULT_IMAGE_PATH);
    }

    public int getLeaderSelectCharaIdCache(){
        object data = Cache.getInstance ().get (DefsCache.Tutorial.SELECT_LEADER_CONFIRM);
        // Returns 0 when no leader ID has been stored.
        return (data != null)? System.Convert.ToInt32(data) : 0;
    }

    /// <summary>
    /// Forms the enum name by appending TutorialManager's selected leader chara ID to key. This
    /// only happens when key itself is a defined name; otherwise None is returned. Enum.Parse
    /// throws if the combined name is not defined.
    /// </summary>
    private Defs.AssetBundleJsonNameByTutorial getAssetBundleJsonNameFromLeaderSelect(string key){
        if (System.Enum.IsDefined (typeof(Defs.AssetBundleJsonNameByTutorial), key)) {
            return (Defs.AssetBundleJsonNameByTutorial) System.Enum.Parse (typeof(Defs.AssetBundleJsonNameByTutorial), key + SingletonMonoBehaviour<TutorialManager>.Instance._leaderSelectCharaId.ToString());
        }
        return Defs.AssetBundleJsonNameByTutorial.None;
    }

    /// <summary>
    /// Goes straight to TutorialManager's asset request without reading or writing the Cache.
    /// </summary>
    private TutorialResult getJsonCache(Defs.AssetBundleJsonNameByTutorial enumKey)
    {
        return SingletonMonoBehaviour<TutorialManager>.Instance.requestTextAsset(enumKey);
    }
}
