/*
 * Runs a card battle between a player deck and an enemy deck as a state machine over
 * UserBattleState. It saves progress to encrypted player prefs so an interrupted battle can be
 * resumed. init prepares the visuals and counters, and either restores saved card stats (retry) or
 * writes a fresh save. startGameFlow then enters VSDisplay or the last saved state, so it must
 * follow init, which zeroes the fields startGameFlow reloads. setState saves each state and calls
 * its init method, moving through SelectCard, SkillActivate, SupportActivate and BattleStart.
 * Public callbacks then loop back to SelectCard until one side's dead count reaches its deck count
 * and EndUserBattle shows the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx.Json;

namespace DalsaVio
{
	/// <summary>
	/// ユーザーバトルの管理クラス。
	/// </summary>
	public class UserBattleMgr : SingletonMonoBehaviour<UserBattleMgr>
	{
		public static readonly int ANIMATION_MAX = 3;

		/// <summary>
		/// Current state, assigned only by setState, which also writes it to prefs.
		/// </summary>
		public UserBattleState _state;
		/// <summary>
		/// This class only ever assigns None, at the start of card selection and before death
		/// handling.
		/// </summary>
		public BattleState _battle_state;

		/// <summary>
		/// Set true once either side's dead count reaches its deck count; cleared by init.
		/// </summary>
		public bool _isBattleEnd = false;

		// プレイヤー用の背景
		[SerializeField]
		private Player _player;

		// エネミー用の背景
		[SerializeField]
		private Player _enemyPlayer;

		// 雲
		[SerializeField]
		private GameObject _cloud = null;

		// 戦闘しているデッキの番号 (プレイヤー)
		public int _battlePlayerDeckNum = 0;

		// 戦闘しているデッキの番号 (エネミー)
		public int _battleEnemyDeckNum = 0;

		/// <summary>
		/// Deck sizes taken from InfoPanel in startGameFlow and used as the end thresholds; until
		/// then both are zero, so resultInt would report a draw.
		/// </summary>
		private int _playerDeckCount = 0;
		private int _enemyDeckCount = 0;

		// カードが死んだ数 (プレイヤー)
		public int _playerDeadCount = 0;

		// カードが死んだ数 (エネミー)
		public int _enemyDeadCount = 0;

		// カードが死んでいるか (プレイヤー)
		public bool _isPlayerCardDead;

		// カードが復活済みか (プレイヤー)
		public bool _isPlayerCardReraise = false;

		// カードが死んでいるか (エネミー)
		public bool _isEnemyCardDead;

		// カードが復活済みか (エネミー)
		public bool _isEnemyCardReraise = false;

		// ユーザーバトルデータのパス管理用
		private int _passCount = 0;
		/// <summary>
		/// Counts death-animation callbacks in judgmentDeadAnim until it matches the number of
		/// cards that died this round.
		/// </summary>
		private int _deadPassCount = 0;

		// スキル発動用のパス管理用
		public int _skillCount = 0;
		private int _skillPassCount = 0;

		// サポート発動回数
		private int _supportActivateCount = 0;

		// サポート発動する番号
		private int _supportActivateNum = 0;

		// 引き分け時死亡したカードが存在するか判定
		public bool _isDrawDead = false;

		/// <summary>
		/// Shown in init with its animator off; backAnimStart or resetBackAnim turns the animator
		/// on, and initEndUserBattle hides it.
		/// </summary>
		[SerializeField]
		private BattleAnimationRoot _battleAnimRoot = null;

		/// <summary>
		/// Set by startGameFlow from the saved state. The matching init method then replays saved
		/// outcomes instead of rolling again. Each flag is cleared by the next state's init: skill
		/// in SupportActivate, support in BattleStart, battle in SelectCard.
		/// </summary>
		private bool _retrySkill = false;
		private bool _retrySupport = false;
		private bool _retryBattle = false;

		/// <summary>
		/// True only between init on a retry and the first setState call, which clears it.
		/// </summary>
		public bool _isResetInit = false;

		/// <summary>
		/// 初期化
		/// </summary>
		public void init()
		{
			_isResetInit = BattleMasterMgr.Instance._isRetry;

			_cloud.SetActive( true );

			_player.init();
			_enemyPlayer.init();

			// キャラクター画像の設定
			_player.SetSprite( BattleAssetBundleMgr.Instance._playerBodySprite, BattleAssetBundleMgr.Instance._playerFootSprite );
			_enemyPlayer.SetSprite( BattleAssetBundleMgr.Instance._enemyBodySprite, BattleAssetBundleMgr.Instance._enemyFootSprite );

			// Contrail colours come from the play data, separately for each side.
			_player.SetContrailColor( BattleMasterMgr.Instance.getGetUserBattlePlayData().getPlayerContrailColor() );
			_enemyPlayer.SetContrailColor( BattleMasterMgr.Instance.getGetUserBattlePlayData().getEnemyContrailColor() );

			_battleAnimRoot.gameObject.SetActive( true );
			// Keeps the background animation still until the battle flow starts it.
			_battleAnimRoot.disableAnimator();

			// Every counter is zeroed here; on retry startGameFlow reloads them from prefs
			// afterwards.
			_battlePlayerDeckNum = 0;
			_battleEnemyDeckNum = 0;
			_passCount = 0;
			_deadPassCount = 0;
			_supportActivateCount = 0;
			_skillCount = 0;
			_skillPassCount = 0;
			_playerDeadCount = 0;
			_enemyDeadCount = 0;
			_isBattleEnd = false;
			_isDrawDead = false;

			// Leader skills run on every init. On a retry, the stats they adjust are then
			// overwritten from the saved JSON by resetDeckInfo.
			BattleMasterMgr.Instance.actionLeaderSkill();

			// プレイヤーとエネミーデッキの情報をセット
			BattleGUIMgr.Instance.getPanel<InfoPanel>().setCardData( BattleMasterMgr.Instance._player_deck_data, BattleMasterMgr.Instance._enemy_deck_data );

			// リトライ時の処理
			if( BattleMasterMgr.Instance._isRetry )
			{
				// デッキ情報の再取得
				resetDeckInfo( BattleMasterMgr.Instance._player_deck_data, BattleMasterMgr.Instance._enemy_deck_data );

				// 2度目以降のセット
				BattleGUIMgr.Instance.getPanel<InfoPanel>().resetCardData( BattleMasterMgr.Instance._player_deck_data, BattleMasterMgr.Instance._enemy_deck_data );

				// リザルト画面用のスキル記録
				BattleGUIMgr.Instance.getPanel<ResultPanel2>().reRecodeSkill();

				// カードが死んでいるかチェック
				_isPlayerCardDead = Convert.ToBoolean( Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD ) ) );
				// Flags are stored as "0" or "1" strings; any nonzero number reads back as true.
				_isEnemyCardDead = Convert.ToBoolean( Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD ) ) );
			}
			else
			{
				// A fresh battle marks both sides dead, so the first SelectCard takes the branch
				// where an enemy card is searched and the player picks a card.
				_isPlayerCardDead = true;
				_isEnemyCardDead = true;
				_isPlayerCardReraise = false;
				_isEnemyCardReraise = false;

				// デッキの情報を保存
				BattleMasterMgr.Instance.saveDeck();

				// リトライ用のリストを消去
				PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_SKILL_NAME_LIST.ToString() );
				// Removes the skill name lists kept for a retry, so a new battle starts with none.
				PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_SKILL_NAME_LIST.ToString() );
				PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_SKILL_NAME_LIST.ToString() );

				// Writes an initial value for each retry key, so startGameFlow can read every one
				// if the battle is retried before any round finishes.
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_PLAYER_DECK_NUM, _battlePlayerDeckNum.ToString() );
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_ENEMY_DECK_NUM, _battleEnemyDeckNum.ToString() );

				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD, Convert.ToInt32( _isPlayerCardDead ).ToString() );
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD, Convert.ToInt32( _isEnemyCardDead ).ToString() );

				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_DEAD_COUNT, _playerDeadCount.ToString() );
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_DEAD_COUNT, _enemyDeadCount.ToString() );

				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_ACTIVATE_COUNT, _supportActivateCount.ToString() );
			}
		}

		/// <summary>
		/// 各デッキ情報のリセット
		/// </summary>
		/// <param name="playerdeck"></param>
		/// <param name="enemydeck"></param>
		private void resetDeckInfo( List<CardData> playerdeck, List<CardData> enemydeck )
		{
			// JsonからDictionary作成
			var _playerdeck = EncryptPlayerPrefs.getJsonObject( Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_DECK );
			// Both saved decks are objects keyed by card index as a string. Each card's stats are
			// read back in list order, so the saved JSON needs one entry per index. The unit skill
			// lists must be at least as long as the decks.
			var _enemydeck = EncryptPlayerPrefs.getJsonObject( Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_DECK );

			Dictionary<string, object> dic;

			// With a deck of 3 cards, entries "0", "1" and "2" are read.
			for( int i = 0; i < playerdeck.Count; i++ )
			{
				dic = new Dictionary<string, object>();

				dic = JsonObject.GetJsonDicForKey( _playerdeck, i.ToString() );

				playerdeck[i]._apply_hp = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_HP );
				playerdeck[i]._apply_attack = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_ATTACK );
				playerdeck[i]._critical_attack = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_CRITICAL_ATTACK );
				playerdeck[i]._apply_critical_per = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_CRITICAL_PER );
				playerdeck[i]._apply_defense = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_DEFENSE );
				playerdeck[i]._apply_recovery = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_RECOVERY );
				// Recovery percentages are stored as doubles and narrowed to float.
				playerdeck[i]._damageRecoveryPer = ( float )JsonObject.GetDoubleForKey( dic, UserBattleJsonKey.DAMAGE_RECOVERY_PER );
				playerdeck[i]._damageRecoveryCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.DAMAGE_RECOVERY_CNT );
				playerdeck[i]._givenDamageRecoveryPer = ( float )JsonObject.GetDoubleForKey( dic, UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_PER );
				playerdeck[i]._givenDamageRecoveryCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_CNT );
				playerdeck[i]._isNotDamage = JsonObject.GetBooleanForKey( dic, UserBattleJsonKey.ISAVOIDANCE );
				playerdeck[i]._notDamageCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.AVOIDANCE_CNT );
				playerdeck[i]._isReRaise = JsonObject.GetBooleanForKey( dic, UserBattleJsonKey.ISRERAISE );
				playerdeck[i]._reRaiseCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.RERAISE_CNT );
				// Skill probability is restored onto the unit skill list entry at the same index,
				// not onto the CardData.
				BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.SKILL_BROBABILITY );
			}

			for( int i = 0; i < enemydeck.Count; i++ )
			{
				dic = new Dictionary<string, object>();

				dic = JsonObject.GetJsonDicForKey( _enemydeck, i.ToString() );

				enemydeck[i]._apply_hp = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_HP );
				enemydeck[i]._apply_attack = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_ATTACK );
				enemydeck[i]._critical_attack = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_CRITICAL_ATTACK );
				enemydeck[i]._apply_critical_per = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_CRITICAL_PER );
				enemydeck[i]._apply_defense = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_DEFENSE );
				enemydeck[i]._apply_recovery = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.APPLY_RECOVERY );
				enemydeck[i]._damageRecoveryPer = ( float )JsonObject.GetDoubleForKey( dic, UserBattleJsonKey.DAMAGE_RECOVERY_PER );
				enemydeck[i]._damageRecoveryCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.DAMAGE_RECOVERY_CNT );
				enemydeck[i]._givenDamageRecoveryPer = ( float )JsonObject.GetDoubleForKey( dic, UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_PER );
				enemydeck[i]._givenDamageRecoveryCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.GIVEN_DAMAGE_RECOVERY_CNT );
				enemydeck[i]._isNotDamage = JsonObject.GetBooleanForKey( dic, UserBattleJsonKey.ISAVOIDANCE );
				enemydeck[i]._notDamageCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.AVOIDANCE_CNT );
				enemydeck[i]._isReRaise = JsonObject.GetBooleanForKey( dic, UserBattleJsonKey.ISRERAISE );
				enemydeck[i]._reRaiseCnt = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.RERAISE_CNT );
				BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability = JsonObject.GetIntegerForKey( dic, UserBattleJsonKey.SKILL_BROBABILITY );
			}
		}

		/// <summary>
		/// ゲームフロー呼び出し
		/// </summary>
		public void startGameFlow()
		{
            // These counts decide when the battle ends and who wins.
            _playerDeckCount = BattleGUIMgr.Instance.getPanel<InfoPanel>().getPlayerDeckCount();
            _enemyDeckCount = BattleGUIMgr.Instance.getPanel<InfoPanel>().getEnemyDeckCount();

			//======================
			// サポート発動するカードをランダムで決定
			//======================
			if( !BattleMasterMgr.Instance._isRetry )
			{
				// Integer Random.Range excludes its upper bound: with 5 cards this yields 0 to 4.
				// The value is saved so a retry forces support at the same point.
				_supportActivateNum = UnityEngine.Random.Range( 0, _playerDeckCount );
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_ACTIVATE_NUM, _supportActivateNum.ToString() );

				setState( UserBattleState.VSDisplay );
			}
			else	// リトライ時の処理
			{
				// The state was saved as its integer value by setState.
				UserBattleState laststate = ( UserBattleState )Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_STATE ) );

				_battlePlayerDeckNum = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_PLAYER_DECK_NUM ) );
				_battleEnemyDeckNum = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_ENEMY_DECK_NUM ) );
				_playerDeadCount = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_DEAD_COUNT ) );
				_enemyDeadCount = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_DEAD_COUNT ) );
				_supportActivateNum = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_ACTIVATE_NUM ) );
				_supportActivateCount = Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_ACTIVATE_COUNT ) );

				// When the saved state is VSDisplay the cut-in plays again, so only later states
				// need the effect panel and card positions restored here.
				if( laststate != UserBattleState.VSDisplay )
				{
					// 背景エフェクトを表示
					BattleGUIMgr.Instance.getPanel<EffectPanel>().OnOpen();
					// カードの位置補正
					BattleGUIMgr.Instance.getPanel<InfoPanel>().resetDeckPos();

					if( laststate != UserBattleState.EndUserBattle )
					{
						// Starts the background through setRandInt instead of the fly-in used by
						// backAnimStart.
						resetBackAnim();

						// スキップ可能にする
						BattleGUIMgr.Instance.getPanel<InfoPanel>().skipButtonActive( true );

						// 選択画面時にも光らせるとエラー起こる為除外
						if( laststate != UserBattleState.SelectCard )
						{
							// Highlights the pair of cards that were fighting when the battle was
							// interrupted.
							BattleGUIMgr.Instance.getPanel<InfoPanel>().setCardLight( _battlePlayerDeckNum, _battleEnemyDeckNum );
						}
					}
				}

				// リトライする時のステート
				if( laststate == UserBattleState.SkillActivate )
				{
					// Only these three states roll random outcomes, so only they get a replay
					// flag.
					_retrySkill = true;
				}
				else if( laststate == UserBattleState.SupportActivate )
				{
					_retrySupport = true;
				}
				else if( laststate == UserBattleState.BattleStart )
				{
					_retryBattle = true;
				}

				if( laststate != UserBattleState.EndUserBattle )
				{
					// Re-entering the saved state re-runs its init method with the restored
					// fields.
					setState( laststate );
				}
				else
				{
					// A battle saved as finished goes through the same fade and delay as a normal
					// ending before the result is shown.
					BattleGUIMgr.Instance.getPanel<FadeInOutPanel>().StartFadeIn( onEndActionFadeOut );
				}
			}
		}

		/// <summary>
		/// ステート切り替え
		/// </summary>
		/// <param name="nextState"></param>
		public void setState( UserBattleState nextState )
		{
			_isResetInit = false;

			_state = nextState;

			// The state is saved before dispatch, and several init methods call setState again in
			// turn. The saved value is therefore the last state reached, for example BattleStart
			// when support does not fire.
			EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_STATE, ( ( int )nextState ).ToString() );

			switch( nextState )
			{
				case UserBattleState.VSDisplay:

					initVSDisplay();

					break;

				case UserBattleState.SelectCard:

					initSelectCard();

					break;

				case UserBattleState.SkillActivate:

					initSkillActivate();

					break;

				case UserBattleState.SupportActivate:

					initSupportActivate();

					break;

				case UserBattleState.BattleStart:

					initBattleStart();

					break;

				case UserBattleState.EndUserBattle:

					initEndUserBattle();

					break;
			}
		}

		/// <summary>
		/// VSカットイン表示
		/// </summary>
		private void initVSDisplay()
		{
			// The cut-in shows the first card of each deck, so both decks need at least one card.
			BattleGUIMgr.Instance.getPanel<VSCutInPanel>().set(
				BattleMasterMgr.Instance._player_deck_data[0]._cardID, ( int )BattleMasterMgr.Instance._player_deck_data[0]._element,
				BattleMasterMgr.Instance._enemy_deck_data[0]._cardID, ( int )BattleMasterMgr.Instance._enemy_deck_data[0]._element);

			BattleGUIMgr.Instance.getPanel<VSCutInPanel>().startAnim();
		}

		/// <summary>
		/// カード選択
		/// </summary>
		private void initSelectCard()
		{
			_retryBattle = false;

			// バトルステートの初期化
			_battle_state = BattleState.None;

			// プレイヤーとエネミーのカードが死んでいた場合
			if( _isPlayerCardDead && _isEnemyCardDead )
			{
				// The enemy's next card is chosen by InfoPanel before the player picks.
				searchEnemyDeck();

				if( BattleMasterMgr.Instance._isSkip )
				{
					// スキップの場合、権利を選ぶのをスキップ
					setBattlePlayerDeckNum( BattleGUIMgr.Instance.getPanel<InfoPanel>().searchPlayerDeckNum() );
				}
				else
				{
					BattleGUIMgr.Instance.getPanel<EffectPanel>().playAttackSelectEffect();
					// Otherwise the flow waits until setBattlePlayerDeckNum is called with the
					// chosen card.
					BattleGUIMgr.Instance.getPanel<InfoPanel>().canClickPlayerCard( true );
				}
			}
			// プレイヤーのカードが死んでいた場合
			else if( _isPlayerCardDead )
			{
				if( BattleMasterMgr.Instance._isSkip )
				{
					// スキップの場合、権利を選ぶのをスキップ
					setBattlePlayerDeckNum( BattleGUIMgr.Instance.getPanel<InfoPanel>().searchPlayerDeckNum() );
				}
				else
				{
					BattleGUIMgr.Instance.getPanel<EffectPanel>().playAttackSelectEffect();
					BattleGUIMgr.Instance.getPanel<InfoPanel>().canClickPlayerCard( true );
				}
			}
			// エネミーのカードが死んでいた場合
			else if( _isEnemyCardDead )
			{
				// Only the enemy lost a card, so the player's card stays and no selection is
				// needed.
				searchEnemyDeck();
				BattleGUIMgr.Instance.getPanel<InfoPanel>().setEnemyCardLighting();

				// プレイヤーのデッキ選択後、処理すっ飛ばしてスキル発動フェーズへ
				setState( UserBattleState.SkillActivate );
			}
		}

		/// <summary>
		/// スキル発動
		/// </summary>
		private void initSkillActivate()
		{
			// Only a side whose dead flag is still set gets a skill roll, meaning its card was
			// just sent in. A surviving card was cleared to false at BattleStart.
			bool isplayeractivate = false;
			bool isenemyactivate = false;

			if( _retrySkill )
			{
				if( _isPlayerCardDead )
				{
					// On retry, the stored outcome is replayed instead of calling actionUnitSkill
					// again, which would roll and apply the skill a second time.
					isplayeractivate = Convert.ToBoolean( Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_SKILL_ACTIVATE ) ) );
				}

				if( _isEnemyCardDead )
				{
					isenemyactivate = Convert.ToBoolean( Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_SKILL_ACTIVATE ) ) );
				}
			}
			else
			{
				//======================
				// 発動確率変動スキルのチェック(スキル発動しようとしているカードをの反対を引数)
				//======================
				if( _isPlayerCardDead )
				{
					isplayeractivate = BattleMasterMgr.Instance.actionUnitSkill( true, _battlePlayerDeckNum );
					// The result is saved immediately so an interruption during the skill effect
					// replays the same outcome.
					EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_SKILL_ACTIVATE, Convert.ToInt32( isplayeractivate ).ToString() );
				}

				if( _isEnemyCardDead )
				{
					isenemyactivate = BattleMasterMgr.Instance.actionUnitSkill( false, _battleEnemyDeckNum );
					EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_SKILL_ACTIVATE, Convert.ToInt32( isenemyactivate ).ToString() );
				}
			}

			// 両方発動していない場合はスキップ
			if( !isplayeractivate && !isenemyactivate )
			{
				// With no skill to show, the flow moves straight on, as the direction panel would
				// when finished.
				onEndSkillAction();
			}
			else
			{
				// The panel receives onEndSkillAction as its completion callback.
				BattleGUIMgr.Instance.getPanel<SkillDirectionPanel>().startDirection( isplayeractivate, ( int )(BattleMasterMgr.Instance._playerUnitSkillList[ _battlePlayerDeckNum ]._unit_element),
																						isenemyactivate, ( int )(BattleMasterMgr.Instance._enemyUnitSkillList[ _battleEnemyDeckNum ]._unit_element),
																						onEndSkillAction);
			}
		}

		/// <summary>
		/// サポート発動
		/// </summary>
		private void initSupportActivate()
		{
			_retrySkill = false;

			if( BattleGUIMgr.Instance.isOpen<SkillDirectionPanel>() )
			{
				BattleGUIMgr.Instance.close<SkillDirectionPanel>();
			}

			// Support can only fire when the player's card was just replaced and fewer than
			// SUPPORT_COUNT_MAX supports have fired.
			if( _isPlayerCardDead && ( _supportActivateCount < BattleMasterMgr.SUPPORT_COUNT_MAX ) )
			{
				bool isactivate = false;

				// サポート発動するカードが発動時だけテスト用に必ず発火
				if( _supportActivateNum == _playerDeadCount )
				{
					// For example, with _supportActivateNum 2, support fires at the player's third
					// card choice, after two of the player's cards have died.
					isactivate = true;
				}
				else
				{
					if( _retrySupport )
					{
						isactivate = Convert.ToBoolean( Convert.ToInt32( EncryptPlayerPrefs.getString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_SUPPORT_ACTIVATE ) ) );
					}
					else
					{
						// Probability comes from the rarity of the first support card, looked up
						// in the friend or normal table depending on its friend flag.
						int rarity = BattleMasterMgr.Instance.getGetUserBattlePlayData()._card_Master[ BattleMasterMgr.Instance._support_deck_data[0]._cardID ]._rarity;

						int prob = 0;
						if( BattleMasterMgr.Instance._support_deck_data[ 0 ]._friend_flg )
						{
							prob = BattleMasterMgr.Instance._supportProbablityTable_Friend[ ( RarityType )rarity ];
						}
						else
						{
							prob = BattleMasterMgr.Instance._supportProbablityTable_Normal[ ( RarityType )rarity ];
						}

						// Range(1, 101) yields 1 to 100, so prob 30 fires for 30 of 100 values; 0
						// never fires and 100 always does.
						isactivate = UnityEngine.Random.Range( 1, 101 ) <= prob;
						EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_SUPPORT_ACTIVATE, Convert.ToInt32( isactivate ).ToString() );
					}
				}

				if( isactivate )
				{
					_supportActivateCount++;
					EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_SUPPORT_ACTIVATE_COUNT, _supportActivateCount.ToString() );

					// The flow now waits for endSupport, called once the support panel is done.
					BattleGUIMgr.Instance.open<SupportPanel>();
				}
				else
				{
					setState( UserBattleState.BattleStart );
				}
			}
			else
			{
				setState( UserBattleState.BattleStart );
			}
		}

		/// <summary>
		/// バトル開始
		/// </summary>
		private void initBattleStart()
		{
			_retrySupport = false;

			if( _retryBattle )
			{
				// Dead flags were restored from the save. Both false means the exchange had
				// already been set up, so battleSet runs again.
				if( !_isPlayerCardDead && !_isEnemyCardDead )
				{
					_isPlayerCardDead = false;
					_isEnemyCardDead = false;

					EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD, Convert.ToInt32( _isPlayerCardDead ).ToString() );
					EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD, Convert.ToInt32( _isEnemyCardDead ).ToString() );

					BattleGUIMgr.Instance.getPanel<InfoPanel>().battleSet( _battlePlayerDeckNum, _battleEnemyDeckNum );
				}
				else
				{
					// A set flag means a death was recorded in this round after BattleStart was
					// saved. The flow therefore resumes with the same end check that
					// judgmentDeadAnim makes.
					if( _playerDeadCount >= _playerDeckCount || _enemyDeadCount >= _enemyDeckCount )
					{
						_isBattleEnd = true;

						if( !BattleMasterMgr.Instance._isSkip )
						{
							BattleGUIMgr.Instance.getPanel<FadeInOutPanel>().StartFadeIn( onEndActionFadeOut );
						}
						else
						{
							setState( UserBattleState.EndUserBattle );
						}
					}
					else
					{
						setState( UserBattleState.SelectCard );
					}
				}
			}
			else
			{
				// ※瞬間移動スキルによる移動なので、もしかしたら死んでないかも
				if( BattleGUIMgr.Instance.isOpen<SkillDirectionPanel>() )
				{
					BattleGUIMgr.Instance.close<SkillDirectionPanel>();
				}

				// Both cards now count as alive and in combat. This is saved, so a retry in
				// BattleStart takes the battleSet branch.
				_isPlayerCardDead = false;
				_isEnemyCardDead = false;

				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD, Convert.ToInt32( _isPlayerCardDead ).ToString() );
				EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD, Convert.ToInt32( _isEnemyCardDead ).ToString() );

				BattleGUIMgr.Instance.getPanel<InfoPanel>().battleSet( _battlePlayerDeckNum, _battleEnemyDeckNum );
			}
		}

		/// <summary>
		/// ユーザーバトル終了
		/// </summary>
		private void initEndUserBattle()
		{
			// Ends both character displays before the result panel replaces the battle UI.
			_player.onEndBattle();
			_enemyPlayer.onEndBattle();

			_battleAnimRoot.gameObject.SetActive( false );

			// Closes every panel, fades out, then opens the result panel.
			BattleGUIMgr.Instance.closeAllPanelWithoutFade();
			BattleGUIMgr.Instance.getPanel<FadeInOutPanel>().StartFadeout( null );
			BattleGUIMgr.Instance.open<ResultPanel2>();

			ResultPanel2 panel = BattleGUIMgr.Instance.getPanel<ResultPanel2>();

			// resultInt returns 0 for a loss, 1 for a win and 2 for a draw, and those are the
			// cases handled below.
			int winorlose = resultInt();

			panel.setWinorLoseorDraw( winorlose );
			panel.setCharacterImage( BattleAssetBundleMgr.Instance._resultCharaSprite );
			panel.setBackgroundImage( BattleAssetBundleMgr.Instance._resultCharaBGSprite );

			string talktext = string.Empty;

			switch( winorlose )
			{
				// 負け
				case 0:
					talktext = BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_lose_serif;
					SoundManager.Instance.playSE( DefsSound.SE.se_021 );
					break;

				// 勝ち
				case 1:
					talktext = BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_win_serif;
					SoundManager.Instance.playSE( DefsSound.SE.se_022 );
					break;

				// 引き分け
				case 2:
					talktext = BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_draw_serif;
					break;

				default:
					Debug.LogError( "判定ミス" );
					break;
			}

			// The chosen line is shown with the opponent's character name from the battle
			// configuration.
			panel.setTalkText( talktext, BattleMasterMgr.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_chara_name );
		}

		/// <summary>
		/// 後ろのアニメーションスタート
		/// </summary>
		public void backAnimStart()
		{
			// Plays the fly-in animation; the retry path uses resetBackAnim instead.
			_battleAnimRoot.enableAnimator();
			_battleAnimRoot.setFlyInAnim();
		}

		/// <summary>
		/// 背景アニメーションをセット
		/// </summary>
		private void resetBackAnim()
		{
			_battleAnimRoot.enableAnimator();
			_battleAnimRoot.setRandInt();
		}

		/// <summary>
		/// スキル発動終了
		/// </summary>
		private void onEndSkillAction()
		{
			// Saves the decks after skills have applied, so a retry during support starts from the
			// post-skill stats.
			BattleMasterMgr.Instance.saveDeck();
			setState( UserBattleState.SupportActivate );
		}

		/// <summary>
		/// サポート終了
		/// </summary>
		public void endSupport()
		{
			// Saves the decks after the support effect, closes its panel and starts the exchange.
			BattleMasterMgr.Instance.saveDeck();
			BattleGUIMgr.Instance.close<SupportPanel>();
			setState( UserBattleState.BattleStart );
		}

		/// <summary>
		/// 勝敗判定
		/// </summary>
		/// <returns></returns>
		public int resultInt()
		{
			// 引き分け
			if( _playerDeadCount >= _playerDeckCount && _enemyDeadCount >= _enemyDeckCount )
			{
				return 2;
			}
			// 勝ち
			else if( _enemyDeadCount >= _enemyDeckCount )
			{
				return 1;
			}
			// 負け
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 戦闘に出るプレイヤーデッキの設定
		/// </summary>
		/// <param name="deckNum"></param>
		public void setBattlePlayerDeckNum( int deckNum )
		{
			_battlePlayerDeckNum = deckNum;
			// The choice is saved before SkillActivate so a retry fights with the same card.
			EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_PLAYER_DECK_NUM, _battlePlayerDeckNum.ToString() );

			setState( UserBattleState.SkillActivate );
		}

		/// <summary>
		/// 戦闘に出るエネミーデッキの設定
		/// </summary>
		private void searchEnemyDeck()
		{
			_battleEnemyDeckNum = BattleGUIMgr.Instance.getPanel<InfoPanel>().searchEnemyDeckNum();
			// Saved so a retry keeps the same enemy card.
			EncryptPlayerPrefs.setString( Defs.PLAYER_PREFS_KEY.USER_BATTLE_BATTLE_ENEMY_DECK_NUM, _battleEnemyDeckNum.ToString() );
		}

		// バトル継続判定
		public void judgmentBattleContinue()
		{
			// Acts only on every second call and then resets, so calls arrive as pairs and the
			// first of each pair only counts.
			_passCount++;

			if( _passCount >= 2 )
			{
				_passCount = 0;

				// カードが死んでいたらリセット呼ばない
				if( !_isPlayerCardDead )
				{
					// Recovery checks run only for a card that is still alive.
					BattleGUIMgr.Instance.getPanel<InfoPanel>().recoveryCheck( true );
				}

				if( !_isEnemyCardDead )
				{
					BattleGUIMgr.Instance.getPanel<InfoPanel>().recoveryCheck( false );
				}

				// A death in a draw is handled once and the flag cleared, so the next pair of
				// calls does not repeat it.
				if( _isDrawDead )
				{
					_isDrawDead = false;
					BattleGUIMgr.Instance.getPanel<InfoPanel>().drawDead();
				}

				// 復活処理
				if( _isPlayerCardDead && _isPlayerCardReraise )
				{
					// A dead card comes back only if its reraise flag is set.
					BattleGUIMgr.Instance.getPanel<InfoPanel>().reraiseAction( true );
				}

				if( _isEnemyCardDead && _isEnemyCardReraise )
				{
					BattleGUIMgr.Instance.getPanel<InfoPanel>().reraiseAction( false );
				}

				// カードの表示を更新する
				BattleGUIMgr.Instance.getPanel<InfoPanel>().deckCardParaChange();
			}
		}

		/// <summary>
		/// バトル継続処理
		/// </summary>
		public void actionBattleContinue()
		{
			// リトライ用にボタンを押した段階でセーブ
			if( !_isPlayerCardDead && !_isEnemyCardDead )
			{
				BattleMasterMgr.Instance.saveDeck();
				BattleGUIMgr.Instance.getPanel<InfoPanel>().battleContinue();
			}
			else
			{
				// 死んでいるカードがあれば死亡処理
				_battle_state = BattleState.None;
				// Otherwise InfoPanel runs the death handling for whichever cards died.
				BattleGUIMgr.Instance.getPanel<InfoPanel>().deadAction( _isPlayerCardDead, _isEnemyCardDead );
			}
		}

		/// <summary>
		/// 死亡演出が終了したかのチェック
		/// </summary>
		public void judgmentDeadAnim()
		{
			_deadPassCount++;

			int playcard = Convert.ToInt32( _isPlayerCardDead );
			int enemycard = Convert.ToInt32( _isEnemyCardDead );
			// Booleans become 0 or 1, so deadcount is 2 when both cards died and two calls are
			// needed. With deadcount 0 the first call passes at once.
			int deadcount = playcard + enemycard;

			if( _deadPassCount >= deadcount )
			{
				_deadPassCount = 0;

				// リトライ用のセーブ
				BattleMasterMgr.Instance.saveDeck();

				// どちらかが全員死んでいる場合
				if( _playerDeadCount >= _playerDeckCount || _enemyDeadCount >= _enemyDeckCount )
				{
					_isBattleEnd = true;

					// Skip mode shows the result at once, without the fade and delay.
					if( !BattleMasterMgr.Instance._isSkip )
					{
						BattleGUIMgr.Instance.getPanel<FadeInOutPanel>().StartFadeIn( onEndActionFadeOut );
					}
					else
					{
						setState( UserBattleState.EndUserBattle );
					}
				}
				else
				{
					setState( UserBattleState.SelectCard );
				}
			}
		}

		/// <summary>
		/// フェードアウト終了
		/// </summary>
		private void onEndActionFadeOut()
		{
			// Used as the fade-in callback, so the delay starts only after the fade.
			StartCoroutine( coroutineWaitEndAction() );
		}

		/// <summary>
		/// コルーチン処理 (待機後に次の処理へ)
		/// </summary>
		/// <returns></returns>
		IEnumerator coroutineWaitEndAction()
		{
			// The two waits add up to 1.5 seconds before the result state.
			yield return new WaitForSeconds( 0.5f );

			yield return new WaitForSeconds( 1f );

			setState( UserBattleState.EndUserBattle );
		}
	}
}
