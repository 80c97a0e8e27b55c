/*
 * Folds a list of skill effects into one integer and passes it to callBack. Each Multiplication
 * effect adds its excess over 1 to a shared factor. Add and Subtraction effects sum into an
 * integer offset, and other types are skipped. The result is (int)(value * factor) + offset.
 */
using UnityEngine.Events;
using System.Collections.Generic;

public class NormalBuffSkill
{
    #region　計算
    private static void CalculateAdd(int value, float calculateValue, UnityAction<int> callBack)
    {
        callBack((int)(value + calculateValue));
    }

    private static void CalculateSubtraction(int value, float calculateValue, UnityAction<int> callBack)
    {
        callBack((int)(value - calculateValue));
    }

    private static void CalculateMultiplication(int value, float calculateValue, UnityAction<int> callBack)
    {
        callBack((int)(value * calculateValue));
    }
    #endregion

    public void getCalculatedValue(int value, List<UserBattleSkillEffectModel> actionList, UnityAction<int> callBack)
    {
        float multiple = 1;
        int add = 0;

        foreach (var item in actionList)
        {
            switch ((DefsSkill.CalculateType)item._calculateType)
            {
                case DefsSkill.CalculateType.Multiplication:
                    // Factors combine by sum, not product: ×1.5 twice gives 2.0, so value 100 with
                    // a further +10 yields 200 + 10 = 210.
                    multiple = multiple + (item._calculateValue - 1);
                    break;

                case DefsSkill.CalculateType.Add:
                    add = add + (int)item._calculateValue;
                    break;

                case DefsSkill.CalculateType.Subtraction:
                    add = add - (int)item._calculateValue;
                    break;
            }
        }

        callBack((int)(value * multiple) + add);
    }
}
