/*
 * Picks one key at random with a chance proportional to its integer weight. It draws a number
 * below the total weight, then walks the entries until their running sum exceeds that number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Torrenia.Fc
{
    /// <summary>
    /// 汎用確立比較生成クラス
    /// </summary>
    public static class ProbabilityRatio<T>
    {
        /// <summary>
        /// 確率計算で抽選する
        /// </summary>
        /// <param name="events">キーと重みのリスト</param>
        /// <returns>イベントキー</returns>
        public static T GetResult(Dictionary<T, int> events)
        {
            // 合計値取得
            var sum = 0;
            foreach (var icon in events) {
                sum += icon.Value;
            }

            // 合計値の中から決められた範囲内でランダム
            var rand = Random.Range(0, sum);

            // 確率計算
            var total = 0;
            foreach (var result in events) {
                total += result.Value;
                if (rand < total) {
                    return result.Key;
                }
            }

            // ここまで来る場合はエラー
            return events.FirstOrDefault(x => x.Value > 0).Key;
        }
    }
}
