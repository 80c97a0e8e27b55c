/*
 * Evaluates skill trigger conditions against a deck and performs the arithmetic that applies skill
 * values to numbers. For HP checks, judgmentCondition reads the player's current deck index from
 * UserBattleMgr to find the active card. The three calculate methods share one switch over
 * CalculateType but differ in clamping and rounding. calculateInt floors subtraction at 0 and
 * rounds, calculateIntWithoutZero rounds and then keeps every result at 1 or more, and
 * calculateFloat floors subtraction at 0 without rounding. A CalculateType with no case returns
 * the input unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DalsaVio
{
    public partial class BattleSkillMgr: SingletonMonoBehaviour<BattleSkillMgr>
    {
 
        /// <param name="conditionType">Condition type.</param>
        /// <param name="conditionDetail">Condition detail.</param>
        /// <param name="conditionValue">Condition value.</param>
        /// <param name="SelfDeck">Self deck.</param>
        /// <param name="isPlayer">If set to <c>true</c> is player.</param>
        private bool judgmentCondition(ConditionType conditionType, ConditionDetailType conditionDetail, int conditionValue, List<CardData> SelfDeck, bool isPlayer) {
            // Returns true when the condition named by conditionType holds for the given deck.
            // conditionDetail is read only for HP_Per, and conditionValue is a card ID for Chara
            // and a percentage for HP_Per.
            switch (conditionType) {
                case ConditionType.All:
                    return true;
                case ConditionType.Chara:
                    // A linear search over the whole deck where any card whose _cardID equals
                    // conditionValue satisfies the condition, so an empty deck gives false.
                    for (int i = 0; i < SelfDeck.Count; i++) {
                        if (SelfDeck[i]._cardID == conditionValue) {
                            return true;
                        }
                    }

                    return false;
                case ConditionType.HP_Per:
                    // HP conditions are evaluated only for the player side, and when isPlayer is
                    // false the check falls through to false.
                    if(isPlayer) {
                        switch (conditionDetail) {
                            case ConditionDetailType.More:
                                // The active card is chosen by the player's battle deck index, and
                                // its HP is compared with conditionValue percent of max HP. The
                                // comparison is inclusive, so an exactly equal HP satisfies both
                                // More and Less.
                                if (SelfDeck[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_hp >= (SelfDeck[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._max_hp * ((float)conditionValue / 100f))) {
                                    return true;
                                }
                                break;
                            // For example, with _max_hp 200 and conditionValue 30 the threshold is
                            // 60, so HP 45 passes Less and HP 61 fails it.
                            case ConditionDetailType.Less:
                                if (SelfDeck[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._apply_hp <= (SelfDeck[SingletonMonoBehaviour<UserBattleMgr>.Instance._battlePlayerDeckNum]._max_hp * ((float)conditionValue / 100f))) {
                                    return true;
                                }
                                break;
                        }
                    }

                    // Reached when the HP test fails, when conditionDetail is neither More nor
                    // Less, or when the side is not the player.
                    return false;

                default:
                    // Logs and returns false for any ConditionType without a case, so such a type
                    // never satisfies its condition until it is handled here.
                    Debug.LogError("None ConditionType:" + conditionType);
                    return false;
            }
        }

        /// <summary>
        /// intの計算処理を行う
        /// </summary>
        /// <returns>The calculate.</returns>
        /// <param name="num">Number.</param>
        /// <param name="calculateValue">Calculate number.</param>
        /// <param name="cal_type">Cal type.</param>
        private int calculateInt(int num, float calculateValue, CalculateType cal_type) {
            float returnValue;

            // The int is widened to float so that fractional calculateValue factors apply before
            // rounding.
            float tmpNum = num;

            switch (cal_type) {
                case CalculateType.Add:
                    returnValue = tmpNum + calculateValue;
                    break;
                case CalculateType.Subtraction:
                    returnValue = tmpNum - calculateValue;

                    // Only subtraction is floored at 0, so 10 - 12.5 gives 0 rather than -2.5.
                    if (returnValue < 0) {
                        returnValue = 0;
                    }
                    break;
                case CalculateType.Multiplication:
                    returnValue = tmpNum * calculateValue;
                    break;
                case CalculateType.Division:
                    returnValue = tmpNum / calculateValue;
                    break;
                case CalculateType.Power:
                    returnValue = Mathf.Pow(tmpNum, calculateValue);
                    break;
                default:
                    returnValue = tmpNum;
                    break;
            }

            // Mathf.RoundToInt rounds halves to the even integer, so 7 * 1.5 = 10.5 returns 10.
            return Mathf.RoundToInt(returnValue);
        }

        /// <summary>
        /// intの計算処理を行う　値を0以下にしたくない場合に使用
        /// </summary>
        /// <returns>The calculate.</returns>
        /// <param name="num">Number.</param>
        /// <param name="calculateValue">Calculate number.</param>
        /// <param name="cal_type">Cal type.</param>
        public int calculateIntWithoutZero(int num, float calculateValue, CalculateType cal_type) {
            float returnValue;

            float tmpNum = num;

            switch (cal_type) {
                case CalculateType.Add:
                    returnValue = tmpNum + calculateValue;
                    break;
                case CalculateType.Subtraction:
                    // Unlike calculateInt, subtraction is not floored here because the final clamp
                    // sets the lower bound.
                    returnValue = tmpNum - calculateValue;
                    break;
                case CalculateType.Multiplication:
                    returnValue = tmpNum * calculateValue;
                    break;
                case CalculateType.Division:
                    returnValue = tmpNum / calculateValue;
                    break;
                case CalculateType.Power:
                    returnValue = Mathf.Pow(tmpNum, calculateValue);
                    break;
                default:
                    returnValue = tmpNum;
                    break;
            }

            // The rounded value is clamped with 1 as the minimum and itself as the maximum, so any
            // result of 0 or less becomes 1. For example, 5 - 7 = -2 returns 1, while 5 - 3
            // returns 2 unchanged.
            return Mathf.Clamp(Mathf.RoundToInt(returnValue), 1, Mathf.RoundToInt(returnValue));
        }

        /// <summary>
        /// floatの計算処理を行う
        /// </summary>
        /// <returns>The calculate.</returns>
        /// <param name="num">Number.</param>
        /// <param name="calculateValue">Calculate number.</param>
        /// <param name="cal_type">Cal type.</param>
        public float calculateFloat(float num, float calculateValue, CalculateType cal_type) {
            float returnValue;

            switch (cal_type) {
                case CalculateType.Add:
                    returnValue = num + calculateValue;
                    break;
                case CalculateType.Subtraction:
                    returnValue = num - calculateValue;

                    // Subtraction is floored at 0 as in calculateInt, so 0.5 - 0.8 returns 0.
                    if (returnValue < 0) {
                        returnValue = 0;
                    }
                    break;
                case CalculateType.Multiplication:
                    returnValue = num * calculateValue;
                    break;
                case CalculateType.Division:
                    returnValue = num / calculateValue;
                    break;
                case CalculateType.Power:
                    returnValue = Mathf.Pow(num, calculateValue);
                    break;
                default:
                    returnValue = num;
                    break;
            }

            // The result is returned unrounded, so 3 * 0.25 stays 0.75.
            return returnValue;
        }

    }
}
