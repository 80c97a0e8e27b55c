namespace Torrenia.Fc.FlappyCircus
{
    using System;
    using System.Linq;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// Event top screen: event information, schedule and the ranking popup, which fetches the
    /// rankings each time it is opened.
    /// </summary>
    public class FlappyEventTopView : MonoBehaviour
    {
        private const int TotalRankingType = 0;
        private const int HiScoreRankingType = 1;
        [SerializeField] private EventInformationView eventInformationView;
        [SerializeField] private EventScheduleView eventScheduleView;
        [SerializeField] private FlappyRankingPopUpView rankingPopUpView;
        [SerializeField] private ButtonExtension rankingButton;
        private FlappyEventTopModel model;

        public IObservable<Unit> Initialize(FlappyEventTopModel model)
        {
            this.model = model;
            rankingPopUpView.Initialize("ランキング");
            rankingPopUpView.SetModel(model);
            model.OnUpdateRankingDataAsObservable().Subscribe(_ =>
            {
                rankingPopUpView.RegisterContents(TotalRankingType, "総合ランキング", model.RankingInfos.Select(x => new RankingListInfo(x)).ToArray());
                rankingPopUpView.RegisterContents(HiScoreRankingType, "ハイスコアランキング", model.HiScoreRankingInfos.Select(x => new RankingListInfo(x)).ToArray());
            }).AddTo(this);
            rankingButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                this.model.FetchRankingData().SelectMany(__ => rankingPopUpView.Open()).Subscribe().AddTo(this);
            }).AddTo(this);
            return Observable.WhenAll(eventInformationView.Initialize(model), eventScheduleView.Initialize(model));
        }

        public IObservable<Unit> Prepar()
        {
            return rankingPopUpView.Prepar();
        }
    }
}
