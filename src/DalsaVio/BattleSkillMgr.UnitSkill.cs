/*
 * Decides whether a unit skill fires: a random roll gates the skill, then its action conditions
 * are tested against the deck until one matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DalsaVio;

namespace DalsaVio
{
    public partial class BattleSkillMgr : SingletonMonoBehaviour<BattleSkillMgr>
    {
        public bool activateUnitSkill(UnitSkillData selfSkill, List<CardData> selfDeck)
        {

            bool retVal = false;

            // スキル発動確率抽選
            int iRand = UnityEngine.Random.Range(1, 101);
            // Integer Range excludes 101, so the roll is 1 to 100; an applied value of 30 passes
            // on rolls 1 to 30, and a zero base probability blocks the skill regardless.
            if (selfSkill._apply_skillProbability >= iRand &&
                selfSkill._skillProbability != 0)
            {

                // 条件リストチェック
                for (int iActionCount = 1; iActionCount < selfSkill._actionMaster.Count + 1; iActionCount++)
                {
                    if (judgmentCondition(
                          selfSkill._actionMaster[iActionCount]._condition_type,
                          selfSkill._actionMaster[iActionCount]._condition_detail,
                          selfSkill._actionMaster[iActionCount]._condition_value,
                          selfDeck,
                          selfSkill._isPlayer))
                    {
                        // 条件該当あり
                        retVal = true;
                        break;
                    }
                }

            }

            // False when the roll fails or no condition matches.
            return retVal;

        }
    }
}
