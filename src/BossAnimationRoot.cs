/*
 * Drives the boss battle animation scene from its intro to the next scene. startAnim shows the
 * start UI for 1.9 seconds and then enables the info animator. onStartWaitTap switches to the
 * touch UI and, half a second later, lets Update accept a tap. The tap runs continueTapedAnim,
 * which counts the battle as won when the enemy HP in BossAnimMgr is at or below zero, plays the
 * success or fail UI, and starts a 2.5 second coroutine that writes the outcome to Cache and
 * PlayerPrefs. Update then watches the flags those coroutines set (_isSuccess, or a lose flag of 2
 * on BossAnim) and pushes the next scene on the next tap.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バトルアニメーションシーンのルートクラス
/// </summary>
public class BossAnimationRoot : MonoBehaviour {
	/// <summary>
	/// Scene animator whose SuccessState integer is set to 1 on a win and to 0 on a loss.
	/// </summary>
	[SerializeField] Animator _animator;
	/// <summary>
	/// Stays idle until InfoAnimStart enables it at the end of the opening coroutine.
	/// </summary>
	[SerializeField] Animator _InfoAnim;

	[SerializeField] BossAnimationUIRoot _uiAnimationRoot;

	//各パーツのスプライトレンダラー
	[SerializeField] SpriteRenderer _playerBodyImage;       //自分側体のスプライト
	[SerializeField] SpriteRenderer _bossBodyImage;         //相手側の体のスプライト
	[SerializeField] Image _bossZoomedBodyImage;
	[SerializeField] Image _handImage;
	[SerializeField] Image _touchEffectImage;
	[SerializeField] BossAnim _bossAnim;
	[SerializeField] DalsaVio.CharaContrailsController _charaContrailsPlayer;
	[SerializeField] DalsaVio.CharaContrailsController _charaContrailsBoss;

	[SerializeField] GameObject _playerContrailObj;
	[SerializeField] GameObject _bossContrailObj;

	/// <summary>
	/// True only from half a second after onStartWaitTap until the first mouse press, which
	/// updateCheckTap consumes.
	/// </summary>
	bool _isWaitingTap;
	/// <summary>
	/// Set from startAnim's argument and again by returnResultScene after a win; while true, a tap
	/// in the last branch of Update changes scene and clears it.
	/// </summary>
	bool _isSuccess;

	int _playerCharaID;
	string _playerContrailColor;
	string _playerContrailRight;
	string _playerContrailleft;
	int _touchColorID;
	int _touchHandID;
	int _enemyCharaID;
	int _enemyContrailColor;
	string _enemyContrailRight;
	string _enmeyContrailLeft;
	string _bgImg;

	void Update( ) {
		if ( _isWaitingTap ) {
			updateCheckTap( );
		}
		// Lose flags are checked before the success path, stage boss first, so a value of 2 set by
		// returnQuestAnimScene takes priority over _isSuccess. A tap is either a left mouse press
		// or the first touch beginning this frame.
		if(_bossAnim._setStageBossLose == 2)
		{
			if( 	Input.GetMouseButtonDown(0) || 
				( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began ) )
			{
				// Clears the stored stage boss result and both boss-type flags before leaving, so
				// the next boss scene does not see this battle's state.
				_bossAnim.deleteStageBossResult( );
				_bossAnim._isRaidBoss = false;
				_bossAnim._isStageBoss = false;
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.QuestSelectStage );
			}
		}
		else if(_bossAnim._setRaidBossLose == 2)
		{
			if( 	Input.GetMouseButtonDown(0) || 
				( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began ) )
			{
				_bossAnim.deleteRaidBossResult( );
				_bossAnim._isRaidBoss = false;
				_bossAnim._isStageBoss = false;
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.QuestAnim );
			}
		}
		else
		{
			// Raid boss is tested before stage boss; if neither flag is set, the tap is ignored
			// and _isSuccess stays true.
			if( _isSuccess ) {
				if( 		Input.GetMouseButtonDown(0) || 
						( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began ) ) {
					if(_bossAnim._isRaidBoss)
					{
						_isSuccess = false;
						_bossAnim._isRaidBoss = false;
						_bossAnim._isStageBoss = false;
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.RaidResult );
					}
					else if(_bossAnim._isStageBoss)
					{
						_isSuccess = false;
						_bossAnim._isRaidBoss = false;
						_bossAnim._isStageBoss = false;
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.QuestResult );
						//クエスト結果（ボスバトル結果報酬表示）シーンへ遷移
					}
				}
			}
		}
	}

	/// アニメーション開始
	public void	startAnim( bool isSuccess ) {
		_isWaitingTap = false;
		_isSuccess = isSuccess;
		StartCoroutine( coroutineStartAnim( ) );

		//レイドボス：タッチエフェクト等に利用する背景画像を生成します
		if(_bossAnim._isRaidBoss)
		{
			_bossAnim.createRaidBattleBg();
		}
	}

	public void setContrailColor( Color color ) {
		_touchEffectImage.color = color;
	}

	IEnumerator coroutineStartAnim( ) {
		_uiAnimationRoot.setState( BossAnimationUIRoot.UIState.StartUI );
		// The start UI stays up for 1.9 seconds before the info animation takes over.
		yield return new WaitForSeconds( 1.9f );
		//アニメーションの再生終了時にイベント発生
		InfoAnimStart();
		_uiAnimationRoot.setState( BossAnimationUIRoot.UIState.None );
	}

	public void InfoAnimStart() {
		_InfoAnim.enabled = true;
	}

	public void setSprites( Sprite playerBodySprite, Sprite bossBodySprite, Sprite handSprite ) {
		_playerBodyImage.sprite = playerBodySprite;
		_bossBodyImage.sprite = bossBodySprite;
		_bossZoomedBodyImage.sprite = bossBodySprite;
		_handImage.sprite = handSprite;
	}

	public void contrailDisplay( bool _isDisplay ) {
		_playerContrailObj.SetActive( _isDisplay );
		_bossContrailObj.SetActive( _isDisplay );
	}

	/// <summary>
	/// バトルシーンで殴る前画面に行く．
	/// </summary>
	void onStartWaitTap( ) {
		_uiAnimationRoot.setState( BossAnimationUIRoot.UIState.TouchUI );

		contrailDisplay( false );
		StartCoroutine( coroutineWaitTapLater( ) );
	}

	IEnumerator coroutineWaitTapLater( ) {
		// The half-second delay means a press made just as the touch UI appears is not taken as
		// the attack tap.
		yield return new WaitForSeconds( 0.5f );
		_isWaitingTap = true;
	}

	//タップ受け取り後のアニメーション
	void continueTapedAnim( ) {
		// An enemy HP at or below zero turns the battle into a win for whichever boss type is
		// active; otherwise the result already stored on BossAnim is used.
		if(_bossAnim._isRaidBoss)
		{
			if(SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp <= 0)
				_bossAnim._raidBossBattleResult = 1;
		}
		else if(_bossAnim._isStageBoss)
		{
			if(SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp <= 0)
				_bossAnim._stageBossbattleResult = 1;
		}

		// Example: a raid boss left at 0 HP sets _raidBossBattleResult to 1, so the success UI
		// plays. If a result holds a value other than 0 or 1 while neither is 1, neither branch
		// runs and no follow-up coroutine starts.
		if(_bossAnim._stageBossbattleResult == 1 || _bossAnim._raidBossBattleResult == 1)
		{
			_uiAnimationRoot.setState( BossAnimationUIRoot.UIState.SuccessUI );
			_animator.SetInteger( "SuccessState", 1 );
			StartCoroutine( returnResultScene() );
		}
		else if(_bossAnim._stageBossbattleResult == 0 && _bossAnim._raidBossBattleResult == 0)
		{
			_uiAnimationRoot.setState( BossAnimationUIRoot.UIState.FailUI );
			_animator.SetInteger( "SuccessState", 0 );
			StartCoroutine( returnQuestAnimScene() );
		}
	}

	IEnumerator returnResultScene() {
		//ResultAPIを呼び出す等のシーン移動待ち処理
		yield return new WaitForSeconds( 2.5f );
		//レイドボスクリアダイアログ表示フラグ
		//Cacheを参照する
		if(_bossAnim._isRaidBoss)
		{
			// On a raid win the lose flag is reset to 0 and cached with the raid battle ID, and
			// the saved raid stage background URL and name are removed from PlayerPrefs.
			_bossAnim._setRaidBossLose = 0;
			Cache.getInstance ().set (DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, _bossAnim._setRaidBossLose);
			Cache.getInstance ().set (DefsCache.QuestAnim.RAID_BOSS_BATTLE_ID, _bossAnim._raidBattleID);

			//reset bgImg_url plyerpref
			PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_RAID_BOSS_STAGE_BG_URL.ToString() );
			PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_RAID_BOSS_STAGE_NAME.ToString() );
		}
		else if(_bossAnim._isStageBoss)
		{
			Cache.getInstance ().set (DefsCache.QuestAnim.STAGE_BOSS_BATTLE_ID, _bossAnim._stageBattleID);

			//reset bgImg_url plyerpref
			PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_STAGE_ANIM_BG_URL.ToString() );
			PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_STAGE_NAME.ToString() );
		}
		// Setting this last lets Update take the next tap and change scene only after the cache
		// writes above are done.
		_isSuccess = true;
	}

	IEnumerator returnQuestAnimScene() {
		//ResultAPIを呼び出す等のシーン移動待ち処理
		yield return new WaitForSeconds( 2.5f );
		//レイドボスクリアダイアログ表示フラグ
		//Cacheを参照する
		if(_bossAnim._raidBossBattleResult == 0 && _bossAnim._isRaidBoss)
		{
			// A lose flag of 2 is what Update waits for before returning to the quest scenes on
			// the next tap.
			_bossAnim._setRaidBossLose = 2;
			Cache.getInstance ().set (DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, _bossAnim._setRaidBossLose);
			Cache.getInstance ().set (DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, _bossAnim._isRaidBossBattleID);
		}
		else if(_bossAnim._stageBossbattleResult == 0 && _bossAnim._isStageBoss)
		{
			_bossAnim._setStageBossLose = 2;
			Cache.getInstance ().set (DefsCache.QuestAnim.SELECT_STAGEBOSS_LOSE, _bossAnim._setStageBossLose);
		}
	}

	void updateCheckTap( ) {
		// Only a left mouse press is checked here, unlike Update's scene-change checks, which also
		// read touches. Clearing the flag first makes each tap count only once.
		if( Input.GetMouseButtonDown( 0 ) ) {
			_isWaitingTap = false;
			continueTapedAnim( );
		}
	}
	#region サウンド関数
	public void playBossApproachSE() 
	{

		SoundManager.Instance.playSE (DefsSound.SE.se_034);

	}
	public void playBossFlyingSE() 
	{
		SoundManager.Instance.playLoopSE (DefsSound.LoopSE.se_035);
	}
	public void stopBossFlyingSE() 
	{
		SoundManager.Instance.stopLoopSE();
	}
	public void beforeTouch() 
	{
		SoundManager.Instance.playSE (DefsSound.SE.se_048);
	}
	#endregion
}
