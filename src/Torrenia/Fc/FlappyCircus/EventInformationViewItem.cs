/*
 * Fills one ranking panel with score, rank and score-to-next-rank text. It reads either the
 * high-score fields or the total-score fields of the shared model, chosen by the flag passed to
 * Initialize, and refreshes every time the model reports new event data.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.FlappyCircus
{
    public class EventInformationViewItem : MonoBehaviour
    {
        [SerializeField] Text scoreText;
        [SerializeField] Text rankingText;
        [SerializeField] Text nextRankText;
        
        FlappyEventTopModel model;
        bool isHiScore;
       
        public IObservable<Unit> Initialize(FlappyEventTopModel model, bool isHiScore)
        {
            this.model = model;
            this.isHiScore = isHiScore;
            
            model.OnUpdateEventDataAsObservable()
                .Subscribe(_ =>
                {
                    SetEventInformation();
                })
                .AddTo(this);

            return Observable.ReturnUnit();
        }
        
        void SetEventInformation()
        {
            if (isHiScore)
            {
                scoreText.text = $"{model.Hiscore:#,0} pt";
                // A rank or gap of zero is shown as "---" instead of a number. Other values get
                // group separators, e.g. 12345 prints as "12,345 pt" under a culture whose
                // separator is a comma.
                rankingText.text = model.HiScoreRanking == 0 ? "---" : $"{model.HiScoreRanking:#,0}位";
                nextRankText.text = model.HighScoreToNextRank == 0 ? "---" : $"{model.HighScoreToNextRank:#,0} pt";
            }
            else
            {
                scoreText.text = $"{model.TotalScore:#,0} pt";
                rankingText.text = model.Ranking == 0 ? "---" : $"{model.Ranking:#,0}位";
                nextRankText.text = model.ScoreToNextRank == 0 ? "---" : $"{model.ScoreToNextRank:#,0} pt";
            }
        }
    }
}
