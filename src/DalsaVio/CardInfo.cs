/*
 * Drives one battle card: set copies a CardData into local stats and UI, and later stat changes
 * arrive through paired UP/Down methods that each move a stat only further in their own direction
 * while the card is alive, otherwise running callBack at once. HP changes go through setHPGauge,
 * which mirrors every change into the shared deck list in BattleMasterMgr and, at zero or below,
 * raises the death flags and saved counts in UserBattleMgr. For an incoming hit the caller first
 * stores the attacker's numbers with setOpponentAttackandElement, then calls hitDamage, whose
 * shake coroutine ends by asking UserBattleMgr whether the battle continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio {

	/// <summary>
	/// One card slot on either side; the player and enemy deck lists are indexed by _countNum, so
	/// that index must match the slot this card was set into.
	/// </summary>
	public class CardInfo : MonoBehaviour {

		/// <summary>
		/// Exclusive upper bound for the random attack animation index, so playAttack picks one of
		/// 0 to 3.
		/// </summary>
		private static readonly int RANDOM_ATTACK_ACTION_CNT = 4;

		public int _battleOrderNum { get; private set; }

		public bool _isDead;

		/// <summary>
		/// Slot index into the deck lists; it also drives the animator's Count parameter, and slot
		/// 0 shows the leader mark.
		/// </summary>
		[SerializeField] private int _countNum;
		[SerializeField] private bool _isPlayerDeck;
		[SerializeField] private Image _cardLightingImg;
		[SerializeField] private Button _cardButtonObj;
		[SerializeField] private Image _statusBackImg;
		[SerializeField] private Image _leaderMarkImage;
		[SerializeField] private Image _fadeImage;
		[SerializeField] private Transform _battlePos;

		[SerializeField] private int _cardID;
		[SerializeField] private ElementType _element;
		[SerializeField] private int _maxHP;
		[SerializeField] private int _nowHP;
		[SerializeField] private int _attack;
		[SerializeField] private int _critical_attack;
		[SerializeField] private int _defense;
		[SerializeField] private int _recovery;
		[SerializeField] private int _critical;
		[SerializeField] private int _skillExec;
		[SerializeField] private bool _isAvoidance;
		[SerializeField] private int _avoidanceCnt;
		[SerializeField] private bool _isReraise;
		[SerializeField] private int _reraiseCnt;
		/// <summary>
		/// Damage taken from the last hit, kept after hitDamage so battleAfterRecovery can heal a
		/// share of it.
		/// </summary>
		[SerializeField] private int _damage;

		[SerializeField] private float _damageRecoveryPer;
		[SerializeField] private int _damageRecoveryCnt;
		[SerializeField] private float _givenDamageRecoveryPer;
		[SerializeField] private int _givenDamageRecoveryCnt;

		private Animator _animator;

		[SerializeField] private Text _attackNumText;
		[SerializeField] private Slider _yellowGreenGauge;
		[SerializeField] private Slider _yellowGauge;
		[SerializeField] private Slider _orangeGauge;
		[SerializeField] private CardEffect _effectObj;

		/// <summary>
		/// Attacker values stored by setOpponentAttackandElement; hitDamage reads them, so they
		/// must be set before each hit.
		/// </summary>
		[SerializeField] private int _opponentAttack;
		[SerializeField] private int _opponentCriticalAttack;
		[SerializeField] private ElementType _opponentElement;

		/// <summary>
		/// Rest position of _shakeObj, captured in set; the shake coroutine offsets from it and
		/// restores it afterwards.
		/// </summary>
		private Vector3 _originPos;
		[SerializeField] private GameObject _particleObj;
		[SerializeField] private GameObject _shakeObj;
		private float _shakeAmount = 30f;
		private float _shakeTime = 0.25f;

		/// <summary>
		/// Must run before any other member, because it fetches the Animator and captures
		/// _originPos that later methods use.
		/// </summary>
		public void set(
			int countNum, bool isPlayer, Sprite cardSprite, CardData carddata, int skillExec) {

			_animator = GetComponent<Animator>();
			_animator.enabled = true;

			_isDead = false;
			_animator.SetBool("isDead", _isDead);

			_countNum = countNum;
			_animator.SetInteger("Count", _countNum);

			_cardLightingImg.gameObject.SetActive(false);

			_leaderMarkImage.gameObject.SetActive(_countNum == 0);

			_isPlayerDeck = isPlayer;
			_animator.SetBool("isPlayer", _isPlayerDeck);

			_battleOrderNum = carddata._def_order;
			_battleOrderNum = countNum;

			_cardButtonObj.interactable = false;
			_originPos = _shakeObj.gameObject.transform.localPosition;

			_fadeImage.gameObject.SetActive(false);

			_cardID = carddata._cardID;

			// A card ID of 0 marks an empty slot: the button and attack number are hidden and the
			// sprite goes on the status background instead.
			if (_cardID > 0) {

				_cardButtonObj.image.sprite = cardSprite;

			} else {

				_cardButtonObj.gameObject.SetActive(false);
				_attackNumText.gameObject.SetActive(false);
				_statusBackImg.sprite = cardSprite;
			}

			_element = carddata._element;

			_maxHP = carddata._apply_hp;
			_nowHP = carddata._apply_hp;

			_attack = carddata._apply_attack;
			_attackNumText.text = _attack.ToString();

			_critical_attack = carddata._critical_attack;

			// Slider ranges depend on _maxHP, so they are set before setHPGauge writes values into
			// them.
			setSliderValue();
			// A decrease of 0 keeps _nowHP for a real card but forces it to 0 for an empty slot,
			// which marks that slot dead at once without adding to the dead counts.
			setHPGauge(0);

			_defense = carddata._apply_defense;
			_recovery = carddata._apply_recovery;
			_critical = carddata._apply_critical_per;
			_skillExec = skillExec;

			_damageRecoveryPer = carddata._damageRecoveryPer;
			_damageRecoveryCnt = carddata._damageRecoveryCnt;
			_givenDamageRecoveryPer = carddata._givenDamageRecoveryPer;
			_givenDamageRecoveryCnt = carddata._givenDamageRecoveryCnt;

			_isAvoidance = carddata._isNotDamage;
			_avoidanceCnt = carddata._notDamageCnt;

			_isReraise = carddata._isReRaise;
			_reraiseCnt = carddata._reRaiseCnt;

			_effectObj.firstSet();

			_particleObj.SetActive(false);
		}

		/// <summary>
		/// Re-syncs local stats with updated deck data; HP is passed as _nowHP minus the new HP so
		/// setHPGauge lands exactly on carddata._apply_hp.
		/// </summary>
		public void resetParams(CardData carddata, int skillExec) {

			_attack = carddata._apply_attack;
			_attackNumText.text = _attack.ToString();

			_critical_attack = carddata._critical_attack;

			setHPGauge(_nowHP - carddata._apply_hp);

			_defense = carddata._apply_defense;
			_recovery = carddata._apply_recovery;
			_critical = carddata._apply_critical_per;
			_skillExec = skillExec;

			_damageRecoveryPer = carddata._damageRecoveryPer;
			_damageRecoveryCnt = carddata._damageRecoveryCnt;
			_givenDamageRecoveryPer = carddata._givenDamageRecoveryPer;
			_givenDamageRecoveryCnt = carddata._givenDamageRecoveryCnt;

			_isAvoidance = carddata._isNotDamage;
			_avoidanceCnt = carddata._notDamageCnt;

			_isReraise = carddata._isReRaise;
			_reraiseCnt = carddata._reRaiseCnt;

			// A real card that has no revival left and no HP shows the fade overlay straight away.
			if (!_isReraise && carddata._apply_hp <= 0 && _cardID > 0) {

				setFade();
			}
		}

		/// <summary>
		/// Three sliders cover consecutive bands of _maxHP; since all get the same value, HP above
		/// maximum spills into the next bar, e.g. max 100 and HP 150 gives a full first bar, a half
		/// second bar and an empty third.
		/// </summary>
		private void setSliderValue() {

			_yellowGreenGauge.minValue = _maxHP * 0;
			_yellowGreenGauge.maxValue = _maxHP * 1;

			_yellowGauge.minValue = _maxHP * 1;
			_yellowGauge.maxValue = _maxHP * 2;

			_orangeGauge.minValue = _maxHP * 2;
			_orangeGauge.maxValue = _maxHP * 3;
		}

		/// <summary>
		/// Subtracts decrease from _nowHP, so positive values are damage and negative values heal;
		/// callers pass _nowHP minus a target to set HP to that target directly.
		/// </summary>
		private void setHPGauge(int decrease) {

			if (_cardID == 0) {

				_nowHP = 0;

			} else {
				_nowHP = _nowHP - decrease;
			}


			// The shared deck entry is kept equal to _nowHP so the battle managers see the same HP
			// as the card.
			if (_isPlayerDeck) {

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._apply_hp
					= _nowHP;

			} else {

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._apply_hp
					= _nowHP;
			}


			_yellowGreenGauge.value = _nowHP;
			_yellowGauge.value = _nowHP;
			_orangeGauge.value = _nowHP;

			// Death is handled on every call that ends at zero or below, not only on the first
			// one.
			if (_nowHP <= 0) {

				_cardButtonObj.interactable = false;
				_isDead = true;

				if (_isPlayerDeck) {

					SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardDead = _isDead;
					SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardReraise = _isReraise;

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._isDead
						= _isDead;

					// Only real cards add to the dead count, and the flag and count are saved only
					// while UserBattleMgr is not in its reset-init state.
					if (_cardID > 0) {

						SingletonMonoBehaviour<UserBattleMgr>.Instance._playerDeadCount += System.Convert.ToInt32(_isDead);

						if (!SingletonMonoBehaviour<UserBattleMgr>.Instance._isResetInit) {

							EncryptPlayerPrefs.setString(
								Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD,
								System.Convert.ToInt32(SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardDead).ToString());

							EncryptPlayerPrefs.setString(
								Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_DEAD_COUNT,
								SingletonMonoBehaviour<UserBattleMgr>.Instance._playerDeadCount.ToString());
						}
					}
				}
				else {

					SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardDead = _isDead;
					SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardReraise = _isReraise;

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._isDead
						= _isDead;

					if (_cardID > 0) {

						SingletonMonoBehaviour<UserBattleMgr>.Instance._enemyDeadCount += System.Convert.ToInt32(_isDead);

						if (!SingletonMonoBehaviour<UserBattleMgr>.Instance._isResetInit) {

							EncryptPlayerPrefs.setString(
								Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD,
								System.Convert.ToInt32(SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardDead).ToString());

							EncryptPlayerPrefs.setString(
								Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_DEAD_COUNT,
								SingletonMonoBehaviour<UserBattleMgr>.Instance._enemyDeadCount.ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// Revives the card: it uses up one revival, clearing the revive flag when none remain,
		/// restores the shared deck HP to _max_hp, clears the dead flags, lowers the dead count and
		/// always saves these values.
		/// </summary>
		private void setReraiseHPGauge() {

			_isDead = false;

			_reraiseCnt--;
			if (_reraiseCnt <= 0) {

				_isReraise = false;

				if (_isPlayerDeck) {

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._isReRaise
						= false;

				} else {

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._isReRaise
						= false;
				}
			}

			if (_isPlayerDeck) {

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._apply_hp
					= SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._max_hp;

				SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardDead = false;
				SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardReraise = false;

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._isDead
					= false;

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._reRaiseCnt--;

				SingletonMonoBehaviour<UserBattleMgr>.Instance._playerDeadCount--;

				EncryptPlayerPrefs.setString(
					Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_PLAYER_CARD_DEAD,
					System.Convert.ToInt32(SingletonMonoBehaviour<UserBattleMgr>.Instance._isPlayerCardDead).ToString());

				EncryptPlayerPrefs.setString(
					Defs.PLAYER_PREFS_KEY.USER_BATTLE_PLAYER_DEAD_COUNT,
					SingletonMonoBehaviour<UserBattleMgr>.Instance._playerDeadCount.ToString());
			}
			else {

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._apply_hp
					= SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._max_hp;

				SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardDead = false;
				SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardReraise = false;

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._isDead
					= false;

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._reRaiseCnt--;

				SingletonMonoBehaviour<UserBattleMgr>.Instance._enemyDeadCount--;

				EncryptPlayerPrefs.setString(
					Defs.PLAYER_PREFS_KEY.USER_BATTLE_IS_ENEMY_CARD_DEAD,
					System.Convert.ToInt32(SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardDead).ToString());

				EncryptPlayerPrefs.setString(
					Defs.PLAYER_PREFS_KEY.USER_BATTLE_ENEMY_DEAD_COUNT,
					SingletonMonoBehaviour<UserBattleMgr>.Instance._enemyDeadCount.ToString());
			}
		}

		/// <summary>
		/// Stores the attacker's stats for the next hitDamage call on this card.
		/// </summary>
		public void setOpponentAttackandElement(
			int opponentAttack, int opponentCriticalAttack, ElementType opponentElement) {

			_opponentAttack = opponentAttack;
			_opponentCriticalAttack = opponentCriticalAttack;
			_opponentElement = opponentElement;
		}

		/// <summary>
		/// Applies only when alive and the new value is higher; callBack is then handed to the
		/// effect rather than run here, otherwise it runs at once so the caller's sequence still
		/// continues.
		/// </summary>
		public void attackUP(int currentAttack, System.Action callBack) {

			if (!_isDead
			    && _attack < currentAttack) {

				_effectObj.setAttackUpEffect(currentAttack - _attack, callBack);

				_attack = currentAttack;
				_attackNumText.text = _attack.ToString();

			} else {
				callBack();
			}
		}

		/// <summary>
		/// When current HP is positive the effect shows the gain, e.g. 40 to 70 shows 30; otherwise
		/// it shows the full target. The gauge update then sets _nowHP to currentHP.
		/// </summary>
		public void hpUP(int currentHP, System.Action callBack) {

			if (!_isDead
			    && _nowHP < currentHP) {

				if (_nowHP > 0) {

					_effectObj.setHPUPEffect(currentHP - _nowHP, callBack);

				} else {

					_effectObj.setHPUPEffect(currentHP, callBack);
				}

				setHPGauge(_nowHP - currentHP);

			} else {
				callBack();
			}
		}

		public void defenseUP(int currentDefense, System.Action callBack) {

			if (!_isDead
			    && _defense < currentDefense) {

				_effectObj.setDefenseUpEffect(callBack);

				_defense = currentDefense;
			} else {
				callBack();
			}
		}

		public void recoveryUP(int currentRecovery, System.Action callBack) {

			if (!_isDead
			    && _recovery < currentRecovery) {

				_effectObj.setRecoveryUpEffect(callBack);

				_recovery = currentRecovery;
			} else {
				callBack();
			}
		}

		public void criticalPerUP(int currentCriticalPer, System.Action callBack) {

			if (!_isDead
			    && _critical < currentCriticalPer) {

				_effectObj.setCriticalPerUpEffect(callBack);

				_critical = currentCriticalPer;
			} else {
				callBack();
			}
		}

		public void skillExecUP(int currentSkillExec, System.Action callBack) {

			if (!_isDead
			    && _skillExec < currentSkillExec) {

				_effectObj.setSkillExecUpEffect(callBack);

				_skillExec = currentSkillExec;
			} else {
				callBack();
			}
		}

		/// <summary>
		/// The check on isAvoidance only passes when it is true, and the new count must exceed the
		/// current one.
		/// </summary>
		public void avoidanceUP(bool isAvoidance, int currentAvoidanceCnt, System.Action callBack) {

			if (!_isDead
				&& isAvoidance != false
				&& _avoidanceCnt < currentAvoidanceCnt) {

				_effectObj.setAvoidanceUpEffect(currentAvoidanceCnt, callBack);

				_isAvoidance = isAvoidance;
				_avoidanceCnt = currentAvoidanceCnt;

			} else {
				callBack();
			}
		}

		public void criticalAttackUP(int currentCriticalAttack, System.Action callBack) {

			if (!_isDead
			    && _critical_attack < currentCriticalAttack) {

				_effectObj.setCriticalAttackUpEffect(callBack);

				_critical_attack = currentCriticalAttack;
			} else {
				callBack();
			}
		}

		/// <summary>
		/// Same rule as avoidanceUP, applied to the revive flag and its remaining count.
		/// </summary>
		public void reraiseUP(bool isReraise, int currentReraiseCnt, System.Action callBack) {

			if (!_isDead
				&& isReraise != false
				&& _reraiseCnt < currentReraiseCnt) {

				_effectObj.setReraiseUpEffect(currentReraiseCnt, callBack);

				_isReraise = isReraise;
				_reraiseCnt = currentReraiseCnt;
				
			} else {
				callBack();
			}
		}

		/// <summary>
		/// Decrease counterpart of attackUP: applies only when alive and the new value is lower,
		/// and the effect shows the amount lost.
		/// </summary>
		public void attackDown(int currentAttack, System.Action callBack) {

			if (!_isDead
			    && _attack > currentAttack) {

				_effectObj.setAttackDownEffect(_attack - currentAttack, callBack);

				_attack = currentAttack;
				_attackNumText.text = _attack.ToString();

			} else {
				callBack();
			}
		}

		/// <summary>
		/// Sets HP down to currentHP through setHPGauge, so reaching zero here also runs the death
		/// handling.
		/// </summary>
		public void hpDown(int currentHP, System.Action callBack) {

			if (!_isDead
			    && _nowHP > currentHP) {

				_effectObj.setHPDownEffect(_nowHP - currentHP, callBack);

				setHPGauge(_nowHP - currentHP);

			} else {
				callBack();
			}
		}

		public void defenseDown(int currentDefense, System.Action callBack) {

			if (!_isDead
			    && _defense > currentDefense) {

				_effectObj.setDefenseDownEffect(callBack);

				_defense = currentDefense;
			} else {
				callBack();
			}
		}

		public void recoveryDown(int currentRecovery, System.Action callBack) {

			if (!_isDead
			    && _recovery > currentRecovery) {

				_effectObj.setRecoveryDownEffect(callBack);

				_recovery = currentRecovery;
			} else {
				callBack();
			}
		}

		public void criticalPerDown(int currentCriticalPer, System.Action callBack) {

			if (!_isDead
			    && _critical > currentCriticalPer) {

				_effectObj.setCriticalPerDownEffect(callBack);

				_critical = currentCriticalPer;
			} else {
				callBack();
			}
		}

		public void skillExecDown(int currentSkillExec, System.Action callBack) {

			if (!_isDead
			    && _skillExec > currentSkillExec) {

				_effectObj.setSkillExecDownEffect(callBack);

				_skillExec = currentSkillExec;
			} else {
				callBack();
			}
		}

		public void criticalAttackDown(int currentCriticalAttack, System.Action callBack) {

			if (!_isDead
			    && _critical_attack > currentCriticalAttack) {

				_effectObj.setCriticalAttackDownEffect(callBack);

				_critical_attack = currentCriticalAttack;
			} else {
				callBack();
			}
		}

		/// <summary>
		/// The percentage and turn count are consumed by battleAfterRecovery; callBack always runs,
		/// even when the card is dead.
		/// </summary>
		public void setDamageRecovery(
			float currentDamageRecoveryPer, int currentDamageRecoveryCnt, System.Action callBack) {

			if (!_isDead) {

				_damageRecoveryPer = currentDamageRecoveryPer;
				_damageRecoveryCnt = currentDamageRecoveryCnt;
			}

			callBack();
		}

		public void setGivenDamageRecovery(
			float currentDamageRecoveryPer, int currentDamageRecoveryCnt, System.Action callBack) {

			if (!_isDead) {

				_givenDamageRecoveryPer = currentDamageRecoveryPer;
				_givenDamageRecoveryCnt = currentDamageRecoveryCnt;
			}

			callBack();
		}

		/// <summary>
		/// A dead card's button stays non-interactable because it is only changed while alive.
		/// </summary>
		public void canClick(bool isClick) {

			if (!_isDead) {

				_cardButtonObj.interactable = isClick;
			}
		}

		/// <summary>
		/// Blocks further player card clicks first so only one card can be chosen per selection.
		/// </summary>
		public void pressCard() {

			SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().canClickPlayerCard(false);

			StartCoroutine(pressWait());
		}

		/// <summary>
		/// Waits one frame after ending the selection effect before lighting, then waits half a
		/// second so the lighting is shown before UserBattleMgr receives this slot index.
		/// </summary>
		private IEnumerator pressWait() {

			SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<EffectPanel>().setSelectEnd();

			yield return null;

			setCardLighting();

			if (SingletonMonoBehaviour<UserBattleMgr>.Instance._isEnemyCardDead) {

				SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<InfoPanel>().setEnemyCardLighting();
			}

			yield return new WaitForSeconds(0.5f);
			SingletonMonoBehaviour<UserBattleMgr>.Instance.setBattlePlayerDeckNum(_countNum);
		}

		/// <summary>
		/// Computes incoming damage from the stored attacker values unless avoidance is active,
		/// records it with BattleMasterMgr, applies it to HP, then shakes; the shake's end hands
		/// control back to the battle flow.
		/// </summary>
		public void hitDamage() {

			_damage = 0;

			if (!_isAvoidance) {

				// The bonus table is keyed by the attacker's element number as a string, then by
				// this card's element number as a string.
				float element_coefficient
					= SingletonMonoBehaviour<BattleMasterMgr>.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_bonus_element_dic[
					      ((int)_opponentElement).ToString()
					  ]._bonusValueDic[
					  ((int)_element).ToString()];

				float critical_coefficient;

				// The integer range is 1 to 100 inclusive, and the check uses this card's
				// _critical, e.g. 25 gives a critical hit on rolls 1 to 25.
				int judge
					= Random.Range(1, 101);
				
				if (_critical >= judge) {

					critical_coefficient
						= SingletonMonoBehaviour<BattleMasterMgr>.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_critical_damage;

					// Example: critical attack 100, coefficient 1.5, element 1.2 gives round(180)
					// = 180, minus defense 30 leaves 150.
					_damage = Mathf.RoundToInt(_opponentCriticalAttack * critical_coefficient * element_coefficient) - _defense;
				}
				else {

					critical_coefficient
						= SingletonMonoBehaviour<BattleMasterMgr>.Instance.getGetUserBattlePlayData()._user_Battle_Conf._battle_normal_damage;

					_damage = Mathf.RoundToInt(_opponentAttack * critical_coefficient * element_coefficient) - _defense;
				}

				// With min 0 and max equal to the value, a negative result becomes 0 and any other
				// result stays unchanged.
				_damage = Mathf.Clamp(_damage, 0, _damage);

				SingletonMonoBehaviour<BattleMasterMgr>.Instance.setGivenDamage(
					_isPlayerDeck, _damage);
			}
			else {

				// An avoided hit still reports zero damage and uses up one avoidance charge, both
				// locally and in the shared deck entry.
				_damage = 0;

				SingletonMonoBehaviour<BattleMasterMgr>.Instance.setGivenDamage(
					_isPlayerDeck, _damage);

				_avoidanceCnt--;

				if (_isPlayerDeck) {

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._notDamageCnt--;

				}
				else {

					SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._notDamageCnt--;
				}

				if (_avoidanceCnt <= 0) {

					_isAvoidance = false;
				}
			}

			setHPGauge(_damage);

			if (_isPlayerDeck) {

				SingletonMonoBehaviour<BattleGUIMgr>.Instance.getPanel<EffectPanel>().playAttackEffect();
			}

			// Set before the shake starts, so the state is already AttackAfter while the card is
			// shaking.
			SingletonMonoBehaviour<UserBattleMgr>.Instance._battle_state = BattleState.AttackAfter;

			// A hit that deals damage shakes at full amplitude, and a zero-damage hit shakes at
			// half.
			if (_damage > 0) {

				StartCoroutine(shakeCoroutine(true));

			} else {

				StartCoroutine(shakeCoroutine(false));
			}
		}

		/// <summary>
		/// Jitters _shakeObj around its rest position each frame for _shakeTime seconds; the
		/// do-while makes at least one frame move even if time is already up.
		/// </summary>
		private IEnumerator shakeCoroutine(bool isDamage) {

			float time = 0f;
			float shakeAmount = 0f;

			if (isDamage) {

				shakeAmount = _shakeAmount;

			}
			else {

				shakeAmount = _shakeAmount / 2f;
			}

			do {
				_shakeObj.gameObject.transform.localPosition = _originPos + Random.insideUnitSphere * shakeAmount;

				yield return null;

				time += Time.deltaTime;

			} while (time < _shakeTime);

			// Restoring the rest position before continuing keeps later shakes from drifting.
			_shakeObj.gameObject.transform.localPosition = _originPos;

			SingletonMonoBehaviour<UserBattleMgr>.Instance.judgmentBattleContinue();
		}

		public void playSelect() {

			_cardLightingImg.gameObject.SetActive(false);

			_animator.SetTrigger("Select");
		}

		/// <summary>
		/// Picks one of the attack animations at random before firing the Attack trigger.
		/// </summary>
		public void playAttack() {

			int randAttackAction = Random.Range(0, RANDOM_ATTACK_ACTION_CNT);

			_animator.SetInteger("RandAttackAction", randAttackAction);
			_animator.SetTrigger("Attack");
		}

		/// <summary>
		/// Passes the current _isDead to the animator, so it plays the death state only after a hit
		/// has already marked the card dead.
		/// </summary>
		public void playDead() {

			_animator.SetBool("isDead", _isDead);
		}

		/// <summary>
		/// Shows the fade, then tells UserBattleMgr that the death animation step has finished.
		/// </summary>
		public void setFadeWithAnimation() {

			setFade();
			SingletonMonoBehaviour<UserBattleMgr>.Instance.judgmentDeadAnim();
		}

		private void setFade() {

			_fadeImage.gameObject.SetActive(true);
		}

		/// <summary>
		/// Only living cards get the selection light.
		/// </summary>
		public void setCardLighting() {

			if (_nowHP > 0) {

				_cardLightingImg.gameObject.SetActive(true);
			}
		}

		public void setBattlePos() {
		}

		public void setParticle() {

			_particleObj.SetActive(true);
		}

		/// <summary>
		/// Passing _nowHP as the decrease brings HP to exactly 0 and runs the death handling.
		/// </summary>
		public void setDead() {

			setHPGauge(_nowHP);
		}

		/// <summary>
		/// Only forwards to setReraiseHPGauge.
		/// </summary>
		public void serReraise() {
			setReraiseHPGauge();
		}

		public int getAttack() {

			return _attack;
		}

		public int getCriticalAttack() {

			return _critical_attack;
		}

		public ElementType getElement() {

			return _element;
		}

		/// <summary>
		/// Adds end-of-turn healing to the shared deck HP only, not to _nowHP or the gauges. Each
		/// source uses up one turn of its count; e.g. _damage 50 at 0.2 heals 10, plus the deck's
		/// _givenDamage times its own percentage.
		/// </summary>
		public void battleAfterRecovery() {

			int recoveryVal = 0;

			if (_isPlayerDeck) {

				if (_damageRecoveryCnt > 0) {

					_damageRecoveryCnt--;
					recoveryVal += Mathf.RoundToInt(_damage * _damageRecoveryPer);
				}

				if (_givenDamageRecoveryCnt > 0) {

					_givenDamageRecoveryCnt--;
					recoveryVal += Mathf.RoundToInt(SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._givenDamage * _givenDamageRecoveryPer);
				}

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._player_deck_data[_countNum]._apply_hp += recoveryVal;

			} else {

				if (_damageRecoveryCnt > 0) {

					_damageRecoveryCnt--;
					recoveryVal += Mathf.RoundToInt(_damage * _damageRecoveryPer);
				}

				if (_givenDamageRecoveryCnt > 0) {

					_givenDamageRecoveryCnt--;
					recoveryVal += Mathf.RoundToInt(SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._givenDamage * _givenDamageRecoveryPer);
				}

				SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemy_deck_data[_countNum]._apply_hp += recoveryVal;
			}
		}
	}
}
