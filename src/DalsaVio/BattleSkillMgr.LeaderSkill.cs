/*
 * Applies a leader skill's actions to two decks of battle cards and, for skill-chance actions, to
 * the per-unit skill lists held by BattleMasterMgr. For each action, judgmentCondition decides
 * whether it fires. If it does, the active positions of both sides are read from UserBattleMgr. A
 * switch on the action type then picks the card field to change, and an if-chain on the direction
 * picks the cards, with an element filter applied to each. Numeric stats are recomputed through
 * calculateIntWithoutZero or calculateInt, counters only ever rise, and direct damage never leaves
 * a card below 1 hit point. Actions run in list order, and each sees what the earlier ones
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;
using Element = DalsaVio.ElementType;

namespace DalsaVio{
	public partial class BattleSkillMgr : SingletonMonoBehaviour<BattleSkillMgr>
	{
        
        /// <summary>
        /// Walks the skill's actions and changes the cards in place; nothing is returned. The
        /// caller reads the results back from the CardData objects in selfDeck and opponentDeck,
        /// and from BattleMasterMgr's skill lists. Assigning to selfDeck[k]._apply_hp through a
        /// List indexer only compiles for reference types, so the edits land on the same card
        /// objects the caller holds. "Self" and "opponent" are relative to the skill's owner: for
        /// an enemy leader, selfDeck is the enemy deck and _isPlayer is false.
        /// </summary>
        public void activateLeaderSkill(LeaderSkillData selfLeaderSkill, List<CardData> selfDeck, List<CardData> opponentDeck)
        {
            // The loop indexes _actionMaster with 1 through Count inclusive, so the collection is
            // addressed by those keys rather than by 0 through Count-1. When Count is zero the
            // loop body never runs and no card changes. Actions are handled strictly in this
            // order, and the order matters. For example, an Attack action placed before an
            // AttackDamage action raises the _apply_attack that the later damage is computed from.
            for (int i = 1; i < selfLeaderSkill._actionMaster.Count + 1; i++)
            {

                // Only this action's own condition gates it. judgmentCondition receives the
                // condition type, detail and value, plus the owner's deck and side. A false result
                // skips this action alone, and the loop moves on to the next. The condition sees
                // selfDeck as it stands now, after every earlier action in the list has already
                // changed it, so a condition on a stat can depend on the order of actions.
                if (judgmentCondition(selfLeaderSkill._actionMaster[i]._condition_type, selfLeaderSkill._actionMaster[i]._condition_detail, selfLeaderSkill._actionMaster[i]._condition_value, selfDeck, selfLeaderSkill._isPlayer))
                {
                    // Both positions start at 0 but are always overwritten by one of the two
                    // branches below, so the default never survives. They are read anew for every
                    // action that passes its condition rather than once before the loop, so each
                    // action uses whatever UserBattleMgr holds at that moment.
                    int selfDeckPosition = 0;
                    int opponentDeckPosition = 0;

                    // UserBattleMgr keeps positions by side (player and enemy), while this method
                    // works by owner and rival. The owner's side therefore decides which stored
                    // number counts as the own active position. Example: an enemy leader gets
                    // _battleEnemyDeckNum as selfDeckPosition and _battlePlayerDeckNum as
                    // opponentDeckPosition.
                    if (selfLeaderSkill._isPlayer)
                    {
                        // For the player's leader, the player's active index is the own position
                        // and the enemy's active index is the rival position. Both index selfDeck
                        // and opponentDeck directly below, with no range check, so each must lie
                        // within its deck's bounds whenever a direction reaches the active card.
                        selfDeckPosition = UserBattleMgr.Instance._battlePlayerDeckNum;
                        opponentDeckPosition = UserBattleMgr.Instance._battleEnemyDeckNum;
                    }
                    else
                    {
                        // Swapped for an enemy leader, so every "Self" direction below still lands
                        // on the leader's own side and every "Opponent" direction on the player's
                        // side.
                        selfDeckPosition = UserBattleMgr.Instance._battleEnemyDeckNum;
                        opponentDeckPosition = UserBattleMgr.Instance._battlePlayerDeckNum;
                    }
                    // The action type picks which field of a card changes. Within each case, the
                    // direction picks which cards, and the action's element is an extra filter on
                    // every card. The same eleven-way direction chain is written out again in each
                    // region, so a change to the direction rules has to be repeated region by
                    // region. Types with no case fall to the default branch, which only logs.
                    switch (selfLeaderSkill._actionMaster[i]._action_type)
                    {
                        // HP actions rewrite _apply_hp with the result of calculateIntWithoutZero,
                        // given the card's current value, _calculate_value and _calculate_type.
                        // The result replaces the stored value outright. Only _apply_hp is touched
                        // here; _max_hp, which DamageHPDamage reads later, keeps its value.
                        case ActionType.HP:
                            #region "HP" 
                            // Direction.None reaches every card of both decks, the owner's and the
                            // rival's alike, each still subject to the element filter. In effect
                            // it is Self_All and Opponent_All together in one branch, so an HP
                            // action with this direction moves both sides the same way.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                // Every own card is a candidate here, so the loop does not use
                                // selfDeckPosition; an empty deck simply skips the loop.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    // Element.None on the action acts as a wildcard: the card's
                                    // own element is compared only when the action names a
                                    // specific one. A card whose element differs is skipped and
                                    // keeps its old value. This same test guards every assignment
                                    // in every region below.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // The card's current _apply_hp is the input, so a second
                                        // HP action later in the list works on this result rather
                                        // than on the card's starting value.
                                        selfDeck[k]._apply_hp = calculateIntWithoutZero(selfDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // The same calculation then reaches the rival deck with the same
                                // value and type, so under Direction.None both sides gain or lose
                                // alike when elements match.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Written as a separate loop after the own deck, so all
                                        // own cards change before any rival card does. Nothing in
                                        // this branch reads one card while writing another, so the
                                        // order has no effect on the result.
                                        opponentDeck[k]._apply_hp = calculateIntWithoutZero(opponentDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly reaches just the two active cards,
                                // selfDeck[selfDeckPosition] and
                                // opponentDeck[opponentDeckPosition], and tests each against the
                                // element separately. Example: an action naming element A, with an
                                // own active card of A and a rival active card of B, changes only
                                // the own card.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                // The rival test runs whether or not the own test passed, so the
                                // two active cards are handled independently.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: every own card that passes the
                                // element filter changes, but on the rival side only the active
                                // card does. The other rival cards are left as they were.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = calculateIntWithoutZero(selfDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // opponentDeckPosition is used here without a range check, so it
                                // must be a valid index into opponentDeck for this direction.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll mirrors the branch above: just the
                                // own active card, then every rival card that passes the element
                                // filter.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                // Unlike the own side, the rival side is walked in full here, so
                                // the rival's active position plays no part in this branch.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = calculateIntWithoutZero(opponentDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All touches only the owner's deck. The rival deck is not
                                // read at all, so opponentDeckPosition need not be valid for this
                                // direction.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = calculateIntWithoutZero(selfDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only reaches the owner's active card alone. If that card's
                                // element does not match a named element, the action changes
                                // nothing.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other walks the owner's deck but skips the active index.
                                // Example: with four own cards and selfDeckPosition 1, only the
                                // cards at 0, 2 and 3 are candidates.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    // The exclusion compares indices, so it relies on
                                    // selfDeckPosition having been read for this same action
                                    // above. If the position lies outside the deck, no index is
                                    // skipped and every card is a candidate.
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_hp = calculateIntWithoutZero(selfDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara picks cards by character id rather than by position.
                                // Every own card whose _charaID equals the action's
                                // _direction_chara_id, and whose element passes, is changed. Two
                                // cards of the same character therefore both change, and a deck
                                // with no match is left untouched.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Both tests must hold for a card to change: the element
                                        // test on the enclosing line and this id test.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_hp = calculateIntWithoutZero(selfDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All mirrors Self_All on the rival deck; the owner's
                                // cards are untouched.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = calculateIntWithoutZero(opponentDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only reaches the rival's active card alone, at the
                                // position chosen for the rival's side above.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other skips the rival's active index. Example: with
                                // three rival cards and opponentDeckPosition 2, only cards 0 and 1
                                // are candidates.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_hp = calculateIntWithoutZero(opponentDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara selects rival cards by character id, the same way
                                // Self_Chara does on the own deck. Every rival card of that
                                // character that passes the element filter changes.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_hp = calculateIntWithoutZero(opponentDeck[k]._apply_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // A direction that matches none of the branches above leaves the chain
                            // without any change, and this break then ends the action. The loop
                            // goes on to the next action without logging anything.
                            break;
                        // Attack actions apply one calculation to two fields of each reached card,
                        // _apply_attack and _critical_attack, with the same value and type. The
                        // two fields therefore move in the same direction. The CriticalAttack
                        // region further down changes only the second field.
                        case ActionType.Attack:
                            #region "Attack" 
                            // Same reach as Direction.None under HP: every card of both decks that
                            // passes the element filter gets both attack fields recalculated.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Each field is computed from its own current value, not
                                        // from the other. With differing starting values, the two
                                        // end differently even under the same action.
                                        selfDeck[k]._apply_attack = calculateIntWithoutZero(selfDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        // Sits under the same element test as the line above, so a
                                        // card never receives one attack change without the other.
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // Rival cards get the identical pair of changes, so under
                                // Direction.None both decks' attacks shift together.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_attack = calculateIntWithoutZero(opponentDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly for attacks: only the two active
                                // cards. For each of them, both attack fields change, or neither
                                // does, depending on that card's element alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                // The rival's active card is tested on its own element,
                                // independent of whether the own card matched above.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all own cards that pass take the
                                // paired change, but on the rival side only the active card does.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_attack = calculateIntWithoutZero(selfDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // The rival-side single change reuses opponentDeckPosition, which
                                // must index a real card of opponentDeck here.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card alone, then the
                                // whole rival deck, each card under the element filter.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_attack = calculateIntWithoutZero(opponentDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All for attacks leaves the rival deck untouched and ignores
                                // both positions.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_attack = calculateIntWithoutZero(selfDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only changes both attack fields of the owner's active card,
                                // or nothing if its element does not match.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other skips the own active index, so the card at
                                // selfDeckPosition keeps both its attack values while its
                                // teammates change.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_attack = calculateIntWithoutZero(selfDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara for attacks: every own card of the named character,
                                // by _charaID, whose element also passes gets both fields
                                // recalculated.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_attack = calculateIntWithoutZero(selfDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All applies the paired change to every rival card that
                                // passes the element filter, and to no own card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_attack = calculateIntWithoutZero(opponentDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: only the rival's active card takes the paired
                                // change.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other excludes the rival's active index. Example: with
                                // rival cards at 0 to 3 and opponentDeckPosition 0, cards 1, 2 and
                                // 3 are the candidates.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_attack = calculateIntWithoutZero(opponentDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara matches rival cards by character id before
                                // changing both attack fields.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_attack = calculateIntWithoutZero(opponentDeck[k]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the attack region. Actions later in the list that read
                            // _apply_attack, such as AttackDamage, now see these values.
                            break;
                        // Defence actions change only _apply_defense, through
                        // calculateIntWithoutZero with the card's current value as input. The
                        // direction branches reach the same cards as in the HP region.
                        case ActionType.Defense:
                            #region "Defense" 
                            // Direction.None: every card of both decks that passes the element
                            // filter has its defence recalculated.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                // Own cards first; each card's defence is computed from its own
                                // stored value.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_defense = calculateIntWithoutZero(selfDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // Rival cards get the same defence change under this direction, so
                                // a defence boost here benefits the rival deck as well.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_defense = calculateIntWithoutZero(opponentDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: defence changes on the two active
                                // cards only, each under its own element test.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_defense = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                // Independent of the own test above; a mismatch on one side does
                                // not block the other side.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_defense = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: every matching own card, then only
                                // the rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_defense = calculateIntWithoutZero(selfDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // Reads opponentDeck at opponentDeckPosition with no range check.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_defense = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then every
                                // matching rival card.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_defense = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                // Walks the whole rival deck, so the rival's active position is
                                // not used in this branch.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_defense = calculateIntWithoutZero(opponentDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card; the rival deck is not read.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_defense = calculateIntWithoutZero(selfDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_defense = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the one at selfDeckPosition.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_defense = calculateIntWithoutZero(selfDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards whose _charaID equals the action's
                                // _direction_chara_id and whose element passes.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_defense = calculateIntWithoutZero(selfDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card; own cards keep their
                                // defence.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_defense = calculateIntWithoutZero(opponentDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_defense = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the one at
                                // opponentDeckPosition.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_defense = calculateIntWithoutZero(opponentDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character whose element
                                // passes.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_defense = calculateIntWithoutZero(opponentDeck[k]._apply_defense, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the defence region; defence values set here carry on to the
                            // actions later in the list.
                            break;
                        // Recovery actions change only _apply_recovery, using the same calculation
                        // call and the same direction reach as the defence region.
                        case ActionType.Recovery:
                            #region "Recovery" 
                            // Direction.None: every matching card of both decks has its recovery
                            // recalculated.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Input is the card's current recovery, so repeated
                                        // recovery actions build on each other in list order.
                                        selfDeck[k]._apply_recovery = calculateIntWithoutZero(selfDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // The rival deck receives the identical recovery change under
                                // Direction.None.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_recovery = calculateIntWithoutZero(opponentDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: recovery changes on the two active
                                // cards only, each under its own element test.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_recovery = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_recovery = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_recovery = calculateIntWithoutZero(selfDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_recovery = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_recovery = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_recovery = calculateIntWithoutZero(opponentDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_recovery = calculateIntWithoutZero(selfDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_recovery = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_recovery = calculateIntWithoutZero(selfDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_recovery = calculateIntWithoutZero(selfDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_recovery = calculateIntWithoutZero(opponentDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_recovery = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_recovery = calculateIntWithoutZero(opponentDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_recovery = calculateIntWithoutZero(opponentDeck[k]._apply_recovery, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the recovery region.
                            break;
                        // Critical actions change only _apply_critical_per, through the same
                        // calculation call. They do not touch _critical_attack, which the Attack
                        // and CriticalAttack regions handle.
                        case ActionType.Critical:
                            #region "Critical" 
                            // Direction.None: every matching card of both decks has its critical
                            // value recalculated.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Computed from the card's current _apply_critical_per, so
                                        // an earlier critical action in the list feeds into this
                                        // one.
                                        selfDeck[k]._apply_critical_per = calculateIntWithoutZero(selfDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // Rival cards get the same critical change under this direction.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_critical_per = calculateIntWithoutZero(opponentDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only, each
                                // tested on its own element.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_critical_per = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_critical_per = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_critical_per = calculateIntWithoutZero(selfDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_critical_per = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_critical_per = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_critical_per = calculateIntWithoutZero(opponentDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_critical_per = calculateIntWithoutZero(selfDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_critical_per = calculateIntWithoutZero(selfDeck[selfDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the one at selfDeckPosition.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_critical_per = calculateIntWithoutZero(selfDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards whose _charaID matches the action's id.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_critical_per = calculateIntWithoutZero(selfDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_critical_per = calculateIntWithoutZero(opponentDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_critical_per = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the one at
                                // opponentDeckPosition.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_critical_per = calculateIntWithoutZero(opponentDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards whose _charaID matches the action's
                                // id.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_critical_per = calculateIntWithoutZero(opponentDeck[k]._apply_critical_per, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the critical region.
                            break;
                        // Skill chance is not held on CardData but in BattleMasterMgr's
                        // _playerUnitSkillList and _enemyUnitSkillList, so this region never reads
                        // selfDeck or opponentDeck. It picks a list by the owner's side instead.
                        // Each entry carries its own _unit_element and _unit_chara_id for the
                        // filters. Positions from UserBattleMgr index these lists, so entry k of a
                        // list must describe the same unit as card k of that side's deck.
                        case ActionType.SkillExe:
                            #region "SkillExe" 
                            // Direction.None needs no side test, because it reaches both lists in
                            // full whichever side owns the skill.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                // Every entry of the player's list that passes the element filter
                                // has _apply_skillProbability recalculated from its current value.
                                for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                {
                                    // The element compared here is _unit_element on the skill
                                    // entry, not the card's _element, so the two must agree for
                                    // the filter to behave the same as in the deck-based regions.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                // Then every matching entry of the enemy list; under
                                // Direction.None both sides' skill chances move alike.
                                for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // The owner's side decides which list counts as "own". For the
                                // player, selfDeckPosition indexes _playerUnitSkillList and
                                // opponentDeckPosition indexes _enemyUnitSkillList. For an enemy
                                // leader, the lists are swapped and the positions follow.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    // Player-owned skill: the player's active entry. This index
                                    // must exist in _playerUnitSkillList.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                    // Then the enemy's active entry, tested on its own element and
                                    // independent of the player entry above.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                else
                                {
                                    // Enemy-owned skill: selfDeckPosition here holds the enemy's
                                    // active index, so it correctly indexes the enemy list.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                    // And opponentDeckPosition holds the player's active index,
                                    // used on the player list.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly for skill chance: the owner's whole
                                // list, then only the rival's active entry, with lists chosen by
                                // side.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    // Player-owned: every matching entry of the player list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                    // Then only the enemy's active entry.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: every matching entry of the enemy list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                    // Then only the player's active entry, at
                                    // opponentDeckPosition.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll for skill chance: the owner's active
                                // entry, then the rival's whole list.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                    // Player-owned: the enemy list is walked in full after the
                                    // player's active entry.
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: the enemy's active entry first.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                    // Then the player's whole list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All for skill chance: every matching entry of the owner's
                                // list only; the rival's list is not read.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    // Player-owned: walks _playerUnitSkillList.
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: walks _enemyUnitSkillList.
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only for skill chance: the owner's active entry alone, at
                                // selfDeckPosition in the owner's list.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: the enemy list at the enemy's active index.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[selfDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other for skill chance: the owner's list without its active
                                // index.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        // Exclusion by index, relying on the skill list being
                                        // ordered like the deck.
                                        if (k != selfDeckPosition)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        // Same exclusion on the enemy list when the enemy owns the
                                        // skill.
                                        if (k != selfDeckPosition)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara for skill chance: entries are matched on
                                // _unit_chara_id against the action's _direction_chara_id.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        // The id is tested before the element here, the reverse of
                                        // the deck-based regions; with both required, the set of
                                        // changed entries is the same.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_chara_id)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: the same id and element tests on the enemy
                                    // list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_chara_id)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All for skill chance: the rival's whole list, chosen by
                                // the owner's side.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    // Player-owned: the rival list is the enemy list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: the rival list is the player list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                        {
                                            BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only for skill chance: the rival's active entry at
                                // opponentDeckPosition.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._enemyUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: the player list at the player's active index.
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._unit_element)
                                    {
                                        BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability = calculateIntWithoutZero(
                                            BattleMasterMgr.Instance._playerUnitSkillList[opponentDeckPosition]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other for skill chance: the rival's list without its
                                // active index.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        // Skips the enemy's active entry when the player owns the
                                        // skill.
                                        if (k != opponentDeckPosition)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        // Skips the player's active entry when the enemy owns the
                                        // skill.
                                        if (k != opponentDeckPosition)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara for skill chance: rival entries whose
                                // _unit_chara_id matches the action's id.
                                if (selfLeaderSkill._isPlayer)
                                {
                                    for (int k = 0; k < BattleMasterMgr.Instance._enemyUnitSkillList.Count; k++)
                                    {
                                        // Player-owned: matches on the enemy list.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_chara_id)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._enemyUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._enemyUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Enemy-owned: matches on the player list.
                                    for (int k = 0; k < BattleMasterMgr.Instance._playerUnitSkillList.Count; k++)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_chara_id)
                                        {
                                            if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == BattleMasterMgr.Instance._playerUnitSkillList[k]._unit_element)
                                            {
                                                BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability = calculateIntWithoutZero(
                                                    BattleMasterMgr.Instance._playerUnitSkillList[k]._apply_skillProbability, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the skill-chance region. Only BattleMasterMgr's lists have
                            // changed; no card in either deck was touched.
                            break;
                        // Invulnerability sets a flag and a counter on each reached card. The flag
                        // is set unconditionally, while the counter only rises: it takes
                        // _execute_cnt when the current _notDamageCnt is less than or equal to it.
                        // Example: a card holding 2 gets 3 from an action with count 3, while a
                        // card holding 5 keeps 5. Neither the flag nor the counter is ever lowered
                        // here.
                        case ActionType.NonDamage:
                            #region "NonDamage" 
                            // Direction.None: every matching card of both decks becomes
                            // invulnerable, rival cards included.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Set before the counter test, so even a card whose larger
                                        // count is kept still ends with the flag on.
                                        selfDeck[k]._isNotDamage = true;
                                        // The test uses less-than-or-equal, so an equal count is
                                        // rewritten with the same value, leaving the result
                                        // unchanged.
                                        if (selfDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            // _calculate_value and _calculate_type play no part in
                                            // this region; only _execute_cnt is read.
                                            selfDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                // Rival cards receive the same flag and count under
                                // Direction.None.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._isNotDamage = true;
                                        if (opponentDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: flag and count on the two active
                                // cards only, each under its own element test.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isNotDamage = true;
                                    if (selfDeck[selfDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Rival active card, handled independently of the own one.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isNotDamage = true;
                                    if (opponentDeck[opponentDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._isNotDamage = true;
                                        if (selfDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            selfDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                // Rival active card only; other rival cards keep their current
                                // invulnerability state.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isNotDamage = true;
                                    if (opponentDeck[opponentDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isNotDamage = true;
                                    if (selfDeck[selfDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Every matching rival card gets the flag, and its counter is
                                // raised where it is lower.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._isNotDamage = true;
                                        if (opponentDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card becomes invulnerable.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._isNotDamage = true;
                                        if (selfDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            selfDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isNotDamage = true;
                                    if (selfDeck[selfDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._isNotDamage = true;
                                            if (selfDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                selfDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character whose element
                                // passes.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Only when the id matches are the flag and the counter
                                        // touched.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._isNotDamage = true;
                                            if (selfDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                selfDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._isNotDamage = true;
                                        if (opponentDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isNotDamage = true;
                                    if (opponentDeck[opponentDeckPosition]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._isNotDamage = true;
                                            if (opponentDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                opponentDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._isNotDamage = true;
                                            if (opponentDeck[k]._notDamageCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                opponentDeck[k]._notDamageCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the invulnerability region.
                            break;
                        // The recovery percentage and its count move together. When the card's
                        // _damageRecoveryPer is at most the action's _calculate_value, both the
                        // percentage and _damageRecoveryCnt are replaced; otherwise neither
                        // changes. Example: a card at 10 with count 5 meets an action of 20 with
                        // count 2 and ends at 20 with count 2. An action of 5 leaves it at 10 with
                        // count 5. Ties replace the count too. _calculate_type is not read here.
                        case ActionType.DamageRecovery:
                            #region "DamageRecovery" 
                            // Direction.None: every matching card of both decks is considered for
                            // the higher percentage.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // The comparison is on the percentage only; the existing
                                        // count plays no part in the decision.
                                        if(selfDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            // The action's value is stored directly rather than
                                            // passed through a calculation call.
                                            selfDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            // The count is written together with the percentage,
                                            // so the stored count always belongs to the stored
                                            // percentage.
                                            selfDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Rival cards follow the same keep-the-higher rule.
                                        if (opponentDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only, each
                                // compared on its own stored percentage.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Rival active card, independent of the own one.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                // Rival active card only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Every matching rival card takes the higher percentage with its
                                // count.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (opponentDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            if (selfDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                            {
                                                selfDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                                selfDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Here the id match and the percentage comparison share
                                        // one condition, so a card of another character is never
                                        // compared at all.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID && selfDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (opponentDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            if (opponentDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                            {
                                                opponentDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                                opponentDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Both the id and the higher-percentage test must hold for
                                        // the pair to be replaced.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID && opponentDeck[k]._damageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._damageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._damageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends this region; only the _damageRecovery fields were changed.
                            break;
                        // Same keep-the-higher rule as the region above, applied to
                        // _givenDamageRecoveryPer and _givenDamageRecoveryCnt. The two pairs of
                        // fields are separate, so an action of one type never affects the other.
                        // Example: a card at 15 with count 3 meets a given-damage action of 15
                        // with count 1 and ends at 15 with count 1, because the tie passes the
                        // less-than-or-equal test.
                        case ActionType.GivenDamageRecovery:
                            #region "GivenDamageRecovery" 
                            // Direction.None: every matching card of both decks.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Compares only the percentage; the count simply follows
                                        // whichever percentage is stored.
                                        if (selfDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            // Stored directly from _calculate_value, without a
                                            // calculation call.
                                            selfDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            // Written together with the percentage, so a lower
                                            // count can replace a higher one when the percentage
                                            // rises.
                                            selfDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Rival cards follow the same rule under Direction.None.
                                        if (opponentDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Rival active card, independent of the own one.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                // Rival active card only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (opponentDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    if (selfDeck[selfDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        selfDeck[selfDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            if (selfDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                            {
                                                selfDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                                selfDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // The id match and the percentage test are combined in one
                                        // condition.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID && selfDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            selfDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            selfDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (opponentDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    if (opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                    {
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                        opponentDeck[opponentDeckPosition]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            if (opponentDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                            {
                                                opponentDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                                opponentDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Both tests in one condition, as on the own side.
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID && opponentDeck[k]._givenDamageRecoveryPer <= selfLeaderSkill._actionMaster[i]._calculate_value)
                                        {
                                            opponentDeck[k]._givenDamageRecoveryPer = selfLeaderSkill._actionMaster[i]._calculate_value;
                                            opponentDeck[k]._givenDamageRecoveryCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends this region.
                            break;
                        // Direct damage subtracts a fixed amount from _apply_hp on each reached
                        // card and keeps the result at 1 or more. The amount comes from the
                        // owner's active card's attack, so it is the same for every target.
                        case ActionType.AttackDamage:
                            #region "AttackDamage" 
                            // Computed once per action through calculateInt, before any card
                            // changes and before the direction is checked. selfDeckPosition must
                            // therefore index a real own card for this action type whatever the
                            // direction. It reads the current _apply_attack, so an earlier Attack
                            // action in the list raises this damage.
                            int afterAttack = calculateInt(selfDeck[selfDeckPosition]._apply_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);

                            // Direction.None: every matching card of both decks, own cards
                            // included, loses afterAttack.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Mathf.Clamp with a lower bound of 1 and an upper bound
                                        // equal to the value itself returns the value whenever it
                                        // is 1 or more, and 1 otherwise. Example: 500 hit points
                                        // with afterAttack 120 gives 380, while 100 with
                                        // afterAttack 300 gives -200, which becomes 1. This damage
                                        // alone never finishes a card.
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterAttack, 1, selfDeck[k]._apply_hp - afterAttack);
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Rival cards lose the same amount, with the same floor of
                                        // 1.
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterAttack, 1, opponentDeck[k]._apply_hp - afterAttack);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: only the two active cards lose
                                // afterAttack, so the owner's own active card is damaged by its
                                // own attack value as well.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    // The own active card's _apply_hp changes here, but
                                    // afterAttack was already fixed from its attack above, so the
                                    // order of the two lines does not matter.
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterAttack, 1, selfDeck[selfDeckPosition]._apply_hp - afterAttack);
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    // The rival's active card loses the same amount.
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterAttack, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterAttack);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterAttack, 1, selfDeck[k]._apply_hp - afterAttack);
                                    }
                                }
                                // Rival active card only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterAttack, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterAttack);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterAttack, 1, selfDeck[selfDeckPosition]._apply_hp - afterAttack);
                                }
                                // Every matching rival card loses afterAttack, floored at 1.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterAttack, 1, opponentDeck[k]._apply_hp - afterAttack);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card loses the same amount, floored
                                // at 1.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterAttack, 1, selfDeck[k]._apply_hp - afterAttack);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterAttack, 1, selfDeck[selfDeckPosition]._apply_hp - afterAttack);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one, whose attack
                                // still sets the amount.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterAttack, 1, selfDeck[k]._apply_hp - afterAttack);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterAttack, 1, selfDeck[k]._apply_hp - afterAttack);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterAttack, 1, opponentDeck[k]._apply_hp - afterAttack);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterAttack, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterAttack);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterAttack, 1, opponentDeck[k]._apply_hp - afterAttack);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterAttack, 1, opponentDeck[k]._apply_hp - afterAttack);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends this region. afterAttack is declared inside the switch block,
                            // so no other case may declare a variable of that name.
                            break;
                        // Like the region above, but the amount comes from a maximum hit point
                        // value instead of attack.
                        case ActionType.DamageHPDamage:
                            #region "DamageHPDamage" 
                            // Taken from the owner's active card's _max_hp, not from each target's
                            // own maximum. A rival card with a larger maximum therefore loses the
                            // same absolute amount as a smaller one. It is computed once, before
                            // any change, and requires selfDeckPosition to be a valid own index.
                            int afterMaxHP = calculateInt(selfDeck[selfDeckPosition]._max_hp, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                            // Direction.None: every matching card of both decks loses afterMaxHP.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Floored at 1 in the same way as AttackDamage. Example:
                                        // 800 hit points with afterMaxHP 250 gives 550, while 200
                                        // with afterMaxHP 250 gives 1.
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterMaxHP, 1, selfDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Rival cards lose the same amount.
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterMaxHP, 1, opponentDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterMaxHP, 1, selfDeck[selfDeckPosition]._apply_hp - afterMaxHP);
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterMaxHP, 1, selfDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterMaxHP, 1, selfDeck[selfDeckPosition]._apply_hp - afterMaxHP);
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterMaxHP, 1, opponentDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterMaxHP, 1, selfDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone. Its _max_hp stays
                                // unchanged, so the amount would be the same on another pass.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._apply_hp = Mathf.Clamp(selfDeck[selfDeckPosition]._apply_hp - afterMaxHP, 1, selfDeck[selfDeckPosition]._apply_hp - afterMaxHP);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterMaxHP, 1, selfDeck[k]._apply_hp - afterMaxHP);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._apply_hp = Mathf.Clamp(selfDeck[k]._apply_hp - afterMaxHP, 1, selfDeck[k]._apply_hp - afterMaxHP);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterMaxHP, 1, opponentDeck[k]._apply_hp - afterMaxHP);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._apply_hp = Mathf.Clamp(opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP, 1, opponentDeck[opponentDeckPosition]._apply_hp - afterMaxHP);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterMaxHP, 1, opponentDeck[k]._apply_hp - afterMaxHP);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._apply_hp = Mathf.Clamp(opponentDeck[k]._apply_hp - afterMaxHP, 1, opponentDeck[k]._apply_hp - afterMaxHP);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends this region.
                            break;
                        // Changes only _critical_attack, with the same calculation call as the
                        // Attack region but leaving _apply_attack as it is. After an Attack action
                        // and then this one, a card's critical attack has gone through two
                        // calculations while its attack has gone through one.
                        case ActionType.CriticalAttack:
                            #region "CriticalAttack" 
                            // Direction.None: every matching card of both decks.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // Input is the card's current _critical_attack, which an
                                        // earlier Attack action may already have changed.
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._critical_attack = calculateIntWithoutZero(selfDeck[selfDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._critical_attack = calculateIntWithoutZero(selfDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._critical_attack = calculateIntWithoutZero(opponentDeck[opponentDeckPosition]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {

                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._critical_attack = calculateIntWithoutZero(opponentDeck[k]._critical_attack, selfLeaderSkill._actionMaster[i]._calculate_value, selfLeaderSkill._actionMaster[i]._calculate_type);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends this region.
                            break;
                        // Revival follows the same pattern as invulnerability: _isReRaise is set
                        // on each reached card, and _reRaiseCnt rises to _execute_cnt when it is
                        // not already higher. Example: a card holding 1 gets 2 from an action with
                        // count 2, while a card holding 3 keeps 3. Neither field is lowered here.
                        case ActionType.ReRaise:
                            #region "ReRaise" 
                            // Direction.None: every matching card of both decks, rival cards
                            // included, gains revival.
                            if (selfLeaderSkill._actionMaster[i]._direction == Direction.None)
                            {
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        // The flag is set whether or not the count changes below.
                                        selfDeck[k]._isReRaise = true;
                                        // Less-than-or-equal, so an equal count is simply
                                        // rewritten with the same value.
                                        if (selfDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            // Only _execute_cnt is read; _calculate_value is not
                                            // used in this region.
                                            selfDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        // Rival cards receive the same flag and count.
                                        opponentDeck[k]._isReRaise = true;
                                        if (opponentDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }

                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentOnly)
                            {
                                // Both_SelfOnlyandOpponentOnly: the two active cards only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isReRaise = true;
                                    if (selfDeck[selfDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Rival active card, independent of the own one.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isReRaise = true;
                                    if (opponentDeck[opponentDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfAllandOpponentOnly)
                            {
                                // Both_SelfAllandOpponentOnly: all matching own cards, then the
                                // rival's active card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._isReRaise = true;
                                        if (selfDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            selfDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                                // Rival active card only.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isReRaise = true;
                                    if (opponentDeck[opponentDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Both_SelfOnlyandOpponentAll)
                            {
                                // Both_SelfOnlyandOpponentAll: the own active card, then all
                                // matching rival cards.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isReRaise = true;
                                    if (selfDeck[selfDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                                // Every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._isReRaise = true;
                                        if (opponentDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_All)
                            {
                                // Self_All: every matching own card.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        selfDeck[k]._isReRaise = true;
                                        if (selfDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            selfDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Only)
                            {
                                // Self_Only: the owner's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[selfDeckPosition]._element)
                                {
                                    selfDeck[selfDeckPosition]._isReRaise = true;
                                    if (selfDeck[selfDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        selfDeck[selfDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Other)
                            {
                                // Self_Other: own cards other than the active one.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (k != selfDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                        {
                                            selfDeck[k]._isReRaise = true;
                                            if (selfDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                selfDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Self_Chara)
                            {
                                // Self_Chara: own cards of the named character.
                                for (int k = 0; k < selfDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == selfDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == selfDeck[k]._charaID)
                                        {
                                            selfDeck[k]._isReRaise = true;
                                            if (selfDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                selfDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_All)
                            {
                                // Opponent_All: every matching rival card.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        opponentDeck[k]._isReRaise = true;
                                        if (opponentDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                        {
                                            opponentDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Only)
                            {
                                // Opponent_Only: the rival's active card alone.
                                if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[opponentDeckPosition]._element)
                                {
                                    opponentDeck[opponentDeckPosition]._isReRaise = true;
                                    if (opponentDeck[opponentDeckPosition]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                    {
                                        opponentDeck[opponentDeckPosition]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Other)
                            {
                                // Opponent_Other: rival cards other than the active one.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (k != opponentDeckPosition)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                        {
                                            opponentDeck[k]._isReRaise = true;
                                            if (opponentDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                opponentDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (selfLeaderSkill._actionMaster[i]._direction == Direction.Opponent_Chara)
                            {
                                // Opponent_Chara: rival cards of the named character.
                                for (int k = 0; k < opponentDeck.Count; k++)
                                {
                                    if (selfLeaderSkill._actionMaster[i]._element == Element.None || selfLeaderSkill._actionMaster[i]._element == opponentDeck[k]._element)
                                    {
                                        if (selfLeaderSkill._actionMaster[i]._direction_chara_id == opponentDeck[k]._charaID)
                                        {
                                            opponentDeck[k]._isReRaise = true;
                                            if (opponentDeck[k]._reRaiseCnt <= selfLeaderSkill._actionMaster[i]._execute_cnt)
                                            {
                                                opponentDeck[k]._reRaiseCnt = selfLeaderSkill._actionMaster[i]._execute_cnt;
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Ends the revival region and the last handled action type.
                            break;
                        // Any action type without a case above lands here. No card or skill entry
                        // changes, and the loop moves on to the next action rather than stopping.
                        default:
                            // The message carries the unhandled type so it can be spotted in the
                            // Unity console. Debug.LogError only logs; it does not throw.
                            Debug.LogError("None ActionType:" + selfLeaderSkill._actionMaster[i]._action_type);
                            break;
                    }
                }
            }
        }
	}
}
