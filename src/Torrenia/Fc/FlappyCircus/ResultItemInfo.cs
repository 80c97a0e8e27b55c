using System;

namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// リザルト画面の項目情報
    /// </summary>
    public class ResultItemInfo
    {
        /// <summary>
        /// One row of the result screen, with its title, its formatted value and its colour style.
        /// </summary>
        public ResultItemInfo()
        {
        }

        /// <summary>
        /// 項目名
        /// </summary>
        public String title
        { get; set;}

        /// <summary>
        /// 表示値
        /// </summary>
        public String value
        { get; set;}

        /// <summary>
        /// 表示種別
        /// </summary>
        public ResultItemInfoType type
        { get; set;}
    }  
}
