namespace Torrenia.Fc.FlappyCircus
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// One ranking row of the ranking popup; the user's own rank is marked.
    /// </summary>
    public class FlappyRankingItemView : MonoBehaviour
    {
        [SerializeField] private Text rankText;
        [SerializeField] private Text nameText;
        [SerializeField] private Text levelText;
        [SerializeField] private Text scoreText;
        [SerializeField] private GameObject hiScoreLabel;
        [SerializeField] private GameObject ownRankMark;
        private FlappyEventTopModel model;

        public void SetModel(FlappyEventTopModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// isHiScore selects the high-score layout and compares the row with the user's
        /// high-score rank instead of the total rank.
        /// </summary>
        public void SetRankingItem(RankingListInfo info, bool isHiScore)
        {
            rankText.text = $"{info.Rank:#,0}位";
            nameText.text = info.Name;
            levelText.text = $"Lv.{info.Level}";
            scoreText.text = $"{info.Score:#,0}";
            hiScoreLabel.SetActive(isHiScore);
            var ownRank = isHiScore ? model.CurrentHiScoreRanking : model.CurrentRanking;
            ownRankMark.SetActive(info.Rank == ownRank);
        }
    }
}
