namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// One row of a ranking list shown in the ranking popup.
    /// </summary>
    public class RankingListInfo
    {
        public RankingListInfo(FlappyEventTopModel.RankingInfo info)
        {
            Rank = info.Rank;
            Name = info.Name;
            Level = info.Level;
            Score = info.Score;
        }

        /// <summary>
        /// 順位
        /// </summary>
        public int Rank { get; private set; }
        /// <summary>
        /// ニックネーム
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// レベル
        /// </summary>
        public int Level { get; private set; }
        /// <summary>
        /// スコア
        /// </summary>
        public int Score { get; private set; }
    }
}
