/*
 * Computes card parameters on a growth curve. calculateParameter looks up an exponent for the
 * trend code in CardTrend, packs it with the minimum and maximum into a CardParameter, and
 * calculateParameterInternal interpolates between them by level. The file also adds rising bonuses
 * and maps a value to a letter from a threshold table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Torrenia.Fc.Card
{
    public class Calculation
    {
        /// <summary>
        /// キャラクターのパラメーターを計算する。
        /// </summary>
        /// <returns>The parameter.</returns>
        /// <param name="maxLevel">Max level.</param>
        /// <param name="level">Level.</param>
        /// <param name="paramDefault">Param default.</param>
        /// <param name="paramMax">Param max.</param>
        /// <param name="paramTrend">Param trend.</param>
        public static int calculateParameter(int maxLevel, int level, int paramDefault, int paramMax , int paramTrend)
        {
            // 成長カーブの取得
            CardParameter cp = new CardParameter(paramDefault, paramMax, CardTrend.getTrend(paramTrend));

            return calculateParameterInternal(cp, maxLevel, level);
        }

        /// <summary>
        /// キャラパラメータ計算。
        /// </summary>
        /// <returns>The parameter internal.</returns>
        /// <param name="parameter">Parameter.</param>
        /// <param name="maxLevel">Max level.</param>
        /// <param name="level">Level.</param>
        /// <param name="risingValue">Rising value.</param>
        /// <param name="addCount">Add count.</param>
        private static int calculateParameterInternal(CardParameter parameter, int maxLevel, int level , int risingValue = 0, int addCount = 0)
        {
            int param = 0;
            // Level 1, and any maxLevel of 1 or less, returns the minimum; this also keeps the
            // division below from hitting zero.
            if (level == 1 || maxLevel <= 1)
            {
                param = parameter._min;
            }
            else if (level == maxLevel)
            {
                param = parameter._max;
            }
            else
            {
                // The curve is (level-1)/(maxLevel-1) raised to the trend. With min 100, max 1000,
                // maxLevel 51 and level 26 the ratio is 0.5: trend 1.0 gives 100+450=550, trend
                // 1.5 gives 100+318=418, and trend 0.7 gives about 100+554=654. The +0.5 rounds to
                // nearest before truncation. With a trend of 0, every middle level yields max.
                param = parameter._min + (int)((parameter._max - parameter._min) * System.Math.Pow((double)(level - 1) / (maxLevel - 1), parameter._trend) + 0.5f);
            }

            // Both defaults are 0, so the call from calculateParameter adds nothing.
            param += risingValue * addCount;

            return param;
        }

        /// <summary>
        /// 数値の換算。
        /// </summary>
        /// <returns>The rising param.</returns>
        /// <param name="value">Value.</param>
        /// <param name="risingValue">Rising value.</param>
        /// <param name="risingCount">Rising count.</param>
        public static int calculationRisingParam(int value, int risingValue, int risingCount)
        {
            return value + (risingValue * risingCount);
        }

        public static string getParamAlphabet(int value)
        {
            string alphabet = string.Empty;
            // Returns the letter of the first entry whose key exceeds value, or the last entry's
            // letter if none does. With keys 100 then 200, a value of 150 returns the 200 entry's
            // letter. The result depends on enumeration order, and an empty table returns an empty
            // string.
            foreach (KeyValuePair<int, string> pair in Defs.cardParamAlphabetFromMaxValue)
            {
                alphabet = pair.Value;
                // キーの値が大きくなるごとにチェック
                if (value < pair.Key)
                {
                    // 与えられた値より大きな値が出たら、前のアルファベットを表示
                    break;
                }
            }
            return alphabet;
        }

        /// <summary>
        /// カードの傾向。
        /// </summary>
        public class CardTrend
        {
            static readonly Dictionary<int, float> _trendList;
            public enum TrendTypeList : int
            {
                None = 0,
                Precocious = 1,
                Default = 2,
                Bansei = 3,
            }
            static CardTrend()
            {
                _trendList = new Dictionary<int, float>();
                _trendList.Add((int)TrendTypeList.None, 0.0f);
                _trendList.Add((int)TrendTypeList.Precocious, 0.7f);
                _trendList.Add((int)TrendTypeList.Default, 1.0f);
                _trendList.Add((int)TrendTypeList.Bansei, 1.5f);
            }

            public static float getTrend(int type)
            {
                // Unknown codes give 0, the same as None, which makes every intermediate level
                // equal to max.
                return (_trendList.ContainsKey(type)) ? _trendList[type] : 0.0f;
            }
        }
        /// <summary>
        /// パラメータ情報。
        /// </summary>
        public class CardParameter
        {
            public CardParameter(int min, int max, float trend)
            {
                _min = min; _max = max; _trend = trend;
            }
            public int _min { get; private set; }
            public int _max { get; private set; }
            public float _trend { get; private set; }
        }
    }
}
