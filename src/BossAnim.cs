/*
 * Runs a boss battle scene: on opening it picks a raid boss or a stage boss battle, requests it
 * from the server, and copies the result into the BossAnimMgr singleton and the BossInfoPanel2
 * deck icons. After a successful new request it saves ApiManager's history URL in encrypted player
 * prefs under a raid or stage key. On the next opening, a saved URL sends control to a ComeBack
 * coroutine, which fetches that URL again instead of starting a new battle. Each path caches
 * master data, fills per-card lists, loads asset bundles and a background texture, and then
 * openScene calls BossAnimMgr.init and the panel's firstSet. closeScene deletes both saved URLs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DalsaVio;

public class BossAnim : MonoBehaviourBase {
	public int _setStageBossLose ;
	public int _setRaidBossLose ;
	/// <summary>
	/// Set from the stage model's boss battle ID after each successful stage response, whether the
	/// battle is new or fetched again.
	/// </summary>
	public int _stageBattleID ;
	/// <summary>
	/// Set from the raid model's raid battle ID after each successful raid response.
	/// </summary>
	public int _raidBattleID ;
	public int _raidBossBattleResult ;
	public int _stageBossbattleResult ;
	/// <summary>
	/// Read from the cache in openScene; a value above zero selects the raid path, and RaidBattle
	/// sends it as the ready raid battle ID parameter.
	/// </summary>
	public int _isRaidBossBattleID ;
	/// <summary>
	/// Read from the cache in openScene and sent by ExeStageBossBattleAPI as the user quest ID;
	/// used only when the raid ID is not positive.
	/// </summary>
	public int _isStageBossBattleID ;
	/// <summary>
	/// openScene sets this and _isRaidBoss to show which branch ran; when neither cached ID is
	/// positive, neither flag is changed.
	/// </summary>
	public bool _isStageBoss ;
	public bool _isRaidBoss ;
	/// <summary>
	/// Filled by the loadTexture callback on the stage paths and turned into the _battleBG sprite.
	/// </summary>
	private Texture2D _stageBG ;
	[SerializeField]
	private Image _battleBG ;
	/// <summary>
	/// Replaced with a new instance before each stage deserialization, so values from an earlier
	/// response are not carried over.
	/// </summary>
	private ExeStageBossBattleModel _stageBossBattleModel = new ExeStageBossBattleModel();
	/// <summary>
	/// One instance is kept, and every raid response is deserialized into it.
	/// </summary>
	private RaidBattleModel _raidBattleModel = new RaidBattleModel();
	private int _stage_id ;
	/// <summary>
	/// Filled by getRaidBattleImage; createRaidBattleBg needs it loaded before it is called.
	/// </summary>
	private Texture2D _raidBG ;
	/// <summary>
	/// Starts a new raid battle and copies the response into the shared managers. It does not load
	/// the background; openScene runs getRaidBattleImage after it. On a failed response nothing is
	/// stored or copied.
	/// </summary>
	IEnumerator RaidBattle () {
		var rbID = _isRaidBossBattleID;
		// The attack type chosen earlier is read from the cache; a null value converts to 0.
		var battle_type = Convert.ToInt32( Cache.getInstance().get( DefsCache.QuestAnim.ATTACK_TYPE ));
		var dic = new Dictionary<string, object>(){
			{ Api.AddParamKey.EXE_READY_RAID_BATTLE_ID , rbID},
			{ Api.AddParamKey.EXE_RAID_BATTLE_ATTACK_TYPE , battle_type}			
		};

		ApiResult result = null;
		// The yield waits for the request coroutine, so the callback has filled result before it
		// is checked below.
		yield return StartCoroutine( ApiManager.Instance.requestApi( Api.Url.EXE_RAID_BATTLE, ( ApiResult r ) 
			=> result = r, dic )
		);
		if( result._isSuccess ) {
			// Saves the history URL before deserializing, so the next openScene finds it and takes
			// the ComeBack path instead of sending a new execute request.
			setRaidBossResult();
			_raidBattleModel.DeSerialize( result._data );
			// Registers the card-related master data in the response, which the card and character
			// lookups below read.
			CacheMasterDataManager.setCardRelatedMasterDataList( result._data );
			_raidBattleID = _raidBattleModel._raid_battle_id;
			BossAnimMgr.Instance._playerAssetUrl        = _raidBattleModel._player_asset_url;
			BossAnimMgr.Instance._raidBossAssetUrl      = _raidBattleModel._enemy_asset_url;
			BossAnimMgr.Instance._playerCharaID         = _raidBattleModel._player_chara_id;
			BossAnimMgr.Instance._playerCharaName       = _raidBattleModel._player_chara_name;
			BossAnimMgr.Instance._playerContrailColor   = _raidBattleModel._player_contrail_color;
			BossAnimMgr.Instance._playerContrailRight   = _raidBattleModel._player_contrail_right;
			BossAnimMgr.Instance._playerContrailleft    = _raidBattleModel._player_contrail_left;
			BossAnimMgr.Instance._touchHandID           = _raidBattleModel._touch_hand_id;
			BossAnimMgr.Instance._touch_hand_img_path   = _raidBattleModel._touch_hand_img;
			BossAnimMgr.Instance._enemyCharaID          = _raidBattleModel._enemy_chara_id;
			BossAnimMgr.Instance._enemyCharaName        = _raidBattleModel._enemy_chara_name;
			BossAnimMgr.Instance._enemyContrailColor    = _raidBattleModel._enemy_contrail_color;
			BossAnimMgr.Instance._enemyContrailRight    = _raidBattleModel._enemy_contrail_right;
			BossAnimMgr.Instance._enemyContrailLeft     = _raidBattleModel._enemy_contrail_left;
			BossAnimMgr.Instance._bgImg                 = _raidBattleModel._bg_img;
			BossAnimMgr.Instance._bossImg               = _raidBattleModel._enemy_boss_img;
			BossAnimMgr.Instance._enemyMaxHp            = _raidBattleModel._enemy_max_hp;
			BossAnimMgr.Instance._enemyNowHp            = _raidBattleModel._enemy_now_hp;


			//キャラIDからスプライト情報を取ってくる
			foreach( BattleUserCardModel _model in _raidBattleModel._battle_user_card_list ){

				// Runs for every entry, including empty slots with card ID 0, and appends one SD
				// asset URL and one character ID per entry. This keeps both BossAnimMgr lists in
				// the same order as _battle_user_card_list. The lists are appended to here, not
				// cleared.
				var card_data               = CacheMasterDataManager.getCardMasterByPrimaryKey( _model._card_id );
				var character_id            = JsonObject.GetIntegerForKey( card_data, DefsJsonKey.Card.CHARACTER_ID );
				var character_info          = CacheMasterDataManager.getCharacterMasterByPrimaryKey(character_id);
				var sd_info_url 			= JsonObject.GetStringForKey( character_info, "sdchara_asset_url");

				BossAnimMgr.Instance._sdcharaAssetUrl.Add(sd_info_url);
				BossAnimMgr.Instance._characterId.Add(character_id);

			}

			// For card IDs [12, 0, 7], slots 0 and 2 get attack and HP calculations plus a deck
			// icon at their own index. Slot 1 only appends 0 to _cardAttack.
			for( var i = 0 ;i < _raidBattleModel._battle_user_card_list.Count ; i++){
				var card_id = _raidBattleModel._battle_user_card_list[i]._card_id;
				if(card_id != 0){
					// The card master entry is looked up by card ID, so every non-zero ID in the
					// list must be present in _raid_card_master.
					BossAnimMgr.Instance.calcAttackParam(_raidBattleModel._battle_user_card_list[i],_raidBattleModel._raid_card_master[card_id]);
					BossAnimMgr.Instance.calcHpParam(_raidBattleModel._battle_user_card_list[i],_raidBattleModel._raid_card_master[card_id]);
					// Each icon finishes before the next slot is processed, because the loop waits
					// on every setPlayerDeckIcon coroutine.
					yield return StartCoroutine(SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<BossInfoPanel2>().setPlayerDeckIcon( i , card_id, _raidBattleModel._raid_card_master[card_id]._card_asset_url ));
				}else{
					BossAnimMgr.Instance._cardAttack.Add(0);
				}
			}

			// The two bundles load one after the other, after the asset URLs above have been
			// copied to BossAnimMgr.
			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setPlayerAssetBundle() );
			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setRaidBossAssetBundle() );

		}

	}
	/// <summary>
	/// Starts a new stage boss battle for the selected quest. It follows the same steps as
	/// RaidBattle, then also loads the stage background and sets the _battleBG sprite before
	/// returning.
	/// </summary>
	IEnumerator ExeStageBossBattleAPI () {
		var qID = _isStageBossBattleID;

		var dic = new Dictionary<string, object>(){
			{ Api.AddParamKey.GET_USER_QUEST_ID , qID}
		};

		ApiResult result = null;
		yield return StartCoroutine( ApiManager.Instance.requestApi( Api.Url.EXE_STAGE_BOSS_BATTLE, ( ApiResult r ) 
			=> result = r, dic )
		);

		if( result._isSuccess ) {

			// Saves the history URL right after success, as on the raid path, so a later opening
			// can fetch the same stage battle again.
			setStageBossResult();

			_stageBossBattleModel = new ExeStageBossBattleModel();
	

			// Master data is registered before deserializing here; the raid paths do it the other
			// way round.
			CacheMasterDataManager.setCardRelatedMasterDataList( result._data );
			_stageBossBattleModel.DeSerialize( result._data );

			_stageBattleID = _stageBossBattleModel._boss_battle_id;

			BossAnimMgr.Instance._playerCharaID = 		_stageBossBattleModel._player_chara_id;
			BossAnimMgr.Instance._playerCharaName = 	_stageBossBattleModel._player_chara_name;
			BossAnimMgr.Instance._playerContrailColor = _stageBossBattleModel._player_contrail_color;
			BossAnimMgr.Instance._playerContrailRight = _stageBossBattleModel._player_contrail_right;
			BossAnimMgr.Instance._playerContrailleft = 	_stageBossBattleModel._player_contrail_left;
			BossAnimMgr.Instance._touchHandID =		 	_stageBossBattleModel._touch_hand_id;
			BossAnimMgr.Instance._touch_hand_img_path = _stageBossBattleModel._touch_hand_img;
			BossAnimMgr.Instance._enemyCharaID =		_stageBossBattleModel._enemy_chara_id;
			BossAnimMgr.Instance._enemyCharaName =		_stageBossBattleModel._enemy_chara_name;
			BossAnimMgr.Instance._enemyContrailColor =	_stageBossBattleModel._enemy_contrail_color;
			BossAnimMgr.Instance._enemyContrailRight =	_stageBossBattleModel._enemy_contrail_right;
			BossAnimMgr.Instance._enemyContrailLeft =	_stageBossBattleModel._enemy_contrail_left;
			BossAnimMgr.Instance._enemyMaxHp = 			_stageBossBattleModel._enemy_max_hp;
			BossAnimMgr.Instance._enemyNowHp = 			_stageBossBattleModel._enemy_now_hp;
			BossAnimMgr.Instance._bgImg = 				_stageBossBattleModel._bg_img ;
			BossAnimMgr.Instance._bossImg = 			_stageBossBattleModel._enemy_boss_img;
			BossAnimMgr.Instance._playerAssetUrl = 		_stageBossBattleModel._player_asset_url ;
			BossAnimMgr.Instance._raidBossAssetUrl = 	_stageBossBattleModel._enemy_asset_url ;


			//キャラIDからスプライト情報を取ってくる
			foreach( BattleUserCardModel _model in _stageBossBattleModel._battle_user_card_list ){

				var card_data               = CacheMasterDataManager.getCardMasterByPrimaryKey( _model._card_id );
				var character_id            = JsonObject.GetIntegerForKey( card_data, DefsJsonKey.Card.CHARACTER_ID );
				var character_info          = CacheMasterDataManager.getCharacterMasterByPrimaryKey(character_id);
				var sd_info_url 			= JsonObject.GetStringForKey( character_info, "sdchara_asset_url");

				BossAnimMgr.Instance._sdcharaAssetUrl.Add(sd_info_url);
				BossAnimMgr.Instance._characterId.Add(character_id);

			}

			for( var i = 0 ;i < _stageBossBattleModel._battle_user_card_list.Count ; i++){
				var card_id = _stageBossBattleModel._battle_user_card_list[i]._card_id;
				if(card_id != 0){
					BossAnimMgr.Instance.calcAttackParam(_stageBossBattleModel._battle_user_card_list[i], _stageBossBattleModel._stage_boss_card_master[card_id]);
					BossAnimMgr.Instance.calcHpParam(_stageBossBattleModel._battle_user_card_list[i],_stageBossBattleModel._stage_boss_card_master[card_id]);
					yield return StartCoroutine(SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<BossInfoPanel2>().setPlayerDeckIcon( i , card_id, _stageBossBattleModel._stage_boss_card_master[card_id]._card_asset_url));
				}else{
					BossAnimMgr.Instance._cardAttack.Add(0);
				}
			}

			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setPlayerAssetBundle() );
			// The stage path loads the stage boss bundle, while both raid paths load the raid boss
			// bundle.
			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setStageBossAssetBundle() );

			// _stageBG is assigned in the callback, so the sprite is built only after this yield
			// has returned.
			yield return StartCoroutine( ResourceManager.loadTexture( _stageBossBattleModel._bg_img, ( Texture2D texture ) => {
				_stageBG = texture;
			}));



			// The rectangle covers the whole texture with its pivot at the lower left; a 1024×768
			// texture gives Rect(0, 0, 1024, 768).
			_battleBG.sprite = UnityEngine.Sprite.Create( _stageBG,new Rect(0, 0, _stageBG.width, _stageBG.height), Vector2.zero);


		}

	

	}
	/// <summary>
	/// Fetches the saved stage battle URL again instead of sending a new execute request, then
	/// processes the response exactly as ExeStageBossBattleAPI does. It does not save the URL
	/// again; the key stays until it is deleted.
	/// </summary>
	IEnumerator ExeStageBossBattleAPI_ComeBack () {
		var url = getStageBossResult();
		var result = new ApiResult();
		var serverWWW = new ServerWWW();
		// Uses ServerWWW directly with the saved URL and an empty second argument instead of
		// ApiManager.requestApi, then builds the ApiResult itself.
		yield return StartCoroutine( serverWWW.Access(  url, string.Empty ) );
		result.DeSerialize( serverWWW );

		// Logs the URL, API status and raw JSON of the repeated request.
		Lg.d("[URL] : " + url) ;

		Lg.d("[API_STATUS] : " + result._apiStatus);
		Lg.d("[JSON] :" + result._json);

		if( result._isSuccess ) {

			_stageBossBattleModel = new ExeStageBossBattleModel();

			_stageBossBattleModel.DeSerialize( result._data );
			CacheMasterDataManager.setCardRelatedMasterDataList( result._data );

			_stageBattleID = _stageBossBattleModel._boss_battle_id;

			BossAnimMgr.Instance._playerCharaID = 		_stageBossBattleModel._player_chara_id;
			BossAnimMgr.Instance._playerCharaName = 	_stageBossBattleModel._player_chara_name;
			BossAnimMgr.Instance._playerContrailColor = _stageBossBattleModel._player_contrail_color;
			BossAnimMgr.Instance._playerContrailRight = _stageBossBattleModel._player_contrail_right;
			BossAnimMgr.Instance._playerContrailleft = 	_stageBossBattleModel._player_contrail_left;
			BossAnimMgr.Instance._touchHandID =		 	_stageBossBattleModel._touch_hand_id;
			BossAnimMgr.Instance._touch_hand_img_path = _stageBossBattleModel._touch_hand_img;
			BossAnimMgr.Instance._enemyCharaID =		_stageBossBattleModel._enemy_chara_id;
			BossAnimMgr.Instance._enemyCharaName =		_stageBossBattleModel._enemy_chara_name;
			BossAnimMgr.Instance._enemyContrailColor =	_stageBossBattleModel._enemy_contrail_color;
			BossAnimMgr.Instance._enemyContrailRight =	_stageBossBattleModel._enemy_contrail_right;
			BossAnimMgr.Instance._enemyContrailLeft =	_stageBossBattleModel._enemy_contrail_left;
			BossAnimMgr.Instance._enemyMaxHp = 			_stageBossBattleModel._enemy_max_hp;
			BossAnimMgr.Instance._enemyNowHp = 			_stageBossBattleModel._enemy_now_hp;
			BossAnimMgr.Instance._bgImg = 				_stageBossBattleModel._bg_img ;
			BossAnimMgr.Instance._bossImg = 			_stageBossBattleModel._enemy_boss_img;
			BossAnimMgr.Instance._playerAssetUrl = 		_stageBossBattleModel._player_asset_url ;
			BossAnimMgr.Instance._raidBossAssetUrl = 	_stageBossBattleModel._enemy_asset_url ;


			//キャラIDからスプライト情報を取ってくる
			foreach( BattleUserCardModel _model in _stageBossBattleModel._battle_user_card_list ){

				var card_data               = CacheMasterDataManager.getCardMasterByPrimaryKey( _model._card_id );
				var character_id            = JsonObject.GetIntegerForKey( card_data, DefsJsonKey.Card.CHARACTER_ID );
				var character_info          = CacheMasterDataManager.getCharacterMasterByPrimaryKey(character_id);
				var sd_info_url 			= JsonObject.GetStringForKey( character_info, "sdchara_asset_url");

				BossAnimMgr.Instance._sdcharaAssetUrl.Add(sd_info_url);
				BossAnimMgr.Instance._characterId.Add(character_id);

			}

			for( var i = 0 ;i < _stageBossBattleModel._battle_user_card_list.Count ; i++){
				var card_id = _stageBossBattleModel._battle_user_card_list[i]._card_id;
				if(card_id != 0){
					BossAnimMgr.Instance.calcAttackParam(_stageBossBattleModel._battle_user_card_list[i], _stageBossBattleModel._stage_boss_card_master[card_id]);
					BossAnimMgr.Instance.calcHpParam(_stageBossBattleModel._battle_user_card_list[i],_stageBossBattleModel._stage_boss_card_master[card_id]);
					yield return StartCoroutine(SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<BossInfoPanel2>().setPlayerDeckIcon( i , card_id, _stageBossBattleModel._stage_boss_card_master[card_id]._card_asset_url));
				}else{
					BossAnimMgr.Instance._cardAttack.Add(0);
				}
			}

			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setPlayerAssetBundle() );
			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setStageBossAssetBundle() );

			// Loads the stage background again from the response, as the new-battle path does.
			yield return StartCoroutine( ResourceManager.loadTexture( _stageBossBattleModel._bg_img, ( Texture2D texture ) => {
				_stageBG = texture;
			}));

			_battleBG.sprite = UnityEngine.Sprite.Create( _stageBG,new Rect(0, 0, _stageBG.width, _stageBG.height), Vector2.zero);
		}
	}

	/// <summary>
	/// Raid counterpart of ExeStageBossBattleAPI_ComeBack. It fetches the saved raid URL and
	/// processes the response like RaidBattle, without saving the URL again. openScene loads the
	/// background afterwards.
	/// </summary>
	IEnumerator RaidBattleAPI_ComeBack () {
		var url = getRaidBossResult();
		var result = new ApiResult();
		var serverWWW = new ServerWWW();
		yield return StartCoroutine( serverWWW.Access(  url, string.Empty ) );
		result.DeSerialize( serverWWW );

		Lg.d("[URL] : " + url) ;

		Lg.d("[API_STATUS] : " + result._apiStatus);
		Lg.d("[JSON] :" + result._json);
		

		if( result._isSuccess ) {
			// Deserializes into the same raid model instance that RaidBattle uses.
			_raidBattleModel.DeSerialize( result._data );
			CacheMasterDataManager.setCardRelatedMasterDataList( result._data );
			_raidBattleID = _raidBattleModel._raid_battle_id;
			BossAnimMgr.Instance._playerAssetUrl        = _raidBattleModel._player_asset_url;
			BossAnimMgr.Instance._raidBossAssetUrl      = _raidBattleModel._enemy_asset_url;
			BossAnimMgr.Instance._playerCharaID         = _raidBattleModel._player_chara_id;
			BossAnimMgr.Instance._playerCharaName       = _raidBattleModel._player_chara_name;
			BossAnimMgr.Instance._playerContrailColor   = _raidBattleModel._player_contrail_color;
			BossAnimMgr.Instance._playerContrailRight   = _raidBattleModel._player_contrail_right;
			BossAnimMgr.Instance._playerContrailleft    = _raidBattleModel._player_contrail_left;
			BossAnimMgr.Instance._touchHandID           = _raidBattleModel._touch_hand_id;
			BossAnimMgr.Instance._touch_hand_img_path   = _raidBattleModel._touch_hand_img;
			BossAnimMgr.Instance._enemyCharaID          = _raidBattleModel._enemy_chara_id;
			BossAnimMgr.Instance._enemyCharaName        = _raidBattleModel._enemy_chara_name;
			BossAnimMgr.Instance._enemyContrailColor    = _raidBattleModel._enemy_contrail_color;
			BossAnimMgr.Instance._enemyContrailRight    = _raidBattleModel._enemy_contrail_right;
			BossAnimMgr.Instance._enemyContrailLeft     = _raidBattleModel._enemy_contrail_left;
			BossAnimMgr.Instance._bgImg                 = _raidBattleModel._bg_img;
			BossAnimMgr.Instance._bossImg               = _raidBattleModel._enemy_boss_img;
			BossAnimMgr.Instance._enemyMaxHp            = _raidBattleModel._enemy_max_hp;
			BossAnimMgr.Instance._enemyNowHp            = _raidBattleModel._enemy_now_hp;


			//キャラIDからスプライト情報を取ってくる
			foreach( BattleUserCardModel _model in _raidBattleModel._battle_user_card_list ){

				var card_data               = CacheMasterDataManager.getCardMasterByPrimaryKey( _model._card_id );
				var character_id            = JsonObject.GetIntegerForKey( card_data, DefsJsonKey.Card.CHARACTER_ID );
				var character_info          = CacheMasterDataManager.getCharacterMasterByPrimaryKey(character_id);
				var sd_info_url 			= JsonObject.GetStringForKey( character_info, "sdchara_asset_url");

				BossAnimMgr.Instance._sdcharaAssetUrl.Add(sd_info_url);
				BossAnimMgr.Instance._characterId.Add(character_id);

			}

			for( var i = 0 ;i < _raidBattleModel._battle_user_card_list.Count ; i++){
				var card_id = _raidBattleModel._battle_user_card_list[i]._card_id;
				if(card_id != 0){
					BossAnimMgr.Instance.calcAttackParam(_raidBattleModel._battle_user_card_list[i], _raidBattleModel._raid_card_master[card_id]);
					BossAnimMgr.Instance.calcHpParam(_raidBattleModel._battle_user_card_list[i],_raidBattleModel._raid_card_master[card_id]);
					yield return StartCoroutine(SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<BossInfoPanel2>().setPlayerDeckIcon( i , card_id, _raidBattleModel._raid_card_master[card_id]._card_asset_url ));
				}else{
					BossAnimMgr.Instance._cardAttack.Add(0);
				}
			}

			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setPlayerAssetBundle() );
			yield return StartCoroutine( SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance.setRaidBossAssetBundle() );

		}
	}
	/// <summary>
	/// Chooses one of four paths. With no saved URLs, a raid ID above zero wins: for raid 5 and
	/// stage 3 the raid runs. Otherwise a positive stage ID starts a stage battle, and if neither
	/// is positive no request is made. A saved stage URL is checked before a saved raid URL. Every
	/// path then runs init and firstSet.
	/// </summary>
	public override IEnumerator openScene() {
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu( true, true ) ;
		SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<BossInfoPanel2>();

		if( getStageBossResult() == string.Empty && getRaidBossResult() == string.Empty){
			// Both keys are deleted even though both values were found empty.
			deleteStageBossResult();
			deleteRaidBossResult();
			_isRaidBossBattleID = Convert.ToInt32( Cache.getInstance().get( DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID) );
			_isStageBossBattleID = Convert.ToInt32( Cache.getInstance().get( DefsCache.QuestAnim.SELECT_STAGE_BATTLE_ID) );
			if(_isRaidBossBattleID > 0){
				_isRaidBoss = true;
				_isStageBoss = false;
				// Raid data must be loaded before its background texture, because
				// getRaidBattleImage reads _bg_img from the raid model.
				yield return StartCoroutine( RaidBattle() );
				yield return StartCoroutine( getRaidBattleImage() );
			}else if( _isStageBossBattleID > 0){
				_isRaidBoss = false;
				_isStageBoss = true;
				yield return StartCoroutine( ExeStageBossBattleAPI() );
			}
		}else if( getStageBossResult() != string.Empty ){
			_isRaidBoss = false;
			_isStageBoss = true;
			yield return StartCoroutine( ExeStageBossBattleAPI_ComeBack() );

		}else{
			_isRaidBoss = true;
			_isStageBoss = false;
			yield return StartCoroutine( RaidBattleAPI_ComeBack() );
			// Same order as the new raid path: the response is copied first, then its background
			// texture is loaded.
			yield return StartCoroutine( getRaidBattleImage() );
		}
		// Runs after the chosen path has filled BossAnimMgr, and before the panel's first setup.
		BossAnimMgr.Instance.init();
		yield return StartCoroutine( SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<BossInfoPanel2>().firstSet());
	}
	/// <summary>
	/// No opening animation; it yields once and ends.
	/// </summary>
	public override IEnumerator openAnimation()
	{
		yield return true ;
	}
	
	/// <summary>
	/// Unloads unused assets, re-enables the background manager and slides the main menu back in.
	/// It also deletes both saved URLs, so the next opening starts a fresh battle request instead
	/// of a ComeBack.
	/// </summary>
	public override IEnumerator closeScene( SceneManager.Scenes nextScene )
	{
		Resources.UnloadUnusedAssets() ;
		BackgroundManager.Instance.gameObject.SetActive( true ) ;

		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );

		deleteStageBossResult();
		deleteRaidBossResult();
		yield return true ;
	}

	/// <summary>
	/// Stores ApiManager's history URL as a string under the stage key. It is called right after a
	/// successful stage execute request.
	/// </summary>
	private void setStageBossResult(){
		EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_STAGE_BOSS_BATTLE_URL, SingletonMonoBehaviour<ApiManager>.Instance._historyUrl.ToString());
	}

	/// <summary>
	/// openScene compares this value with string.Empty to decide whether a stage battle can be
	/// fetched again.
	/// </summary>
	private string getStageBossResult(){
		return EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_STAGE_BOSS_BATTLE_URL);
	}

	/// <summary>
	/// Public, so other code can clear the saved stage URL; it calls PlayerPrefs.DeleteKey with the
	/// key's string form.
	/// </summary>
	public void deleteStageBossResult(){
		PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_STAGE_BOSS_BATTLE_URL.ToString());
	}

	/// <summary>
	/// Raid counterpart of setStageBossResult, called right after a successful raid execute
	/// request.
	/// </summary>
	private void setRaidBossResult(){
		EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_RAID_BOSS_BATTLE_URL, SingletonMonoBehaviour<ApiManager>.Instance._historyUrl.ToString());
	}
	
	private string getRaidBossResult(){
		return EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_RAID_BOSS_BATTLE_URL);
	}
	
	/// <summary>
	/// Public, so other code can clear the saved raid URL.
	/// </summary>
	public void deleteRaidBossResult(){
		PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_RAID_BOSS_BATTLE_URL.ToString());
	}

	/// <summary>
	/// Rebuilds the _battleBG sprite from _stageBG, which one of the stage paths must have loaded
	/// first.
	/// </summary>
	public void createStageBattleBg(){
		_battleBG.sprite = UnityEngine.Sprite.Create( _stageBG,new Rect(0, 0, _stageBG.width, _stageBG.height), Vector2.zero);
	}

	/// <summary>
	/// Loads the raid model's background image into _raidBG without changing the sprite;
	/// createRaidBattleBg applies it.
	/// </summary>
	IEnumerator getRaidBattleImage(){
		yield return StartCoroutine( ResourceManager.loadTexture( _raidBattleModel._bg_img, ( Texture2D texture ) => {
			_raidBG = texture;
		}));
	}

	/// <summary>
	/// Needs getRaidBattleImage to have finished; it builds a full-texture sprite with a lower-left
	/// pivot, like the stage background.
	/// </summary>
	public void createRaidBattleBg(){
		_battleBG.sprite = UnityEngine.Sprite.Create( _raidBG,new Rect(0, 0, _raidBG.width, _raidBG.height), Vector2.zero);
	}
}
