/*
 * Loads a communication event's data from the server and holds it for the views. Each Fetch method
 * sends the event id kept in the shared Cache and runs the request as an observable. When it ends,
 * the method copies the "data" payload into read-only properties and notifies any subscribers. The
 * ranking and reward fetches then load card and item thumbnails for what they received before they
 * complete. Some event values are also written to static cache holders for other screens. Callers
 * must wait for a Fetch observable to finish before reading its properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using UniRx;
using UnityEngine;
using Torrenia.Fc.FlappyCircus;

namespace Torrenia.Fc.Communication {

    public class CommunicationTopModel : LifetimeDisposable {

        #region Class Member

        #region Data Response

        /// <summary>
        /// These shapes mirror the payload read under the "data" key, so property names keep the
        /// snake_case spelling of its keys.
        /// </summary>
        public class EventDataResponse {
            public class EventInfo {
                public string name { get; private set; }
                public string start_date { get; private set; }
                public string end_date { get; private set; }
                public bool play { get; private set; }
                public string notice { get; private set; }
                public int ticket_id { get; private set; }
                public int flappy_event_id { get; private set;  }
            }

            public class ScoreInfo {
                public int ranking { get; private set; }
                public int total_score { get; private set; }
                public int next_reward_score { get; private set; }
            }

            public class AssetInfo {
                public string title { get; private set; }
                public string manual { get; private set; }
                public string[] manual_name { get; private set; }
                public string bg { get; private set; }
                public string chara { get; private set; }
                public string talkmanual { get; private set; }
            }

            /// <summary>
            /// Experience values are absolute totals: the view subtracts base_comm_exp from
            /// comm_exp and next_comm_exp to get progress within the current level.
            /// </summary>
            public class CommunicationInfo {
                public int max_comm_level { get; private set; }
                public int comm_level { get; private set; }
                public int next_comm_exp { get; private set; }
                public int comm_exp { get; private set; }
                public int base_comm_exp { get; private set; }
            }

            public EventInfo event_data { get; private set; }
            public ScoreInfo score { get; private set; }
            public AssetInfo asset { get; private set; }
            public CommunicationInfo comm { get; private set; }
        }

        public class RankingInfoResponse {
            public int card_id { get; private set; }
            public int rank { get; private set; }
            public string nickname { get; private set; }
            public int level { get; private set; }
            public int score { get; private set; }
        }

        public class RankingDataResponse {
            public RankingInfoResponse[] ranking_list { get; private set; }
            public bool is_get { get; private set; }
            public int ranking { get; private set; }
        }

        public class RewardDataResponse {
            public RewardGroupInfo.Response[] achievement_reward_list { get; private set; }
            public RewardGroupInfo.Response[] ranking_reward_list { get; private set; }
            public RewardGroupInfo.Response[] levelup_reward_list { get; private set; }
        }

        #endregion

        /// <summary>
        /// Copies one ranking row into PascalCase properties for the views; nickname becomes Name.
        /// </summary>
        public class RankingInfo {
            public RankingInfo(RankingInfoResponse response) {
                CardId = response.card_id;
                Rank = response.rank;
                Name = response.nickname;
                Level = response.level;
                Score = response.score;
            }

            public int CardId { get; private set; }
            public int Rank { get; private set; }
            public string Name { get; private set; }
            public int Level { get; private set; }
            public int Score { get; private set; }
        }
        #endregion

        #region Property

        // === event
        public string EventName { get; private set; }
        public string StartDate { get; private set; }
        public string EndDate { get; private set; }
        public int Ranking { get; private set; }
        public int TotalScore { get; private set; }
        public int NextRewardScore { get; private set; }
        public bool CanPlay { get; private set; }
        public int PrevScore { get; private set; }
        public string NoticeText { get; private set; }

        // === urls
        public string TitleAssetBundleUrl { get; private set; }
        public string ManualAssetBundleUrl { get; private set; }
        public string[] ManualName { get; private set; }

        // === communication
        public int MaxCommLevel { get; private set; }
        public int CurrentCommLevel { get; private set; }
        public int BaseCommExp { get; private set; }
        public int NextCommExp { get; private set; }
        public int CurrentCommExp { get; private set; }

        // === infos
        public RankingInfo[] RankingInfos { get; private set; }
        public int CurrentRanking { get; private set; }
        public RewardGroupInfo[] AchieveRewardInfos { get; private set; }
        public RewardGroupInfo[] RankingRewardInfos { get; private set; }
        public RewardGroupInfo[] LevelupRewardInfos { get; private set; }

        #endregion

        #region Methods

        public void Initialize() {
            
        }
        #region Fetch

        /// <summary>
        /// Returns an observable that completes after the event request has run and the properties
        /// below have been filled.
        /// </summary>
        public IObservable<Unit> FetchEventData() {
            ApiResult apiResult = null;
            // The cast unboxes the cached object, so it throws an InvalidCastException unless the
            // cache holds a boxed int under the event id key.
            Dictionary<string, object> options = new Dictionary<string, object>() { 
                { "event_id", (int)Cache.getInstance().@get(DefsCache.CommunicationEvent.EVENT_ID) }, 
            };
            // The callback stores the result in the local apiResult, which the Do step below reads
            // after the request enumerator finishes.
            var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.COMM_GET_EVENT_DATA, (result) => apiResult = result, options);

            // FromCoroutine emits once when the enumerator ends, so the Do body runs only after
            // the response callback has had its chance to fire.
            return Observable.FromCoroutine(() => api).Do(_ => {
                EventDataResponse responses = apiResult.getResult<EventDataResponse>("data");
                // If the payload is missing, every property keeps its earlier value, which is null
                // or zero on a fresh model.
                if (responses != null) {
                    this.EventName = responses.event_data.name;
                    this.StartDate = responses.event_data.start_date;
                    this.EndDate = responses.event_data.end_date;
                    this.CanPlay = responses.event_data.play;
                    this.NoticeText = responses.event_data.notice;

                    this.NextRewardScore = responses.score.next_reward_score;
                    this.Ranking = responses.score.ranking;
                    this.TotalScore = responses.score.total_score;

                    this.TitleAssetBundleUrl = responses.asset.title;
                    this.ManualAssetBundleUrl = responses.asset.manual;
                    this.ManualName = responses.asset.manual_name;

                    this.MaxCommLevel = responses.comm.max_comm_level;
                    this.CurrentCommLevel = responses.comm.comm_level;
                    this.BaseCommExp = responses.comm.base_comm_exp;
                    this.NextCommExp = responses.comm.next_comm_exp;
                    this.CurrentCommExp = responses.comm.comm_exp;

                    // These values go to static holders so that screens which only read the cache
                    // can use them without this model.
                    CacheInstance.ticketItemId = responses.event_data.ticket_id;
                    CacheInstance.backgroundAssetUrl = responses.asset.bg;
                    CacheInstance.characterAssetUrl = responses.asset.chara;
                    CacheInstance.talkmanualAssetUrl = responses.asset.talkmanual;
                    CacheInstance.maxCommunicationLevel = responses.comm.max_comm_level;
                    // The linked game's event id is written to the FlappyCircus cache, which is
                    // named in full here.
                    Torrenia.Fc.FlappyCircus.CacheInstance.eventId = responses.event_data.flappy_event_id;
                }

                // The subject exists only after OnUpdateEventDataAsObservable has been called;
                // until then no notification is sent.
                if (onUpdateEventData != null) onUpdateEventData.OnNext(Unit.Default);

            }).AsUnitObservable();
        }

        /// <summary>
        /// Fills RankingInfos and CurrentRanking, notifies ranking subscribers, then loads a card
        /// thumbnail for each ranked card before completing.
        /// </summary>
        public IObservable<Unit> FetchRankingData() {
            ApiResult apiResult = null;
            Dictionary<string, object> options = new Dictionary<string, object>() { 
                { "event_id", (int)Cache.getInstance().@get(DefsCache.CommunicationEvent.EVENT_ID) }, 
            };
            var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.COMM_GET_RANKING_DATA, (result) => apiResult = result, options);

            return Observable.FromCoroutine(() => api)
                .Do(_ => {
                    RankingDataResponse responses = apiResult.getResult<RankingDataResponse>("data");
                    if (responses != null) {
                        // Each server row becomes a RankingInfo, and the server's order is kept.
                        this.RankingInfos = responses.ranking_list.Select(x => new RankingInfo(x)).ToArray();
                        this.CurrentRanking = responses.ranking;
                    }

                    // Subscribers are notified before the thumbnails load, so they can show text
                    // first. The null check in the next step turns a missing ranking list into an
                    // empty id list.
                    if (onUpdateRankingData != null) onUpdateRankingData.OnNext(Unit.Default);
                })
                .SelectMany(_ => FetchRankingAssetBundles((RankingInfos ?? new RankingInfo[0]).Select(x => x.CardId).ToList()).ToObservable())
                .AsUnitObservable();
        }
        /// <summary>
        /// A single yield that waits until the card thumbnail manager has loaded the given ids.
        /// </summary>
        IEnumerator FetchRankingAssetBundles(List<int> cardIds) {
            // ランキングからカード画像を取得
            yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds, true).ToObservable().ToYieldInstruction();
        }

        /// <summary>
        /// Fills the three reward lists, notifies ranking subscribers, then loads thumbnails for
        /// the achievement rewards and afterwards for the ranking rewards. The two SelectMany steps
        /// run one after the other.
        /// </summary>
        public IObservable<Unit> FetchRewardData() {
            ApiResult apiResult = null;
            Dictionary<string, object> options = new Dictionary<string, object>() { 
                { "event_id", (int)Cache.getInstance().@get(DefsCache.CommunicationEvent.EVENT_ID) }, 
            };
            var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.COMM_GET_REWARD_DATA, (result) => apiResult = result, options);

            return Observable
                .FromCoroutine(() => api)
                .Do(_ => {
                    RewardDataResponse responses = apiResult.getResult<RewardDataResponse>("data");
                    if (responses != null) {
                        // OrderBy is stable. For a bool IsGet it puts false groups before true
                        // ones and keeps the server order within each group.
                        this.AchieveRewardInfos = responses.achievement_reward_list.Select(x => new RewardGroupInfo(x)).OrderBy(x => x.IsGet).ToArray();
                        this.RankingRewardInfos = responses.ranking_reward_list.Select(x => new RewardGroupInfo(x)).ToArray();
                        this.LevelupRewardInfos = responses.levelup_reward_list.Select(x => new RewardGroupInfo(x)).ToArray();
                    }

                    if (onUpdateRankingData != null) onUpdateRankingData.OnNext(Unit.Default);
                })
                .SelectMany(_ => FetchRewardAssetBundles((AchieveRewardInfos ?? new RewardGroupInfo[0]).SelectMany(x => x.Rewards).ToArray()).ToObservable())
                .SelectMany(_ => FetchRewardAssetBundles((RankingRewardInfos ?? new RewardGroupInfo[0]).SelectMany(x => x.Rewards).ToArray()).ToObservable())
                .AsUnitObservable();
        }

        /// <summary>
        /// Loads card thumbnails, then item images, for the given rewards. Reward types other than
        /// Card and Item are skipped.
        /// </summary>
        IEnumerator FetchRewardAssetBundles(RewardItemInfo[] rewardItemInfos) {
            // Card
            var cardIds = rewardItemInfos.Where(x => x.Type == ItemType.Card).Select(x => x.ItemId).Distinct().ToList();

            yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds, true).ToObservable().ToYieldInstruction();

            // Item
            var itemIds = rewardItemInfos.Where(x => x.Type == ItemType.Item).Select(x => x.ItemId).Distinct().ToList();
            yield return CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIds, true).ToObservable().ToYieldInstruction();

        }

        #endregion
        #endregion

        #region Observable

        /// <summary>
        /// Subjects are created lazily by the accessors below; the Fetch methods check for null
        /// before calling OnNext.
        /// </summary>
        Subject<Unit> onUpdateEventData;
        public IObservable<Unit> OnUpdateEventDataAsObservable() {
            return onUpdateEventData ?? (onUpdateEventData = new Subject<Unit>());
        }

        Subject<Unit> onUpdateRankingData;
        public IObservable<Unit> OnUpdateRankingDataAsObservable() {
            return onUpdateRankingData ?? (onUpdateRankingData = new Subject<Unit>());
        }

        #endregion
    }
}
