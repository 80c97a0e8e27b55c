/*
 * Holds the state of the event's top screen and loads it from three server calls: event data,
 * ranking lists and reward lists. Each Fetch method sends the cached event id and drives the API
 * request as a coroutine through the observable it returns. It then copies the response into the
 * model's properties and pushes a Unit through one of two subjects. Views listen through
 * OnUpdateEventDataAsObservable or OnUpdateRankingDataAsObservable. A subject that was never
 * requested stays null, and a fetch then notifies no one. FetchEventData also writes scores and
 * manual asset data into CacheInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
    public class FlappyEventTopModel
    {
        /// <summary>
        /// Stays null until the accessor near the end of the class creates it, which is why each
        /// OnNext call goes through ?..
        /// </summary>
        Subject<Unit> onUpdateEventData;
        /// <summary>
        /// Raised by both FetchRankingData and FetchRewardData, so its subscribers run after either
        /// call completes.
        /// </summary>
        Subject<Unit> onUpdateRankingData;

        /// <summary>
        /// イベント情報を取得
        /// </summary>
        public IObservable<Unit> FetchEventData()
        {
            // Set by the requestApi callback. It is read only inside Do, which runs once the
            // coroutine has completed.
            ApiResult apiResult = null;

            var url = Api.Url.FLAPPY_GET_EVENT_DATA;
            var body = new Dictionary<string, object>()
            {
                {"event_id", CacheInstance.eventId}
            };
            var request = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(url, result => apiResult = result, body);
            
            // The request is driven as a coroutine through this observable. Do updates the model
            // and notifies the subject first, and only then does the caller's subscriber receive
            // its Unit.
            return Observable.FromCoroutine(() => request)
                .Do(_ =>
                {
                    // The payload's "event" object is read as EventDataResponse. When it is null,
                    // every property keeps its earlier value, but subscribers are still notified
                    // below.
                    var eventData = apiResult.getResult<EventDataResponse>("event");
                    if (eventData != null)
                    {
                        EventName = eventData.name;
                        StartDate = eventData.start_date;
                        EndDate = eventData.end_date;
                        Hiscore = eventData.hiscore;
                        Ranking = eventData.ranking;
                        HiScoreRanking = eventData.hiscore_ranking;
                        TotalScore = eventData.total_score;
                        TicketNum = eventData.ticket_num;
                        UseTicketNum = eventData.use_ticket_num;
                        CanPlay = eventData.play;
                        PrevScore = eventData.prev_score;
                        PrevHiScore = eventData.prev_hi_score;
                        IsRanking = eventData.ranking_flg;
                        IsHiScoreRanking  = eventData.hiscore_ranking_flg;
                        NoticeText = eventData.notice;
                        TitleAssetBundleUrl = eventData.title_asset;
                        ManualAssetBundleUrl = eventData.manual_asset;
                        ManualName = eventData.manual_name;
                        EventId = eventData.event_id;
                        CommEventId = eventData.comm_event_id;
                        // A PrevScore of 0 gives 0, which the information panels print as "---".
                        // Otherwise the gap is, e.g., PrevScore 5000 minus TotalScore 4200 = 800.
                        ScoreToNextRank = PrevScore == 0 ? 0 : PrevScore - TotalScore;
                        // The high-score gap follows the same rule: PrevHiScore 0 gives 0,
                        // otherwise it is PrevHiScore minus Hiscore.
                        HighScoreToNextRank = PrevHiScore == 0 ? 0 : PrevHiScore - Hiscore;
                        // These values go into the shared CacheInstance so code without this model
                        // can read them. They are overwritten whenever a non-null event payload
                        // arrives.
                        CacheInstance.totalScore = TotalScore;
                        CacheInstance.highScore = Hiscore;
                        CacheInstance.manualAssetBundleUrl = ManualAssetBundleUrl;
                        CacheInstance.manualAssetNames = ManualName;
                    }
                    // Raised after all properties are set, so the schedule and information views
                    // read the new values.
                    onUpdateEventData?.OnNext(Unit.Default);

                })
                .AsUnitObservable();
        }

        /// <summary>
        /// ランキング情報を取得
        /// </summary>
        public IObservable<Unit> FetchRankingData()
        {
            ApiResult apiResult = null;

            var url = Api.Url.FLAPPY_GET_RANKING_DATA;
            var body = new Dictionary<string, object>()
            {
                {"event_id", CacheInstance.eventId}
            };
            var request = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(url, result => apiResult = result, body);
            
            return Observable.FromCoroutine(() => request)
                .Do(_ =>
                {
                    // The ranking payload is also read under the "event" key.
                    var eventData = apiResult.getResult<RankingDataResponse>("event");
                    if (eventData != null)
                    {
                        // Fresh RankingInfo arrays replace the previous ones on each fetch, and
                        // the rows keep the order the server sent.
                        RankingInfos = eventData.ranking_list.Select(x => new RankingInfo(x)).ToArray();
                        // This rank comes from the ranking call and is separate from Ranking,
                        // which FetchEventData sets.
                        CurrentRanking = eventData.ranking;
                        HiScoreRankingInfos = eventData.hiscore_ranking_list.Select(x => new RankingInfo(x)).ToArray();
                        CurrentHiScoreRanking = eventData.hiscore_ranking;
                    }
                    // Subscribers are notified even when the payload was missing, and the earlier
                    // lists stay in place.
                    onUpdateRankingData?.OnNext(Unit.Default);
                })
                .AsUnitObservable();
        }

        /// <summary>
        /// 報酬情報を取得
        /// </summary>
        public IObservable<Unit> FetchRewardData()
        {
            ApiResult apiResult = null;

            var url = Api.Url.FLAPPY_GET_REWARD_DATA;
            var body = new Dictionary<string, object>()
            {
                {"event_id", CacheInstance.eventId}
            };
            var request = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(url, result => apiResult = result, body);
            return Observable.FromCoroutine(() => request)
                .Do(_ =>
                {
                    // The reward payload is read under the same "event" key.
                    var eventData = apiResult.getResult<RewardDataResponse>("event");
                    if (eventData != null)
                    {
                        // OrderBy on the bool IsGet puts false before true, and the sort is
                        // stable. Items whose IsGet is false therefore come first, each group in
                        // server order. The two ranking reward lists below keep server order
                        // unchanged.
                        HighScoreRewardInfos = eventData.hi_score_reward_list.Select(x => new RewardGroupInfo(x)).OrderBy(x => x.IsGet).ToArray();
                        RankingRewardInfos = eventData.ranking_reward_list.Select(x => new RewardGroupInfo(x)).ToArray();
                        HiScoreRankingRewardInfos = eventData.hi_score_ranking_reward_list.Select(x => new RewardGroupInfo(x)).ToArray();
                        TotalRewardInfos = eventData.total_reward_list.Select(x => new RewardGroupInfo(x)).OrderBy(x => x.IsGet).ToArray();
                    }
                    // Uses the ranking-data subject, so OnUpdateRankingDataAsObservable
                    // subscribers also run after reward loading.
                    onUpdateRankingData?.OnNext(Unit.Default);
                })
                .AsUnitObservable();
        }

        /// <summary>
        /// Shape of the "event" object returned by the event-data call. FetchEventData copies each
        /// property into the matching model property, e.g. hiscore into Hiscore and ranking_flg
        /// into IsRanking.
        /// </summary>
        public class EventDataResponse
        {
            /// <summary>
            /// イベント名
            /// </summary>
            public string name { get; private set; }
            /// <summary>
            /// 開始
            /// </summary>
            public string start_date { get; private set; }
            /// <summary>
            /// 終了
            /// </summary>
            public string end_date { get; private set; }
            /// <summary>
            /// ハイスコア
            /// </summary>
            public int hiscore { get; private set; }
            /// <summary>
            /// 総合ランキング
            /// </summary>
            public int ranking { get; private set; }
            /// <summary>
            /// ハイスコアランキング
            /// </summary>
            public int hiscore_ranking { get; private set; }
            /// <summary>
            /// 合計スコア
            /// </summary>
            public int total_score { get; private set; }
            /// <summary>
            /// 回数券
            /// </summary>
            public int ticket_num { get; private set; }
            /// <summary>
            /// 回数券使用数
            /// </summary>
            public int use_ticket_num { get; private set; }
            /// <summary>
            /// Copied into CanPlay.
            /// </summary>
            public bool play { get; private set; }
            /// <summary>
            /// 合計得点前順位のスコア
            /// </summary>
            public  int prev_score { get; private set; }
            /// <summary>
            /// ハイスコア前順位のスコア
            /// </summary>
            public  int prev_hi_score { get; private set; }
            /// <summary>
            /// ランキングに反映するかフラグ
            /// </summary>
            public bool ranking_flg { get; private set; }
            
            /// <summary>
            /// Copied into IsHiScoreRanking. Together with ranking_flg it decides whether the
            /// information view shows its tabs.
            /// </summary>
            public bool hiscore_ranking_flg { get; private set; }
            /// <summary>
            /// ランキングに反映するかガンンテキスト
            /// </summary>
            public string notice { get; private set; }
            /// <summary>
            /// タイトル画像url
            /// </summary>
            public string title_asset { get; private set; }
            /// <summary>
            /// 説明用画像url
            /// </summary>
            public string manual_asset { get; private set; }
            /// <summary>
            /// 説明用画像アセット名
            /// </summary>
            public string[] manual_name { get; private set; }
            /// <summary>
            /// イベントid
            /// </summary>
            public int event_id { get; private set; }
            /// <summary>
            /// 通常配布イベントid
            /// </summary>
            public int comm_event_id { get; private set; }
        }

        /// <summary>
        /// ランキング情報の項目データ
        /// </summary>
        public class RankingInfoResponse
        {
            /// <summary>
            /// カード毎のユニークid
            /// </summary>
            public int card_id { get; private set; }
            /// <summary>
            /// 順位
            /// </summary>
            public int rank { get; private set; }
            /// <summary>
            /// ニックネーム
            /// </summary>
            public string nickname { get; private set; }
            /// <summary>
            /// レベル
            /// </summary>
            public int level { get; private set; }
            /// <summary>
            /// スコア
            /// </summary>
            public int score { get; private set; }
        }

        /// <summary>
        /// ランキング情報の一覧データ
        /// </summary>
        public class RankingDataResponse
        {
            /// <summary>
            /// 総合ランキング一覧
            /// </summary>
            public RankingInfoResponse[] ranking_list { get; private set; }
            /// <summary>
            /// ハイスコアランキング一覧
            /// </summary>
            public RankingInfoResponse[] hiscore_ranking_list { get; private set; }
            public bool is_get { get; private set; }
            /// <summary>
            /// 総合ランキングの順位
            /// </summary>
            public int ranking { get; private set; }
            /// <summary>
            /// ハイスコアランキングの順位
            /// </summary>
            public int hiscore_ranking { get; private set; }
        }

        /// <summary>
        /// 報酬一覧データ
        /// </summary>
        public class RewardDataResponse
        {
            /// <summary>
            /// ハイスコア報酬の項目一覧
            /// </summary>
            public RewardGroupInfo.Response[] hi_score_reward_list { get; private set; }
            /// <summary>
            /// 総合ランキング報酬の項目一覧
            /// </summary>
            public RewardGroupInfo.Response[] ranking_reward_list { get; private set; }
            /// <summary>
            /// ハイスコアランキング報酬の項目一覧
            /// </summary>
            public RewardGroupInfo.Response[] hi_score_ranking_reward_list { get; private set; }
            /// <summary>
            /// 合計得点報酬の項目一覧
            /// </summary>
            public RewardGroupInfo.Response[] total_reward_list { get; private set; }
        }

        /// <summary>
        /// ランキング情報の項目情報
        /// </summary>
        public class RankingInfo
        {
            /// <summary>
            /// Copies one ranking row; nickname becomes Name and the other fields keep their
            /// meaning.
            /// </summary>
            public RankingInfo(RankingInfoResponse response)
            {
                CardId = response.card_id;
                Rank = response.rank;
                Name = response.nickname;
                Level = response.level;
                Score = response.score;
            }

            /// <summary>
            /// カード毎のユニークid
            /// </summary>
            public int CardId { get; private set; }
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

        /// <summary>
        /// イベント名
        /// </summary>
        public string EventName { get; private set; }
        /// <summary>
        /// 開始
        /// </summary>
        public string StartDate { get; private set; }
        /// <summary>
        /// 終了
        /// </summary>
        public string EndDate { get; private set; }
        /// <summary>
        /// ハイスコア
        /// </summary>
        public int Hiscore { get; private set; }
        /// <summary>
        /// 総合ランキング
        /// </summary>
        public int Ranking { get; private set; }
        /// <summary>
        /// ハイスコアランキング
        /// </summary>
        public int HiScoreRanking { get; private set; }
        /// <summary>
        /// 合計スコア
        /// </summary>
        public int TotalScore { get; private set; }
        /// <summary>
        /// 回数券
        /// </summary>
        public int TicketNum { get; private set; }
        /// <summary>
        /// 回数券使用数
        /// </summary>
        public int UseTicketNum { get; private set; }
        /// <summary>
        /// Set from the event payload's play flag.
        /// </summary>
        public bool CanPlay { get; private set; }
        /// <summary>
        /// 合計得点前順位のスコア
        /// </summary>
        public int PrevScore { get; private set; }
        /// <summary>
        /// ハイスコア前順位のスコア
        /// </summary>
        public int PrevHiScore { get; private set; }
        /// <summary>
        /// ランキングに反映するかフラグ
        /// </summary>
        public bool IsRanking { get; private set; }

        /// <summary>
        /// Set from hiscore_ranking_flg. When both this and IsRanking are true, the information
        /// view shows its tab pair; otherwise each panel shows only if its own flag is set.
        /// </summary>
        public bool IsHiScoreRanking { get; private set; }
        /// <summary>
        /// ランキングに反映するかガンンテキスト
        /// </summary>
        public string NoticeText { get; private set; }
        /// <summary>
        /// タイトル画像url
        /// </summary>
        public string TitleAssetBundleUrl { get; private set; }
        /// <summary>
        /// 説明用画像url
        /// </summary>
        public string ManualAssetBundleUrl { get; private set; }
        /// <summary>
        /// 説明用画像アセット名
        /// </summary>
        public string[] ManualName { get; private set; }
        /// <summary>
        /// イベントid
        /// </summary>
        public int EventId { get; private set; }
        /// <summary>
        /// 通常配布イベントid
        /// </summary>
        public int CommEventId { get; private set; }
        /// <summary>
        /// ランキング一覧
        /// </summary>
        public RankingInfo[] RankingInfos { get; private set; }
        /// <summary>
        /// ハイスコアランキング一覧
        /// </summary>
        public RankingInfo[] HiScoreRankingInfos { get; private set; }
        /// <summary>
        /// 現在のランキング順位
        /// </summary>
        public int CurrentRanking { get; private set; }
        /// <summary>
        /// 現在のハイスコアランキング順位
        /// </summary>
        public int CurrentHiScoreRanking { get; private set; }
        /// <summary>
        /// ハイスコア報酬の項目一覧
        /// </summary>
        public RewardGroupInfo[] HighScoreRewardInfos { get; private set; }
        /// <summary>
        /// 総合ランキング報酬の項目一覧
        /// </summary>
        public RewardGroupInfo[] RankingRewardInfos { get; private set; }
        /// <summary>
        /// ハイスコアランキング報酬の項目一覧
        /// </summary>
        public RewardGroupInfo[] HiScoreRankingRewardInfos { get; private set; }
        /// <summary>
        /// 合計得点報酬の項目一覧
        /// </summary>
        public RewardGroupInfo[] TotalRewardInfos { get; private set; }
        /// <summary>
        /// 総合ランキングの次の順位までの差分
        /// </summary>
        public int ScoreToNextRank { get; private set; }
        /// <summary>
        /// ハイスコアランキングの次の順位までの差分
        /// </summary>
        public int HighScoreToNextRank { get; private set; }

        public void Initialize()
        {
        }

        /// <summary>
        /// Returns the same subject on every call and creates it on the first. Subscribe before
        /// fetching: a fetch that completes while the subject is null notifies nobody, and a
        /// Subject replays nothing to later subscribers.
        /// </summary>
        public IObservable<Unit> OnUpdateEventDataAsObservable()
        {
            return onUpdateEventData ?? (onUpdateEventData = new Subject<Unit>());
        }
        
        /// <summary>
        /// Created lazily in the same way, and emits after both FetchRankingData and
        /// FetchRewardData.
        /// </summary>
        public IObservable<Unit> OnUpdateRankingDataAsObservable()
        {
            return onUpdateRankingData ?? (onUpdateRankingData = new Subject<Unit>());
        }
    }
}
