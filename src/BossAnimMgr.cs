/*
 * Drives the boss animation scene. init starts the animation with sprites that
 * BossAnimAssetBundleMgr has already loaded, picking the boss sprite from BossAnim's stage or raid
 * flag. It then sets up the player and boss contrails from string fields this class reads but
 * never sets. It also computes each player card's attack and HP from master data and user card
 * progress, appending them to _cardAttack and _cardHp in call order. Static tables map rarity
 * codes to lists of maximum levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossAnimMgr  : SingletonMonoBehaviour<BossAnimMgr> {

	//レアリティごとのキャラの最大レベル
	public static readonly List<int> NORMAL 			        = new List<int> { 20, 25, 30, 30 };
	public static readonly List<int> RARE_AROUSAL               = new List<int> { 35, 35, 35, 35 };
	public static readonly List<int> RARE 			            = new List<int> { 35, 40, 50, 60 };
	public static readonly List<int> SUPER_RARE_AROUSAL         = new List<int> { 70, 70, 70, 70 };
	public static readonly List<int> SUPER_RARE 			    = new List<int> { 60, 70, 80, 80 };
	public static readonly List<int> SPECIAL_SUPER_RARE_AROUSAL = new List<int> { 90, 90, 90, 90 };
	public static readonly List<int> SPECIAL_SUPER_RARE 	    = new List<int> { 80, 90, 100, 100 };
	public static readonly List<int> ULTRA_RARE_AROUSAL         = new List<int> { 110, 110, 110, 110 };
	public static readonly List<int> ULTRA_RARE 			    = new List<int> { 100, 110, 120, 120 };

	public static readonly float[] TREND_TYPE_LIST = new float[]{ 0.0f, 0.7f, 1.0f, 1.5f };

	/// <summary>
	/// Base rarity codes step by ten (10 to 50), and code + 1 selects the arousal variant, e.g. 21
	/// maps to SUPER_RARE_AROUSAL.
	/// </summary>
	public static readonly Dictionary<int, List<int>> MAX_LEVEL_OF_RARITY = new Dictionary<int, List<int>>
	{
		{ 10, NORMAL },
		{ 11, RARE_AROUSAL },
		{ 20, RARE },
		{ 21, SUPER_RARE_AROUSAL },
		{ 30, SUPER_RARE },
		{ 31, SPECIAL_SUPER_RARE_AROUSAL },
		{ 40, SPECIAL_SUPER_RARE },
		{ 41, ULTRA_RARE_AROUSAL },
		{ 50, ULTRA_RARE }
	};
	//レベル別パラメータの計算
	private static readonly int HP_RISING_VALUE = 200;
	private static readonly int ATTACK_RISING_VALUE = 200;
    
	public void init()
	{
		// init always starts with isSuccess false, then turns all contrails on.
		startBossAnimation( false );
		_animationRoot.contrailDisplay( true );
	}

	//アニメーション開始
	private void startBossAnimation( bool isSuccess )
	{
		// Stage boss is checked first, so it wins if both flags are set; with neither set,
		// setSprites is skipped and the root keeps its previous sprites.
		if(_bossAnim._isStageBoss)
		{
			_animationRoot.setSprites(SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._playerBodySprite,SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._stageBossBodySprite,SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._playerHandSprite);
		}
		else if(_bossAnim._isRaidBoss)
		{
			_animationRoot.setSprites(SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._playerBodySprite,SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._raidBossBodySprite,SingletonMonoBehaviour<BossAnimAssetBundleMgr>.Instance._playerHandSprite);
		}
		_animationRoot.startAnim(isSuccess);

		// Colors and positions are passed as the raw strings held in the public contrail fields.
		_charaContrailsPlayer.setContrailColor( _playerContrailColor );
		_charaContrailsPlayer.setContrailPos( _playerContrailleft,_playerContrailRight);
		_charaContrailsBoss.setContrailColor( _enemyContrailColor );
		_charaContrailsBoss.setContrailPos( _enemyContrailLeft,_enemyContrailRight);

		// The touch effect reuses the player's contrail color.
		_charaContrailsPlayer.setTouchColor( _playerContrailColor );
	}

	//自キャラの攻撃値計算
	public void calcAttackParam( BattleUserCardModel userCardModel, BossBattleCardMasterModel cardMasterModel  )
	{
		// Unpacks the two models into the private overload; the rarity and trend come from the
		// master, the level and counts from the user card.
		calcAttackParam(
			userCardModel._level,
			cardMasterModel._attack_def,
			cardMasterModel._attack_max,
			cardMasterModel._attack_trend,
			cardMasterModel._rarity,
			userCardModel._limit_break_cnt,
			userCardModel._add_at_cnt
		);

	}
	
	private void calcAttackParam(
		int level,
		int baseAttack, int maxAttack, int trend,
		int rarity, int limitBreakCnt, int attackCnt
		)
	{
		int cardAttack = 0;
		int isFullAttack = 0;

		// The level cap depends on both rarity and limit break count, and it bounds the growth
		// curve used below.
		int cardMaxLevel = CardLevel.getCardMaxLevel( rarity, limitBreakCnt );
		CardMasterModel.CardParameter cardParam = new CardMasterModel.CardParameter( baseAttack, maxAttack, CardTrend.getTrend( trend ) );
		// attackCnt counts extra attack boosts, each scaled by Defs.ADD_ATTACK_RISING_VALUE inside
		// calculateParameter.
		cardAttack = CardMasterModel.calculateParameter( cardParam, cardMaxLevel, level, Defs.ADD_ATTACK_RISING_VALUE, attackCnt );

		// If the cache returns null, Convert.ToInt32 yields 0 and the attack is left unchanged.
		isFullAttack = Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.IS_FULL_ATTACK));
		if(isFullAttack == 1)
		{
			// With the full-attack flag set, a computed 1200 becomes 3600.
			cardAttack *= 3;
		}
		// Results accumulate, so the nth entry belongs to the nth call since the list was last
		// reset.
		_cardAttack.Add( cardAttack );
	}

	//自キャラのHP計算
	public void calcHpParam( BattleUserCardModel userCardModel, BossBattleCardMasterModel cardMasterModel  )
	{
		calcHpParam(
			userCardModel._level,
			cardMasterModel._hp_def,
			cardMasterModel._hp_max,
			cardMasterModel._hp_trend,
			cardMasterModel._rarity,
			userCardModel._limit_break_cnt,
			userCardModel._add_hp_cnt
		);

	}
	
	private void calcHpParam(
		int level,
		int baseHp, int maxHp, int trend,
		int rarity, int limit_break_cnt, int hpCnt
		)
	{
		int cardHp = 0;

		int cardMaxLevel = CardLevel.getCardMaxLevel( rarity, limit_break_cnt );
		CardMasterModel.CardParameter cardParam = new CardMasterModel.CardParameter( baseHp, maxHp, CardTrend.getTrend( trend ) );
		// Same curve as attack, but with the HP rising value and no full-attack multiplier.
		cardHp = CardMasterModel.calculateParameter( cardParam, cardMaxLevel, level, Defs.ADD_HP_RISING_VALUE, hpCnt  );
		_cardHp.Add( cardHp );
	}

	//コントレイル表示切り替え
	public void setContrailAll(bool enable)
	{
		_charaContrailsPlayer.setContrail(enable);
		_charaContrailsBoss.setContrail(enable);
	}

	//背景スクロール
	public void setMoveBG(float speed)
	{
		// Only the U scroll speed of the main map is changed.
		_scrolController.MainMapSpeedU = speed;
	}

	//ステージボスかのフラグを送る
	public bool getisStageBoss()
	{
		return _bossAnim._isStageBoss;
	}

	[SerializeField] BossAnimationRoot _animationRoot;
	[SerializeField] DalsaVio.CharaContrailsController _charaContrailsPlayer;
	[SerializeField] DalsaVio.CharaContrailsController _charaContrailsBoss;

	[SerializeField] BossAnim _bossAnim;
	[SerializeField] Tool_UVScrollController   _scrolController;
	//手の画像
	[SerializeField] Sprite[] handSprites;

	/// <summary>
	/// Read by BossAnimAssetBundleMgr as the player's bundle URL.
	/// </summary>
	public string  _playerAssetUrl;		
	/// <summary>
	/// Read by both the stage-boss and raid-boss loaders in BossAnimAssetBundleMgr.
	/// </summary>
	public string _raidBossAssetUrl;
	public int   _playerCharaID = 0;        // 自キャラID
	public string _playerCharaName;
	public string _playerContrailColor;
	public string _playerContrailRight;
	public string _playerContrailleft;
	public int _touchHandID = 0;    // 手のID
	/// <summary>
	/// Resource path of the texture that becomes the player's hand sprite.
	/// </summary>
	public string _touch_hand_img_path;

	public int   _enemyCharaID = 0;         // 敵キャラID
	public string _enemyCharaName;
	public int _enemyMaxHp;
	public int _enemyNowHp;
	public string _enemyContrailColor;
	public string _enemyContrailRight;
	public string _enemyContrailLeft;
	public List<string> _sdcharaAssetUrl = new List<string>();
	public List<int> _characterId = new List<int>();
	public List<Dictionary<string,object>> _cardDate = new List<Dictionary<string, object>>();
	public List<int> _cardAttack;
	public List<int> _cardHp;
	public string _bgImg;
	public string _bossImg;
	public string _playerUrl;
	public string _bossUrl;
}
