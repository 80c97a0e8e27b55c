using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Communication {

    /// <summary>
    /// Event top screen of the communication event: event name, period, score, ranking, notice and
    /// communication level, redrawn on every event-data update; the reward popup, which fetches the
    /// rewards each time it is opened; and the start button to the communication quest, whose event
    /// top button leads back here.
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
        [SerializeField] ButtonExtension rewardButton;
        [SerializeField] RewardPopUpView rewardPopUpView;
        [SerializeField] ButtonExtension startButton;

        #endregion

        const int AchieveRewardType = 0;
        const int RankingRewardType = 1;
        const int LevelupRewardType = 2;

        CommunicationTopModel model;

        public IObservable<Unit> Initialize(CommunicationTopModel model) {
            this.model = model;
            rewardPopUpView.Initialize("報酬");
            model.OnUpdateEventDataAsObservable()
                .Subscribe(_ => SetEventInformation())
                .AddTo(this);
            // Rewards come with the model's ranking notice.
            model.OnUpdateRankingDataAsObservable()
                .Subscribe(_ => {
                    if (model.AchieveRewardInfos != null) {
                        rewardPopUpView.RegisterContents(AchieveRewardType, "達成報酬", model.AchieveRewardInfos);
                        rewardPopUpView.RegisterContents(RankingRewardType, "ランキング報酬", model.RankingRewardInfos);
                        rewardPopUpView.RegisterContents(LevelupRewardType, "レベルアップ報酬", model.LevelupRewardInfos);
                    }
                })
                .AddTo(this);
            rewardButton.Button.OnClickAsObservable()
                .Subscribe(_ => model.FetchRewardData().SelectMany(__ => rewardPopUpView.Open()).Subscribe().AddTo(this))
                .AddTo(this);
            startButton.Button.OnClickAsObservable()
                .Subscribe(_ => SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommunicationQuest))
                .AddTo(this);
            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Prepar() {
            return rewardPopUpView.Prepar();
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
            // The quest can be entered while the event allows play.
            startButton.Button.interactable = model.CanPlay;
        }
    }
}
