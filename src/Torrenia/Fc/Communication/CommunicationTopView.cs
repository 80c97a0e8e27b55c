using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Communication {

    /// <summary>
    /// Event top screen of the communication event: event name, period, score, ranking, notice and
    /// communication level, redrawn on every event-data update.
    /// </summary>
    public class CommunicationTopView : MonoBehaviour {
        #region Layout

        [SerializeField] Text eventNameText;
        [SerializeField] Text scheduleText;
        [SerializeField] Text scoreText;
        [SerializeField] Text rankingText;
        [SerializeField] Text nextRewardText;
        [SerializeField] Text noticeText;
        [SerializeField] Text commLevelText;

        #endregion

        CommunicationTopModel model;

        public IObservable<Unit> Initialize(CommunicationTopModel model) {
            this.model = model;
            model.OnUpdateEventDataAsObservable()
                .Subscribe(_ => SetEventInformation())
                .AddTo(this);
            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Prepar() {
            return Observable.ReturnUnit();
        }

        void SetEventInformation() {
            eventNameText.text = model.EventName;
            scheduleText.text = $"{model.StartDate}～{model.EndDate}";
            scoreText.text = $"{model.TotalScore:#,0} pt";
            // A rank of 0 means unranked.
            rankingText.text = model.Ranking == 0 ? "---" : $"{model.Ranking:#,0}位";
            nextRewardText.text = model.NextRewardScore == 0 ? "---" : $"{model.NextRewardScore:#,0} pt";
            noticeText.text = model.NoticeText;
            commLevelText.text = $"Lv.{model.CurrentCommLevel}/{model.MaxCommLevel}";
        }
    }
}
