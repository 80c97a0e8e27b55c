/*
 * Shows both sides' battle decks as card slots and runs the card animations during a fight. OnOpen
 * hides every slot and clears the counters and combat lists. setCardData then fills the slots and
 * collects the real cards (nonzero ID) into _playerCardList and _enemyCardList. decksMove slides
 * the decks in and opens EffectPanel. During battle, the search methods pick the next living card
 * by battle order, and battleSet, battleContinue and the death, reraise and recovery calls act on
 * the slot indices held in _battlePlayerDeckNum and _battleEnemyDeckNum. deckCardParaChange starts
 * a chain of per-card stat effects: each stage waits until _effectCount reaches _skillCount
 * callbacks, then launches the next stage, and endEffect hands control back according to
 * UserBattleMgr's state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
    /// <summary>
    /// 情報パネルの処理
    /// </summary>
    public class InfoPanel : BattleGUIBase
    {
        #region variables
        /// <summary> スキップボタン </summary>
        [SerializeField]
        private Button _skipBtn;
        /// <summary> プレイヤーのデッキの親Transform </summary>
        [SerializeField]
        private Transform _playerDeckTransform;
        /// <summary> プレイヤーのデッキの本当のポジションのTransform </summary>
        [SerializeField]
        private Transform _playerDeckCurrentTransform;
        /// <summary> エネミーのデッキの親Transform </summary>
        [SerializeField]
        private Transform _enemyDeckTransform;
        /// <summary> エネミーのデッキの本当のポジションのTransform </summary>
        [SerializeField]
        private Transform _enemyDeckCurrentTransform;
        /// <summary> プレイヤーデッキの情報リスト </summary>
        [SerializeField]
        private List<CardInfo> _playerDeckCardsList;
        /// <summary> プレイヤー戦闘時のカードリスト </summary>
        private List<CardInfo> _playerCardList;
        /// <summary> エネミーデッキの情報リスト </summary>
        [SerializeField]
        private List<CardInfo> _enemyDeckCardsList;
        /// <summary> エネミー戦闘時のカードリスト </summary>
        private List<CardInfo> _enemyCardList;
        /// <summary> プレイヤーのデッキ枚数 </summary>
        private int _playerDeckNum;
        /// <summary> エネミーのデッキ枚数 </summary>
        private int _enemyDeckNum;
        /// <summary> 最初の戦闘かのフラグ </summary>
        private bool _isFirst = true;
        /// <summary> バトル中のプレイヤーデッキ番号 </summary>
        private int _battlePlayerDeckNum;
        /// <summary> バトル中のエネミーデッキ番号 </summary>
        private int _battleEnemyDeckNum;
        /// <summary> 計算カウント </summary>
        private int _effectCount;
        #endregion
        #region method
        #region public
        /// <summary>
        /// オープン時の処理と初期化
        /// </summary>
        public override void OnOpen() {
            // Resets everything a previous battle left behind, so the panel can be reopened for a
            // new fight.
            base.OnOpen();
            skipButtonActive(false);
            // clickSkipBtn makes the button non-interactable, and this is the only place it is
            // made clickable again.
            _skipBtn.interactable = true;
            // Fresh lists, so real cards from an earlier battle are not searched or counted again.
            _playerCardList = new List<CardInfo>();
            _enemyCardList = new List<CardInfo>();
            _playerDeckNum = 0;
            _enemyDeckNum = 0;
            // Every slot starts hidden; setCardData reactivates only as many slots as there are
            // deck entries.
            disableList(_playerDeckCardsList);
            disableList(_enemyDeckCardsList);
            _battlePlayerDeckNum = 0;
            _battleEnemyDeckNum = 0;
            // With _isFirst true, the first battleSet plays select animations even though the
            // stored indices start at 0 and could match the requested ones.
            _isFirst = true;
            _effectCount = 0;
        }

        /// <summary>
        /// リストの非表示にする関数
        /// </summary>
        private void disableList(List<CardInfo> deckList) {
            for (int i = 0; i < deckList.Count; i++) {
                deckList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// カードの状態をセットするメソッド
        /// </summary>
        public void setCardData(List<CardData> playerDeckInfo, List<CardData> enemyDeckInfo) {
            // Slot i is filled from entry i, so _playerDeckCardsList and _playerUnitSkillList need
            // at least playerDeckInfo.Count entries or indexing throws.
            for (int i = 0; i < playerDeckInfo.Count; i++) {
                _playerDeckCardsList[i].gameObject.SetActive(true);
                // Card ID 0 marks an empty slot. It is shown with the blank sprite but is not
                // counted or added to _playerCardList, so combat-list positions can differ from
                // slot indices. For example, IDs [5,0,7] give _playerDeckNum 2, with slots 0 and 2
                // at list positions 0 and 1.
                if (playerDeckInfo[i]._cardID != 0) {
                    // The sprite is looked up by card ID, so every nonzero ID must have an entry
                    // in _playerDeckCardDic.
                    _playerDeckCardsList[i].set(i, true,
                        BattleAssetBundleMgr.Instance._playerDeckCardDic[playerDeckInfo[i]._cardID],
                        playerDeckInfo[i], BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability);
                    _playerDeckNum++;
                    _playerCardList.Add(_playerDeckCardsList[i]);
                } else {
                    _playerDeckCardsList[i].set(i, true, 
                        BattleAssetBundleMgr.Instance._branckSprite, 
                        playerDeckInfo[i], BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability);
                }
            }

            // Same as the player loop, but passes false for the side flag and uses the enemy
            // dictionaries and skill list.
            for (int i = 0; i < enemyDeckInfo.Count; i++) {
                _enemyDeckCardsList[i].gameObject.SetActive(true);
                if (enemyDeckInfo[i]._cardID != 0) {
                    _enemyDeckCardsList[i].set(i, false,
                        BattleAssetBundleMgr.Instance._enemyDeckCardDic[enemyDeckInfo[i]._cardID],
                        enemyDeckInfo[i], BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability);
                    _enemyDeckNum++;
                    _enemyCardList.Add(_enemyDeckCardsList[i]);
                } else {
                    _enemyDeckCardsList[i].set(i, false,
                        BattleAssetBundleMgr.Instance._branckSprite,
                        enemyDeckInfo[i], BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability);
                }
            }
        }

        /// <summary>
        /// Refreshes each slot's parameters in place. Visibility, the combat lists and the card
        /// counts are left as setCardData set them.
        /// </summary>
        public void resetCardData(List<CardData> playerDeckInfo, List<CardData> enemyDeckInfo) {
            for (int i = 0; i < playerDeckInfo.Count; i++) {
                _playerDeckCardsList[i].resetParams(playerDeckInfo[i], BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability);
            }

            for (int i = 0; i < enemyDeckInfo.Count; i++) {
                _enemyDeckCardsList[i].resetParams(enemyDeckInfo[i], BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability);
            }
        }

        /// <summary>
        /// カードを画面内に寄せるメソッド
        /// </summary>
        public void fadeinDecks() {
            // Runs as a coroutine, so the slide and the later EffectPanel opening happen over
            // following frames, not within this call.
            StartCoroutine(decksMove());
        }

        /// <summary>
        /// Each frame lerps the deck x from its current position toward the target by moveNum, so
        /// the motion slows as it nears the target. For example, at moveNum 0.5 a deck 100 units
        /// away moves 50. moveNum grows by frame time, so the loop lasts about one second.
        /// resetDeckPos snaps the decks to their targets.
        /// </summary>
        private IEnumerator decksMove() {
            float moveNum = 0f;
            while (true) {
                if (moveNum >= 1f) { break; }
                _playerDeckTransform.position = new Vector3(Mathf.Lerp(_playerDeckTransform.position.x, _playerDeckCurrentTransform.position.x, moveNum), _playerDeckTransform.position.y, _playerDeckTransform.position.z);
                _enemyDeckTransform.position = new Vector3(Mathf.Lerp(_enemyDeckTransform.position.x, _enemyDeckCurrentTransform.position.x, moveNum), _enemyDeckTransform.position.y, _enemyDeckTransform.position.z);
                yield return null;
                moveNum += Time.deltaTime;
            }

            // The battle-start animation is played only when EffectPanel is not already open.
            if (!(BattleGUIMgr.Instance.isOpen<EffectPanel>())) {
                BattleGUIMgr.Instance.open<EffectPanel>();
                BattleGUIMgr.Instance.getPanel<EffectPanel>().playBattleStartAnim();
            }
        }

        /// <summary>
        /// デッキの位置を初期化する関数
        /// </summary>
        public void resetDeckPos() {
            // Only x is moved; y and z keep the deck parent's own values.
            _playerDeckTransform.position = new Vector3(_playerDeckCurrentTransform.position.x, _playerDeckTransform.position.y, _playerDeckTransform.position.z);
            _enemyDeckTransform.position = new Vector3(_enemyDeckCurrentTransform.position.x, _enemyDeckTransform.position.y, _enemyDeckTransform.position.z);
        }

        /// <summary>
        /// 次のエネミーを探す関数
        /// </summary>
        public int searchEnemyDeckNum() {
            // The outer loop walks battle order values 0..Count-1, and the inner loop finds a
            // living card with that order. The result is a position in _enemyCardList, not a slot
            // index, and -1 if none matches. For example, orders [2,0,1] with the order-0 card
            // dead: i=0 finds nothing, and i=1 returns 2.
            int nextCardNum = -1;
            for (int i = 0; i < _enemyCardList.Count; i++) {
                for (int j = 0; j < _enemyCardList.Count; j++) {
                    if ((!_enemyCardList[j]._isDead) && (_enemyCardList[j]._battleOrderNum == i)) {
                        nextCardNum = j;
                        break;
                    }
                }
                // Stops at the lowest order that has a living card.
                if (nextCardNum >= 0) { break; }
            }


            return nextCardNum;
        }
        /// <summary>
        /// エネミーのカードの戦闘状態にさせるメソッド
        /// </summary>
        public void setEnemyCardLighting() {
            // Indexes the combat list with UserBattleMgr's number, which is a _enemyCardList
            // position, not the slot index that battleSet uses.
            _enemyCardList[UserBattleMgr.Instance._battleEnemyDeckNum].setCardLighting();
        }

        /// <summary>
        /// 次のプレイヤーデッキを探す関数
        /// </summary>
        public int searchPlayerDeckNum() {
            // Player counterpart of searchEnemyDeckNum, with the same ordering and the same -1
            // result.
            int nextCardNum = -1;
            for (int i = 0; i < _playerCardList.Count; i++) {
                for (int j = 0; j < _playerCardList.Count; j++) {
                    if ((!_playerCardList[j]._isDead) && (_playerCardList[j]._battleOrderNum == i)) {
                        nextCardNum = j;
                        break;
                    }
                }
                if (nextCardNum >= 0) { break; }
            }


            return nextCardNum;
        }

        /// <summary>
        /// バトルセットするメソッド
        /// </summary>
        public void battleSet(int playerDeckNum, int enemyDeckNum) {
            // Each card receives the opponent's attack, critical attack and element before its
            // animation starts.
            UserBattleMgr.Instance._battle_state = BattleState.AttackBefore;
            _playerDeckCardsList[playerDeckNum].setOpponentAttackandElement(_enemyDeckCardsList[enemyDeckNum].getAttack(), _enemyDeckCardsList[enemyDeckNum].getCriticalAttack(), _enemyDeckCardsList[enemyDeckNum].getElement());
            _enemyDeckCardsList[enemyDeckNum].setOpponentAttackandElement(_playerDeckCardsList[playerDeckNum].getAttack(), _playerDeckCardsList[playerDeckNum].getCriticalAttack(), _playerDeckCardsList[playerDeckNum].getElement());


            // Keeping the same card after the first battle plays an attack. A new card, or the
            // first battle, plays select and records the index. For example, calls (0,0), then
            // (0,1): the first call selects both cards, and the second attacks with the player
            // card and selects the enemy card.
            if (_battlePlayerDeckNum == playerDeckNum && !_isFirst) {
                _playerDeckCardsList[playerDeckNum].playAttack();
            } else {
                _battlePlayerDeckNum = playerDeckNum;
                _playerDeckCardsList[playerDeckNum].playSelect();
            }

            if (_battleEnemyDeckNum == enemyDeckNum && !_isFirst) {
                _enemyDeckCardsList[enemyDeckNum].playAttack();
            } else {
                // _isFirst is cleared only here. While it is true this branch is always taken, so
                // one battleSet call clears it.
                _isFirst = false;
                _battleEnemyDeckNum = enemyDeckNum;
                _enemyDeckCardsList[enemyDeckNum].playSelect();
            }
        }

        /// <summary>
        /// バトルが継続した時の処理を行うメソッド
        /// </summary>
        public void battleContinue() {
            // Both current cards attack again without a new exchange of opponent stats; those stay
            // as battleSet last set them.
            UserBattleMgr.Instance._battle_state = BattleState.AttackBefore;
            _playerDeckCardsList[_battlePlayerDeckNum].playAttack();
            _enemyDeckCardsList[_battleEnemyDeckNum].playAttack();
        }

        /// <summary>
        /// デッドアニメーション処理
        /// </summary>
        public void deadAction(bool isPlayerDead, bool isEnemyDead) {
            // Acts on the cards recorded by battleSet or setBattlePos, so one of those must run
            // first.
            if (isPlayerDead) {
                _playerDeckCardsList[_battlePlayerDeckNum].playDead();
            }
            if (isEnemyDead) {
                _enemyDeckCardsList[_battleEnemyDeckNum].playDead();
            }
        }

        public void drawDead() {
            // Marks both current cards dead with setDead.
            _playerDeckCardsList[_battlePlayerDeckNum].setDead();
            _enemyDeckCardsList[_battleEnemyDeckNum].setDead();
        }

        /// <summary>
        /// リレイズの処理
        /// </summary>
        public void reraiseAction(bool isPlayer) {
            if (isPlayer) {
                // Applies to the current battle card of the chosen side only.
                _playerDeckCardsList[_battlePlayerDeckNum].serReraise();
            } else {
                _enemyDeckCardsList[_battleEnemyDeckNum].serReraise();
            }
        }

        public void recoveryCheck(bool isPlayer) {
            if (isPlayer) {
                // Post-battle recovery for the current battle card of the chosen side.
                _playerDeckCardsList[_battlePlayerDeckNum].battleAfterRecovery();
            } else {
                _enemyDeckCardsList[_battleEnemyDeckNum].battleAfterRecovery();
            }
        }

        #region button

        /// <summary>
        /// スキップボタン処理
        /// </summary>
        public void clickSkipBtn() {
            // Disabled at once, so repeated clicks cannot call skip again before the next OnOpen.
            _skipBtn.interactable = false;
            BattleMasterMgr.Instance.skip();
        }

        #endregion
        #region setter

        public void skipButtonActive(bool isActive) {
            _skipBtn.gameObject.SetActive(isActive);
        }

        public void canClickPlayerCard(bool isClick) {
            // Walks only the real cards; _playerDeckNum and _playerCardList grow together in
            // setCardData, so the count matches the list length.
            for (int i = 0; i < _playerDeckNum; i++) {
                _playerCardList[i].canClick(isClick);
            }
        }

        public void deckCardParaChange() {
            // _skillCount is the total number of deck data entries on both sides. Every effect
            // stage below waits for that many callbacks before moving on, and _effectCount must be
            // 0 when the chain starts.
            UserBattleMgr.Instance._skillCount = BattleMasterMgr.Instance._player_deck_data.Count + BattleMasterMgr.Instance._enemy_deck_data.Count;
            // Stage order: attack, hp, defense, recovery, critical rate, skill rate, avoidance,
            // critical attack and reraise up, then attack, hp, defense, recovery, critical rate,
            // skill rate and critical attack down, then damage recovery, given-damage recovery and
            // endEffect.
            attackUPEffect();
        }

        private void attackUPEffect() {
            for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                // Deck data is indexed by slot, so _player_deck_data needs as many entries as
                // there are slots.
                _playerDeckCardsList[i].attackUP(BattleMasterMgr.Instance._player_deck_data[i]._apply_attack, hpUPEffect);
            }

            for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                _enemyDeckCardsList[i].attackUP(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_attack, hpUPEffect);
            }
        }

        private void hpUPEffect() {
            // Each call counts one finished card. For example, with 5+5 deck entries the first
            // nine calls only increment, and the tenth resets the counter and starts the hp stage.
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Passes defenseUPEffect as the callback, so the next stage is counted the
                    // same way.
                    _playerDeckCardsList[i].hpUP(BattleMasterMgr.Instance._player_deck_data[i]._apply_hp, defenseUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].hpUP(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_hp, defenseUPEffect);
                }
            }
        }

        private void defenseUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the defense stage for every slot on both sides.
                    _playerDeckCardsList[i].defenseUP(BattleMasterMgr.Instance._player_deck_data[i]._apply_defense, recoveryUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].defenseUP(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_defense, recoveryUPEffect);
                }
            }
        }

        private void recoveryUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the recovery stage.
                    _playerDeckCardsList[i].recoveryUP(BattleMasterMgr.Instance._player_deck_data[i]._apply_recovery, criticalPerUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].recoveryUP(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_recovery, criticalPerUPEffect);
                }
            }
        }

        private void criticalPerUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the critical-rate stage.
                    _playerDeckCardsList[i].criticalPerUP(BattleMasterMgr.Instance._player_deck_data[i]._apply_critical_per, skillExecUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].criticalPerUP(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_critical_per, skillExecUPEffect);
                }
            }
        }

        private void skillExecUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Skill rates come from the unit skill lists, not the deck data.
                    _playerDeckCardsList[i].skillExecUP(BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability, avoidanceUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].skillExecUP(BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability, avoidanceUPEffect);
                }
            }
        }

        private void avoidanceUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Avoidance takes both a flag and a count from the deck data.
                    _playerDeckCardsList[i].avoidanceUP(BattleMasterMgr.Instance._player_deck_data[i]._isNotDamage, BattleMasterMgr.Instance._player_deck_data[i]._notDamageCnt, criticalAttackUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].avoidanceUP(BattleMasterMgr.Instance._enemy_deck_data[i]._isNotDamage, BattleMasterMgr.Instance._enemy_deck_data[i]._notDamageCnt, criticalAttackUPEffect);
                }
            }
        }

        private void criticalAttackUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the critical-attack stage, using the _critical_attack field.
                    _playerDeckCardsList[i].criticalAttackUP(BattleMasterMgr.Instance._player_deck_data[i]._critical_attack, reraiseUPEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].criticalAttackUP(BattleMasterMgr.Instance._enemy_deck_data[i]._critical_attack, reraiseUPEffect);
                }
            }
        }

        private void reraiseUPEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Reraise takes a flag and a count, then moves on to the first down stage.
                    _playerDeckCardsList[i].reraiseUP(BattleMasterMgr.Instance._player_deck_data[i]._isReRaise, BattleMasterMgr.Instance._player_deck_data[i]._reRaiseCnt, attackDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].reraiseUP(BattleMasterMgr.Instance._enemy_deck_data[i]._isReRaise, BattleMasterMgr.Instance._enemy_deck_data[i]._reRaiseCnt, attackDownEffect);
                }
            }
        }

        private void attackDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // The down stages pass the same deck values as the matching up stages.
                    _playerDeckCardsList[i].attackDown(BattleMasterMgr.Instance._player_deck_data[i]._apply_attack, hpDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].attackDown(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_attack, hpDownEffect);
                }
            }
        }

        private void hpDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the hp-down stage.
                    _playerDeckCardsList[i].hpDown(BattleMasterMgr.Instance._player_deck_data[i]._apply_hp, defenseDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].hpDown(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_hp, defenseDownEffect);
                }
            }
        }

        private void defenseDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the defense-down stage.
                    _playerDeckCardsList[i].defenseDown(BattleMasterMgr.Instance._player_deck_data[i]._apply_defense, recoveryDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].defenseDown(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_defense, recoveryDownEffect);
                }
            }
        }

        private void recoveryDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the recovery-down stage.
                    _playerDeckCardsList[i].recoveryDown(BattleMasterMgr.Instance._player_deck_data[i]._apply_recovery, criticalPerDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].recoveryDown(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_recovery, criticalPerDownEffect);
                }
            }
        }

        private void criticalPerDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Launches the critical-rate-down stage.
                    _playerDeckCardsList[i].criticalPerDown(BattleMasterMgr.Instance._player_deck_data[i]._apply_critical_per, skillExecDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].criticalPerDown(BattleMasterMgr.Instance._enemy_deck_data[i]._apply_critical_per, skillExecDownEffect);
                }
            }
        }

        private void skillExecDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Again reads the unit skill lists, like the up stage.
                    _playerDeckCardsList[i].skillExecDown(BattleMasterMgr.Instance._playerUnitSkillList[i]._apply_skillProbability, criticalAttackDownEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].skillExecDown(BattleMasterMgr.Instance._enemyUnitSkillList[i]._apply_skillProbability, criticalAttackDownEffect);
                }
            }
        }

        private void criticalAttackDownEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Last down stage; its callback moves on to the damage-recovery settings.
                    _playerDeckCardsList[i].criticalAttackDown(BattleMasterMgr.Instance._player_deck_data[i]._critical_attack, setDamageRecovery);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].criticalAttackDown(BattleMasterMgr.Instance._enemy_deck_data[i]._critical_attack, setDamageRecovery);
                }
            }
        }

        private void setDamageRecovery() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Each card gets a recovery rate and count for damage taken.
                    _playerDeckCardsList[i].setDamageRecovery(BattleMasterMgr.Instance._player_deck_data[i]._damageRecoveryPer, BattleMasterMgr.Instance._player_deck_data[i]._damageRecoveryCnt, setGivenDamageRecovery);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].setDamageRecovery(BattleMasterMgr.Instance._enemy_deck_data[i]._damageRecoveryPer, BattleMasterMgr.Instance._enemy_deck_data[i]._damageRecoveryCnt, setGivenDamageRecovery);
                }
            }
        }

        private void setGivenDamageRecovery() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                for (int i = 0; i < _playerDeckCardsList.Count; i++) {
                    // Each card gets a rate and count for damage dealt. The callback is endEffect,
                    // which closes the chain.
                    _playerDeckCardsList[i].setGivenDamageRecovery(BattleMasterMgr.Instance._player_deck_data[i]._givenDamageRecoveryPer, BattleMasterMgr.Instance._player_deck_data[i]._givenDamageRecoveryCnt, endEffect);
                }

                for (int i = 0; i < _enemyDeckCardsList.Count; i++) {
                    _enemyDeckCardsList[i].setGivenDamageRecovery(BattleMasterMgr.Instance._enemy_deck_data[i]._givenDamageRecoveryPer, BattleMasterMgr.Instance._enemy_deck_data[i]._givenDamageRecoveryCnt, endEffect);
                }
            }
        }

        private void endEffect() {
            _effectCount++;
            if (_effectCount >= UserBattleMgr.Instance._skillCount) {
                _effectCount = 0;
                // After the last callback, control returns according to UserBattleMgr's state. Any
                // other state leaves the chain finished with nothing further called.
                if (UserBattleMgr.Instance._state == UserBattleState.SkillActivate) {
                    BattleGUIMgr.Instance.getPanel<SkillDirectionPanel>().onEndSkillDirection();
                } else if (UserBattleMgr.Instance._state == UserBattleState.SupportActivate) {
                    UserBattleMgr.Instance.endSupport();
                } else if (UserBattleMgr.Instance._state == UserBattleState.BattleStart) {
                    UserBattleMgr.Instance.actionBattleContinue();
                }
            }
        }

        public void setCardLight(int playerDeckNum, int enemyDeckNum) {
            // Lights the two cards by slot index.
            _playerDeckCardsList[playerDeckNum].setCardLighting();
            _enemyDeckCardsList[enemyDeckNum].setCardLighting();
        }

        public void setBattlePos(int playerDeckNum, int enemyDeckNum) {
            _playerDeckCardsList[playerDeckNum].setBattlePos();
            _enemyDeckCardsList[enemyDeckNum].setBattlePos();
            // Storing the indices makes later deadAction, battleContinue, reraise and recovery
            // calls act on these cards. It also feeds battleSet's same-card check.
            _battlePlayerDeckNum = playerDeckNum;
            _battleEnemyDeckNum = enemyDeckNum;
        }


        #endregion
        #region getter

        /// <summary>
        /// 味方カードの枚数を返す
        /// </summary>
        public int getPlayerDeckCount() {
            // Counts only cards with a nonzero ID.
            return _playerDeckNum;
        }

        /// <summary>
        /// 敵カードの枚数を返す
        /// </summary>
        public int getEnemyDeckCount() {
            // Counts only enemy cards with a nonzero ID.
            return _enemyDeckNum;
        }

        #endregion
        #endregion
        #endregion method
    }
}
