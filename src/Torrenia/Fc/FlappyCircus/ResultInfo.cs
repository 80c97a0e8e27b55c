using System;

namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// リザルト画面の情報
    /// </summary>
    public class ResultInfo
    {
        /// <summary>
        /// The four figures from the server that are shown on the result screen.
        /// </summary>
        public ResultInfo()
        {
        }

        /// <summary>
        /// プレイした飛距離
        /// </summary>
        public Int32 Distance
        { get; set;}

        /// <summary>
        /// ボーナス
        /// </summary>
        public Int32 Bonus
        { get; set;}

        /// <summary>
        /// スコア
        /// </summary>
        public Int32 Score
        { get; set;}

        /// <summary>
        /// ベストスコア
        /// </summary>
        public Int32 HighScore
        { get; set;}
    }  
}
