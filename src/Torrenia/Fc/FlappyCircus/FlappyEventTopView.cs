namespace Torrenia.Fc.FlappyCircus
{
    using System;
    using System.Linq;
    using UniRx;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Event top screen: event information, schedule, the player's tickets, the ranking and reward
    /// popups, which fetch their lists each time they are opened, and the start button to the unit
    /// selection (PreparTraining, whose back scene is this one).
    /// </summary>
    public class FlappyEventTopView : MonoBehaviour
    {
        private const int TotalRankingType = 0;
        private const int HiScoreRankingType = 1;
        private const int HighScoreRewardType = 0;
        private const int RankingRewardType = 1;
        private const int HiScoreRankingRewardType = 2;
        private const int TotalRewardType = 3;
        [SerializeField] private EventInformationView eventInformationView;
        [SerializeField] private EventScheduleView eventScheduleView;
        [SerializeField] private FlappyRankingPopUpView rankingPopUpView;
        [SerializeField] private ButtonExtension rankingButton;
        [SerializeField] private RewardPopUpView rewardPopUpView;
        [SerializeField] private ButtonExtension rewardButton;
        [SerializeField] private Text userTicketText;
        [SerializeField] private Text requireTicketText;
        [SerializeField] private ButtonExtension startButton;
        private FlappyEventTopModel model;

        public IObservable<Unit> Initialize(FlappyEventTopModel model)
        {
            this.model = model;
            rankingPopUpView.Initialize("ランキング");
            rankingPopUpView.SetModel(model);
            rewardPopUpView.Initialize("報酬");
            // Rankings and rewards share the model's ranking notice; each list is registered once
            // it has been fetched.
            model.OnUpdateRankingDataAsObservable().Subscribe(_ =>
            {
                if (model.RankingInfos != null)
                {
                    rankingPopUpView.RegisterContents(TotalRankingType, "総合ランキング", model.RankingInfos.Select(x => new RankingListInfo(x)).ToArray());
                    rankingPopUpView.RegisterContents(HiScoreRankingType, "ハイスコアランキング", model.HiScoreRankingInfos.Select(x => new RankingListInfo(x)).ToArray());
                }
                if (model.HighScoreRewardInfos != null)
                {
                    rewardPopUpView.RegisterContents(HighScoreRewardType, "ハイスコア報酬", model.HighScoreRewardInfos);
                    rewardPopUpView.RegisterContents(RankingRewardType, "総合ランキング報酬", model.RankingRewardInfos);
                    rewardPopUpView.RegisterContents(HiScoreRankingRewardType, "ハイスコアランキング報酬", model.HiScoreRankingRewardInfos);
                    rewardPopUpView.RegisterContents(TotalRewardType, "合計得点報酬", model.TotalRewardInfos);
                }
            }).AddTo(this);
            // The tickets held and the tickets a flight takes; a flight starts only while the
            // event allows play and enough tickets are held, as the result screen's retry.
            model.OnUpdateEventDataAsObservable().Subscribe(_ =>
            {
                userTicketText.text = string.Format("{0}枚", model.TicketNum);
                requireTicketText.text = string.Format("{0}枚", model.UseTicketNum);
                startButton.Button.interactable = model.CanPlay && model.UseTicketNum <= model.TicketNum;
            }).AddTo(this);
            rankingButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                this.model.FetchRankingData().SelectMany(__ => rankingPopUpView.Open()).Subscribe().AddTo(this);
            }).AddTo(this);
            rewardButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                this.model.FetchRewardData().SelectMany(__ => rewardPopUpView.Open()).Subscribe().AddTo(this);
            }).AddTo(this);
            startButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                SceneManager.Instance.pushScene(SceneManager.Scenes.PreparTraining);
            }).AddTo(this);
            return Observable.WhenAll(eventInformationView.Initialize(model), eventScheduleView.Initialize(model));
        }

        public IObservable<Unit> Prepar()
        {
            return Observable.WhenAll(rankingPopUpView.Prepar(), rewardPopUpView.Prepar());
        }
    }
}
