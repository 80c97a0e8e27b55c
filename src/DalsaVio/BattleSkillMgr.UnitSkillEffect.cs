/*
 * Applies every action of one unit skill, in order, to the cards of both decks, or to the per-unit
 * skill entries kept by BattleMasterMgr when the action changes a trigger chance. The active
 * position of the acting side and of its opponent is read once from UserBattleMgr, chosen by the
 * skill's _isPlayer flag, and every single-card direction indexes through those two values. Each
 * action takes a target set from its direction, keeps only cards whose element matches
 * (Element.None matches any) and, for the Chara directions, whose character id matches. It then
 * either rescales one stat through calculateIntWithoutZero, records a counted effect that keeps
 * the stronger or longer value, or subtracts damage that never takes HP below 1. The cards are
 * changed in place, so a later action in the same skill works on what an earlier action wrote.
 */
using System.Collections.Generic;
using Element = DalsaVio.ElementType;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace DalsaVio
{
	public partial class BattleSkillMgr : SingletonMonoBehaviour<BattleSkillMgr>
	{
		/// <summary>
		/// Runs all actions of selfSkill against the two lists the caller passes. selfDeck must be
		/// the side that owns the skill, because the owner's active index chosen below is the one
		/// used on selfDeck. Nothing is returned: results are written into the CardData objects
		/// held by the lists and into BattleMasterMgr's unit skill lists. Actions run in key order,
		/// so an Attack action listed before an AttackDamage action raises the attack that the
		/// damage is computed from.
		/// </summary>
		public void unitSkillEffectApply (UnitSkillData selfSkill, List <CardData> selfDeck, List <CardData> opponentDeck, bool isPlayer) {
			// Active card positions of the acting side and of its opponent. The zero start values
			// are always replaced, because the branch below assigns both on either path.
			int selfDeckNum = 0;
			int opponentDeckNum = 0;
			// The skill's own _isPlayer flag, not the lists passed in, decides which battle index
			// counts as self. For a player skill the player index is self and the enemy index is
			// the opponent; for an enemy skill the two roles swap. Both values are read once here,
			// so every action of this skill aims at the same active cards.
			if (selfSkill._isPlayer) {
				selfDeckNum = SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum;
				opponentDeckNum = SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum;
			} else {
				selfDeckNum = SingletonMonoBehaviour<UserBattleMgr>.Instance._battleEnemyDeckNum;
				opponentDeckNum = SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum;
			}
			// Actions are looked up at keys 1 through Count, never at 0. With three actions the
			// loop visits 1, 2 and 3, so _actionMaster must hold them under consecutive keys
			// starting at 1.
			for (int i = 1; i<selfSkill._actionMaster.Count+1; i++) {
				// Each action changes one kind of effect, chosen by _action_type. Inside each case
				// a chain on _direction then picks the targets, and every case repeats the same
				// twelve directions with the same meaning.
				switch (selfSkill._actionMaster [i]._action_type) {
				// HP actions rescale _apply_hp of every chosen card with the action's
				// _calculate_value and _calculate_type. No other field is written here.
				case ActionType.HP:
					// Self_and_Opponent reaches every card on both sides that passes the element
					// filter. The active positions play no part in this direction.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						// An empty list simply makes this loop do nothing; the opponent loop below
						// still runs.
						for (int j = 0; j<selfDeck.Count; j++) {
							// Element.None on the action works as a wildcard. Any other element
							// lets through only cards of that same element, and a card that fails
							// the test is skipped without any log.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// The result replaces the stored value. Repeated HP actions
								// therefore compound, each starting from whatever the previous
								// action stored.
								selfDeck [j]._apply_hp = calculateIntWithoutZero (selfDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// The opposing list gets the same filter and the same calculation,
						// independently of how many self cards matched.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_hp = calculateIntWithoutZero (opponentDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly touches only the active card of each side,
						// at selfDeckNum and opponentDeckNum. Each index must lie inside its list,
						// or the List indexer throws.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_hp = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The opposing active card is tested against the action element on its
						// own. If the self card was rejected, this card can still be changed, and
						// the reverse also holds.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_hp = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly changes every matching card of the acting
						// side, but only the opposing active card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_hp = calculateIntWithoutZero (selfDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Only the card at opponentDeckNum is considered on the opposing side. Its
						// other cards keep their HP even when their element matches.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_hp = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll mirrors the previous direction: only the
						// acting side's active card, but every matching opposing card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_hp = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The whole opposing list is scanned here, including its active card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_hp = calculateIntWithoutZero (opponentDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All ignores the active position and covers the whole acting list,
						// the skill's own active card included.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_hp = calculateIntWithoutZero (selfDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only targets just the acting side's active card. When that card's
						// element differs from a non-None action element, the action has no effect
						// at all.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_hp = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						// Self_Other walks the acting list but leaves out the active position.
						for (int j = 0; j<selfDeck.Count; j++) {
							// Only the active index is excluded. With four cards and selfDeckNum
							// 1, the cards at 0, 2 and 3 are considered.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_hp = calculateIntWithoutZero (selfDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						// Self_Chara scans the acting list for one character.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// A card must pass both the element test and the character test,
								// where _charaID equals the action's _direction_chara_id. Every
								// card carrying that id is changed, and if none carries it the
								// action does nothing.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._apply_hp = calculateIntWithoutZero (selfDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All changes every matching card in the opposing list.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_hp = calculateIntWithoutZero (opponentDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only changes just the opposing active card, subject to the
						// element filter.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_hp = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						// Opponent_Other walks the opposing list.
						for (int j = 0; j<opponentDeck.Count; j++) {
							// The opposing active card is left out, so only the cards waiting
							// behind it change.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_hp = calculateIntWithoutZero (opponentDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						// Opponent_Chara looks for the character id among the opposing cards.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// All opposing cards with a matching id change; a character absent
								// from that side means no change.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._apply_hp = calculateIntWithoutZero (opponentDeck [j]._apply_hp, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// A direction not listed in the chain above falls through here without
					// changing anything or logging. The same holds in every other case.
					break;
				// Attack actions write two fields with the same value and type: _apply_attack and
				// _critical_attack. The CriticalAttack case further down writes only the second
				// one.
				case ActionType.Attack:
					// Self_and_Opponent again covers all matching cards on both sides.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Each field is recalculated from its own current value.
								// _critical_attack is not derived from the new _apply_attack, so
								// the two move together only as far as the calculation treats them
								// alike.
								selfDeck [j]._apply_attack = calculateIntWithoutZero (selfDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								// Because _critical_attack changes here as well, a CriticalAttack
								// action in the same skill compounds with this one.
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// The opposing side receives the identical pair of changes.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_attack = calculateIntWithoutZero (opponentDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the self active card gets both attack
						// fields changed, provided its element passes.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The opposing active card is checked and changed separately, so a filter
						// miss on one side does not block the other.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching self card first, then the
						// opposing active card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_attack = calculateIntWithoutZero (selfDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Only the card at opponentDeckNum is raised or lowered on the opposing
						// side.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card and every matching
						// opposing card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The loop covers the whole opposing list, its active card included.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_attack = calculateIntWithoutZero (opponentDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All writes attack and critical attack on every matching card of the
						// acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_attack = calculateIntWithoutZero (selfDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: both attack fields of the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						// Self_Other for attack walks the acting list.
						for (int j = 0; j<selfDeck.Count; j++) {
							// Skipping the active index means the card using the skill keeps its
							// own attack under Self_Other.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_attack = calculateIntWithoutZero (selfDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						// Self_Chara for attack scans the acting list by character.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Only cards whose _charaID equals _direction_chara_id get the two
								// attack fields rescaled, and only if their element also passed.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._apply_attack = calculateIntWithoutZero (selfDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: attack and critical attack of every matching opposing
						// card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_attack = calculateIntWithoutZero (opponentDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card alone.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						// Opponent_Other walks the opposing list.
						for (int j = 0; j<opponentDeck.Count; j++) {
							// The opposing active card is passed over, and the rest change.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_attack = calculateIntWithoutZero (opponentDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						// Opponent_Chara for attack scans the opposing list by character.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Element and character tests must both hold before either attack
								// field is written.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._apply_attack = calculateIntWithoutZero (opponentDeck [j]._apply_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// Reached after any attack direction, or when none matched.
					break;
				// Defense actions rescale only _apply_defense, with the same twelve directions and
				// filters as HP.
				case ActionType.Defense:
					// Self_and_Opponent: every matching card on both sides.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// The result replaces the stored defense, so two Defense actions
								// in one skill apply one after the other.
								selfDeck [j]._apply_defense = calculateIntWithoutZero (selfDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_defense = calculateIntWithoutZero (opponentDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the self active card's defense, if its
						// element passes.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_defense = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The opposing active card's defense, tested on its own.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_defense = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching self card first.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_defense = calculateIntWithoutZero (selfDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Then only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_defense = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_defense = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// Then every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_defense = calculateIntWithoutZero (opponentDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the defense of every matching card on the acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_defense = calculateIntWithoutZero (selfDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the defense of the card at selfDeckNum only.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_defense = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: every acting card except the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_defense = calculateIntWithoutZero (selfDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: acting cards with the action's character id whose
								// element also passed.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._apply_defense = calculateIntWithoutZero (selfDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_defense = calculateIntWithoutZero (opponentDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_defense = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing active card is excluded.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_defense = calculateIntWithoutZero (opponentDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards with the given character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._apply_defense = calculateIntWithoutZero (opponentDeck [j]._apply_defense, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// Ends the Defense case, whether or not a direction matched.
					break;
				// Recovery actions rescale _apply_recovery in the same way HP, attack and defense
				// are rescaled. The same targeting rules apply.
				case ActionType.Recovery:
					// Self_and_Opponent: all matching cards of both lists.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Each new value is computed from the stored one, so a second
								// Recovery action starts from what the first one stored.
								selfDeck [j]._apply_recovery = calculateIntWithoutZero (selfDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_recovery = calculateIntWithoutZero (opponentDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting side's active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_recovery = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The opposing active card, judged by its own element.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_recovery = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching card of the acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_recovery = calculateIntWithoutZero (selfDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Only the active card on the opposing side.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_recovery = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card only.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_recovery = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The whole opposing list is scanned.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_recovery = calculateIntWithoutZero (opponentDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: every matching acting card, the active one included.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_recovery = calculateIntWithoutZero (selfDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_recovery = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: the acting list without its active position.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_recovery = calculateIntWithoutZero (selfDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: the acting cards whose character id matches.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._apply_recovery = calculateIntWithoutZero (selfDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_recovery = calculateIntWithoutZero (opponentDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_recovery = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing list without its active card.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_recovery = calculateIntWithoutZero (opponentDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards with the action's character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._apply_recovery = calculateIntWithoutZero (opponentDeck [j]._apply_recovery, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// Ends the Recovery case.
					break;
				// Critical actions rescale _apply_critical_per. The value returned by
				// calculateIntWithoutZero is stored as it is; this method applies no clamp to it.
				case ActionType.Critical:
					// Self_and_Opponent: every matching card on both sides.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Successive Critical actions build on each other, because each
								// reads the value the previous one stored.
								selfDeck [j]._apply_critical_per = calculateIntWithoutZero (selfDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_critical_per = calculateIntWithoutZero (opponentDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_critical_per = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// Then the opposing active card, filtered independently.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_critical_per = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: all matching acting cards.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_critical_per = calculateIntWithoutZero (selfDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Just the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_critical_per = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card only.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_critical_per = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_critical_per = calculateIntWithoutZero (opponentDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting list after element filtering.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._apply_critical_per = calculateIntWithoutZero (selfDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._apply_critical_per = calculateIntWithoutZero (selfDeck [selfDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: every acting card except the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_critical_per = calculateIntWithoutZero (selfDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: acting cards carrying _direction_chara_id.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._apply_critical_per = calculateIntWithoutZero (selfDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._apply_critical_per = calculateIntWithoutZero (opponentDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the card at opponentDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._apply_critical_per = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: opposing cards other than the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_critical_per = calculateIntWithoutZero (opponentDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards with the matching character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._apply_critical_per = calculateIntWithoutZero (opponentDeck [j]._apply_critical_per, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// Ends the Critical case.
					break;
				// SkillExe actions never touch the passed lists. They rescale
				// _apply_skillProbability in BattleMasterMgr's _playerUnitSkillList and
				// _enemyUnitSkillList. Those lists belong to fixed sides, so most directions test
				// the skill's _isPlayer to decide which list stands for self. The deck positions
				// are reused as indices into these lists, so entry k of a side's skill list must
				// belong to card k of that side's deck.
				case ActionType.SkillExe:
					// Self_and_Opponent needs no side test, because both lists are scanned in
					// full.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						// The player list goes first. The order does not matter, because each
						// entry is changed only from its own value.
						for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
							// The element is read from the skill entry's _unit_element, not from a
							// CardData.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// The enemy list receives the same change and filter.
						for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// For a player skill, selfDeckNum holds the player index and selects from
						// the player list.
						if (selfSkill._isPlayer) {
							// If the active player entry's element fails the filter, only that
							// entry is skipped; the enemy entry below is still checked.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
							// opponentDeckNum holds the enemy index here and addresses the enemy
							// list.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						} else {
							// For an enemy skill the roles swap: selfDeckNum now holds the enemy
							// index and selects from the enemy list.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
							// The opponent of an enemy skill is the player side, so the player
							// list is indexed with opponentDeckNum.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: the owner's whole list plus the other
						// side's active entry.
						if (selfSkill._isPlayer) {
							// The player list is the self side for a player skill and is scanned
							// completely.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
							// Only the enemy entry at the opposing active index changes.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						} else {
							// For an enemy skill the enemy list is the one scanned completely.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
							// Only the player entry at the opposing active index changes.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the owner's active entry plus every
						// matching entry of the other side.
						if (selfSkill._isPlayer) {
							// Player skill: the active player entry.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
							// Every matching enemy entry.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						} else {
							// Enemy skill: the active enemy entry.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
							// Every matching player entry.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole list of the skill's own side, picked by _isPlayer.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						} else {
							// Enemy skill: every matching enemy entry.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: just the owner's active entry, taken from the list of the
						// owner's side.
						if (selfSkill._isPlayer) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						} else {
							// Enemy skill: the enemy list entry at selfDeckNum.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [selfDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						// Self_Other: the owner's list without the active position.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								// Entry indices are compared with the deck index, so skipping j
								// equal to selfDeckNum excludes the active unit only while the two
								// orders line up.
								if (j != selfDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						} else {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								// Enemy side: the same exclusion applied to the enemy list.
								if (j != selfDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						// Self_Chara: entries of the owner's list whose _unit_chara_id matches.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								// The character id is tested before the element. The order changes
								// nothing, since both must hold.
								if (selfSkill._actionMaster [i]._direction_chara_id == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_chara_id) {
									// Element filter on the same skill entry.
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						} else {
							// Enemy skill: the same character search on the enemy list.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._direction_chara_id == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_chara_id) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: a player skill changes every matching enemy entry.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						} else {
							// An enemy skill changes every matching player entry.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
									SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the enemy entry at opponentDeckNum for a player skill.
						if (selfSkill._isPlayer) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						} else {
							// For an enemy skill, the player entry at opponentDeckNum.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._unit_element) {
								SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [opponentDeckNum]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						// Opponent_Other: the other side's list without its active entry.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								// The enemy active index is skipped for a player skill.
								if (j != opponentDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						} else {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								// For an enemy skill the player active index is the one skipped.
								if (j != opponentDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						// Opponent_Chara: the other side's entries with the matching character id.
						if (selfSkill._isPlayer) {
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList.Count; j++) {
								// Player skill: the enemy entries are searched by id.
								if (selfSkill._actionMaster [i]._direction_chara_id == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_chara_id) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._enemyUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						} else {
							// Enemy skill: the player entries are searched by id.
							for (int j = 0; j<SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList.Count; j++) {
								if (selfSkill._actionMaster [i]._direction_chara_id == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_chara_id) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._unit_element) {
										SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability = calculateIntWithoutZero (SingletonMonoBehaviour<BattleMasterMgr>.Instance._playerUnitSkillList [j]._apply_skillProbability, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
									}
								}
							}
						}
					}
					// Ends the SkillExe case.
					break;
				// NonDamage grants damage immunity. Each target gets _isNotDamage set, and its
				// _notDamageCnt rises to the action's _execute_cnt when that is at least the
				// current count. The count therefore never falls here: a card at 3 keeps 3 when
				// granted 2, and a card at 1 goes to 2.
				case ActionType.NonDamage:
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						// Self_and_Opponent: immunity for every matching card on both sides.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// The flag is set even when the count stays, so a stronger earlier
								// grant keeps its count while the flag remains true.
								selfDeck [j]._isNotDamage = true;
								// Equal counts write the same value again, so the test acts as
								// taking the larger of the two counts.
								if (selfDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// The opposing cards receive immunity under the same rule.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isNotDamage = true;
								if (opponentDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: immunity for the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isNotDamage = true;
							if (selfDeck [selfDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// The opposing active card is judged on its own element and its own
						// current count.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isNotDamage = true;
							if (opponentDeck [opponentDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching acting card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._isNotDamage = true;
								if (selfDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// Only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isNotDamage = true;
							if (opponentDeck [opponentDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isNotDamage = true;
							if (selfDeck [selfDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isNotDamage = true;
								if (opponentDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting side, the card using the skill included.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._isNotDamage = true;
								if (selfDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum only.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isNotDamage = true;
							if (selfDeck [selfDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: every acting card except the active one gains immunity.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._isNotDamage = true;
									if (selfDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										selfDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: acting cards with the action's character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._isNotDamage = true;
									if (selfDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										selfDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isNotDamage = true;
								if (opponentDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isNotDamage = true;
							if (opponentDeck [opponentDeckNum]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing cards behind the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._isNotDamage = true;
									if (opponentDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										opponentDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards carrying _direction_chara_id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._isNotDamage = true;
									if (opponentDeck [j]._notDamageCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										opponentDeck [j]._notDamageCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					}
					// Ends the NonDamage case.
					break;
				// DamageRecovery stores a percentage and a count as one pair. The pair is replaced
				// only when the action's _calculate_value is at least the card's current
				// _damageRecoveryPer. The raw action value is stored; calculateIntWithoutZero is
				// not used here.
				case ActionType.DamageRecovery:
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						// Self_and_Opponent: every matching card on both sides.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Only the percentage decides. A card holding 30 for 2 turns keeps
								// both when an action brings 20 for 5, because 30 is larger.
								if (selfDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									// When the percentages are equal the pair is still
									// overwritten. Holding 20 for 5 and receiving 20 for 1 leaves
									// 20 for 1.
									selfDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									// The count is written only together with the percentage, so a
									// weaker action never changes how long the current effect
									// lasts.
									selfDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// The opposing cards follow the same stronger-or-equal rule.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// Then the opposing active card, compared against its own stored
						// percentage.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching acting card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								if (selfDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// Only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								if (selfDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: the acting cards other than the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									if (selfDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
										selfDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
										selfDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara puts the character test and the strength test into
								// one condition, so a matching card with a stronger stored effect
								// is left alone.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID && selfDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing cards except the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									if (opponentDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
										opponentDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
										opponentDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: matching character and a stored percentage no
								// greater than the new one.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID && opponentDeck [j]._damageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._damageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._damageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					}
					// Ends the DamageRecovery case.
					break;
				// GivenDamageRecovery uses the same stronger-or-equal replacement as
				// DamageRecovery, but on a separate pair, _givenDamageRecoveryPer and
				// _givenDamageRecoveryCnt. A card can therefore hold both effects at once with
				// different values and counts.
				case ActionType.GivenDamageRecovery:
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						// Self_and_Opponent: every matching card on both sides.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// As before, only the percentage is compared. An equal value
								// replaces the stored count, and a smaller value changes nothing.
								if (selfDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// The opposing side follows the same rule.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// The opposing active card, judged on its own stored value.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching acting card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								if (selfDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// Only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								if (selfDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							if (selfDeck [selfDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								selfDeck [selfDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								selfDeck [selfDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: the acting cards except the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									if (selfDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
										selfDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
										selfDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: matching character id and a stored percentage that
								// the new one meets or exceeds.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID && selfDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									selfDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									selfDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								if (opponentDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							if (opponentDeck [opponentDeckNum]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
								opponentDeck [opponentDeckNum]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
								opponentDeck [opponentDeckNum]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing cards behind the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									if (opponentDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
										opponentDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
										opponentDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: the same combined character and strength test on
								// the opposing side.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID && opponentDeck [j]._givenDamageRecoveryPer <= selfSkill._actionMaster [i]._calculate_value) {
									opponentDeck [j]._givenDamageRecoveryPer = selfSkill._actionMaster [i]._calculate_value;
									opponentDeck [j]._givenDamageRecoveryCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					}
					// Ends the GivenDamageRecovery case.
					break;
				// AttackDamage deals direct HP damage sized from the acting card's attack. The
				// braces give this case its own scope for its local afterAttack.
				case ActionType.AttackDamage:
					{
						// afterAttack is computed once, from the active self card's current _apply_attack,
						// before any target changes. It reads selfDeck[selfDeckNum] even for
						// directions that aim only at the opponent, so that index must be valid in
						// every case. An Attack action earlier in the same skill has already
						// changed _apply_attack and so changes this damage.
						var afterAttack = calculateInt(selfDeck[selfDeckNum]._apply_attack, selfSkill._actionMaster[i]._calculate_value, selfSkill._actionMaster[i]._calculate_type);
						// Self_and_Opponent: the same damage to every matching card on both sides.
						if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									// Mathf.Clamp with the unclamped result as both value and
									// maximum works as a floor of 1. HP 100 with afterAttack 30 becomes
									// 70, while HP 50 with afterAttack 80 gives -30 and is raised to 1.
									// This damage never brings a card to 0, and a negative afterAttack
									// would raise HP instead.
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterAttack, 1, selfDeck [j]._apply_hp - afterAttack);
								}
							}
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									// Every target loses the same amount, because afterAttack does not
									// depend on the target. Cards at 200 and 40 HP hit by 60 end
									// at 140 and 1.
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterAttack, 1, opponentDeck [j]._apply_hp - afterAttack);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
							// Both_SelfOnlyandOpponentOnly: the acting active card takes the
							// damage it produced itself.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterAttack, 1, selfDeck [selfDeckNum]._apply_hp - afterAttack);
							}
							// The opposing active card takes the same amount. afterAttack was fixed before
							// either card changed.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterAttack, 1, opponentDeck [opponentDeckNum]._apply_hp - afterAttack);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
							// Both_SelfAllandOpponentOnly: every matching acting card takes the
							// damage.
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterAttack, 1, selfDeck [j]._apply_hp - afterAttack);
								}
							}
							// Only the opposing active card takes it on the other side.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterAttack, 1, opponentDeck [opponentDeckNum]._apply_hp - afterAttack);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
							// Both_SelfOnlyandOpponentAll: the acting active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterAttack, 1, selfDeck [selfDeckNum]._apply_hp - afterAttack);
							}
							// Every matching opposing card.
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterAttack, 1, opponentDeck [j]._apply_hp - afterAttack);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
							// Self_All: the whole acting side, the attacker included, with the
							// floor of 1 on each card.
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterAttack, 1, selfDeck [j]._apply_hp - afterAttack);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
							// Self_Only: the acting card takes damage computed from its own
							// attack.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterAttack, 1, selfDeck [selfDeckNum]._apply_hp - afterAttack);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
							for (int j = 0; j<selfDeck.Count; j++) {
								// Self_Other: the attacker is spared and its teammates take the
								// damage.
								if (j != selfDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
										selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterAttack, 1, selfDeck [j]._apply_hp - afterAttack);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									// Self_Chara: acting cards with the action's character id.
									if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
										selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterAttack, 1, selfDeck [j]._apply_hp - afterAttack);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
							// Opponent_All: every matching opposing card.
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterAttack, 1, opponentDeck [j]._apply_hp - afterAttack);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
							// Opponent_Only: the opposing active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterAttack, 1, opponentDeck [opponentDeckNum]._apply_hp - afterAttack);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
							for (int j = 0; j<opponentDeck.Count; j++) {
								// Opponent_Other: the opposing cards other than the active one.
								if (j != opponentDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
										opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterAttack, 1, opponentDeck [j]._apply_hp - afterAttack);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									// Opponent_Chara: opposing cards with the given character id.
									if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
										opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterAttack, 1, opponentDeck [j]._apply_hp - afterAttack);
									}
								}
							}
						}
						// This break sits inside the braces and still ends the switch section.
						break;
					}
				// DamageHPDamage works like AttackDamage but sizes the damage from the acting
				// card's _max_hp. It has its own block for its local afterMaxHP.
				case ActionType.DamageHPDamage:
					{
						// The amount comes from the active self card's maximum HP, not from its
						// current HP or from any target. Nothing in this method writes _max_hp, so
						// earlier HP actions in the same skill leave this amount unchanged.
						var afterMaxHP = calculateInt(selfDeck[selfDeckNum]._max_hp, selfSkill._actionMaster[i]._calculate_value, selfSkill._actionMaster[i]._calculate_type);
						// Self_and_Opponent: every matching card on both sides.
						if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									// The same floor of 1 applies. With afterMaxHP 120, a card at 300 HP
									// drops to 180 and a card at 90 ends at 1.
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterMaxHP, 1, selfDeck [j]._apply_hp - afterMaxHP);
								}
							}
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									// The opposing cards lose the same fixed amount.
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterMaxHP, 1, opponentDeck [j]._apply_hp - afterMaxHP);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
							// Both_SelfOnlyandOpponentOnly: the acting active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterMaxHP, 1, selfDeck [selfDeckNum]._apply_hp - afterMaxHP);
							}
							// The opposing active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP, 1, opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
							// Both_SelfAllandOpponentOnly: every matching acting card.
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterMaxHP, 1, selfDeck [j]._apply_hp - afterMaxHP);
								}
							}
							// Only the opposing active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP, 1, opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
							// Both_SelfOnlyandOpponentAll: the acting active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterMaxHP, 1, selfDeck [selfDeckNum]._apply_hp - afterMaxHP);
							}
							// Every matching opposing card.
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterMaxHP, 1, opponentDeck [j]._apply_hp - afterMaxHP);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
							// Self_All: the whole acting side, the source card included.
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterMaxHP, 1, selfDeck [j]._apply_hp - afterMaxHP);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
							// Self_Only: the acting card loses an amount based on its own maximum
							// HP.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
								selfDeck [selfDeckNum]._apply_hp = Mathf.Clamp (selfDeck [selfDeckNum]._apply_hp - afterMaxHP, 1, selfDeck [selfDeckNum]._apply_hp - afterMaxHP);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
							for (int j = 0; j<selfDeck.Count; j++) {
								// Self_Other: the source card is skipped.
								if (j != selfDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
										selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterMaxHP, 1, selfDeck [j]._apply_hp - afterMaxHP);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
							for (int j = 0; j<selfDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									// Self_Chara: acting cards with the matching character id.
									if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
										selfDeck [j]._apply_hp = Mathf.Clamp (selfDeck [j]._apply_hp - afterMaxHP, 1, selfDeck [j]._apply_hp - afterMaxHP);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
							// Opponent_All: every matching opposing card.
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterMaxHP, 1, opponentDeck [j]._apply_hp - afterMaxHP);
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
							// Opponent_Only: the opposing active card.
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
								opponentDeck [opponentDeckNum]._apply_hp = Mathf.Clamp (opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP, 1, opponentDeck [opponentDeckNum]._apply_hp - afterMaxHP);
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
							for (int j = 0; j<opponentDeck.Count; j++) {
								// Opponent_Other: opposing cards except the active one.
								if (j != opponentDeckNum) {
									if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
										opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterMaxHP, 1, opponentDeck [j]._apply_hp - afterMaxHP);
									}
								}
							}
						} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
							for (int j = 0; j<opponentDeck.Count; j++) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									// Opponent_Chara: opposing cards with the matching character
									// id.
									if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
										opponentDeck [j]._apply_hp = Mathf.Clamp (opponentDeck [j]._apply_hp - afterMaxHP, 1, opponentDeck [j]._apply_hp - afterMaxHP);
									}
								}
							}
						}
						// Ends the DamageHPDamage block and case.
						break;
					}
				// CriticalAttack rescales only _critical_attack and leaves _apply_attack as it is.
				// The Attack case changes both fields.
				case ActionType.CriticalAttack:
					// Self_and_Opponent: every matching card on both sides.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// The value compounds with any Attack action in the same skill,
								// since both write this field from its stored value.
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// The opposing active card, filtered on its own.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching acting card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
						// Only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._critical_attack = calculateIntWithoutZero (selfDeck [selfDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: the acting cards except the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: acting cards with the given character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._critical_attack = calculateIntWithoutZero (selfDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._critical_attack = calculateIntWithoutZero (opponentDeck [opponentDeckNum]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing cards behind the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards with the matching character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._critical_attack = calculateIntWithoutZero (opponentDeck [j]._critical_attack, selfSkill._actionMaster [i]._calculate_value, selfSkill._actionMaster [i]._calculate_type);
								}
							}
						}
					}
					// Ends the CriticalAttack case.
					break;
				// ReRaise grants revival. It sets _isReRaise and raises _reRaiseCnt to the
				// action's _execute_cnt when that is at least the current count, the same rule
				// NonDamage applies. A card with 2 remaining keeps 2 when granted 1, and a card
				// with 0 goes to the granted count.
				case ActionType.ReRaise:
					// Self_and_Opponent: every matching card on both sides.
					if (selfSkill._actionMaster [i]._direction == Direction.Self_and_Opponent) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// The flag is set even when the stored count is kept.
								selfDeck [j]._isReRaise = true;
								// The larger count wins; an equal count rewrites the same number.
								if (selfDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// The opposing cards follow the same rule.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isReRaise = true;
								if (opponentDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentOnly) {
						// Both_SelfOnlyandOpponentOnly: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isReRaise = true;
							if (selfDeck [selfDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// The opposing active card, compared with its own count.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isReRaise = true;
							if (opponentDeck [opponentDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfAllandOpponentOnly) {
						// Both_SelfAllandOpponentOnly: every matching acting card.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._isReRaise = true;
								if (selfDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
						// Only the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isReRaise = true;
							if (opponentDeck [opponentDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Both_SelfOnlyandOpponentAll) {
						// Both_SelfOnlyandOpponentAll: the acting active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isReRaise = true;
							if (selfDeck [selfDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
						// Every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isReRaise = true;
								if (opponentDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_All) {
						// Self_All: the whole acting side.
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								selfDeck [j]._isReRaise = true;
								if (selfDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									selfDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Only) {
						// Self_Only: the card at selfDeckNum.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [selfDeckNum]._element) {
							selfDeck [selfDeckNum]._isReRaise = true;
							if (selfDeck [selfDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								selfDeck [selfDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Other) {
						for (int j = 0; j<selfDeck.Count; j++) {
							// Self_Other: the acting cards except the active one.
							if (j != selfDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
									selfDeck [j]._isReRaise = true;
									if (selfDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										selfDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Self_Chara) {
						for (int j = 0; j<selfDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == selfDeck [j]._element) {
								// Self_Chara: acting cards with the action's character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == selfDeck [j]._charaID) {
									selfDeck [j]._isReRaise = true;
									if (selfDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										selfDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_All) {
						// Opponent_All: every matching opposing card.
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								opponentDeck [j]._isReRaise = true;
								if (opponentDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
									opponentDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Only) {
						// Opponent_Only: the opposing active card.
						if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [opponentDeckNum]._element) {
							opponentDeck [opponentDeckNum]._isReRaise = true;
							if (opponentDeck [opponentDeckNum]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
								opponentDeck [opponentDeckNum]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Other) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							// Opponent_Other: the opposing cards other than the active one.
							if (j != opponentDeckNum) {
								if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
									opponentDeck [j]._isReRaise = true;
									if (opponentDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										opponentDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					} else if (selfSkill._actionMaster [i]._direction == Direction.Opponent_Chara) {
						for (int j = 0; j<opponentDeck.Count; j++) {
							if (selfSkill._actionMaster [i]._element == Element.None || selfSkill._actionMaster [i]._element == opponentDeck [j]._element) {
								// Opponent_Chara: opposing cards with the matching character id.
								if (selfSkill._actionMaster [i]._direction_chara_id == opponentDeck [j]._charaID) {
									opponentDeck [j]._isReRaise = true;
									if (opponentDeck [j]._reRaiseCnt <= selfSkill._actionMaster [i]._execute_cnt) {
										opponentDeck [j]._reRaiseCnt = selfSkill._actionMaster [i]._execute_cnt;
									}
								}
							}
						}
					}
					// Ends the ReRaise case.
					break;
				// An action type with no case above is reported and skipped. The loop continues
				// with the next action, so the other actions of the skill still apply.
				default:
					// The log names the unhandled type value. Nothing is written to any card or
					// skill entry for this action.
					Debug.LogError ("None ActionType:" + selfSkill._actionMaster [i]._action_type);
					break;
				}
			}
		}
	}
}
