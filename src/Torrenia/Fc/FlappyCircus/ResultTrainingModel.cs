/*
 * Sends the finished run's cached results to the server and turns the event response into the
 * ticket state, score summary and reward list that the result views read. RequestResultInfo builds
 * the request and runs the API coroutine. It then maps the response into the public properties and
 * preloads card and item thumbnail bundles for every reward, completing as a single Unit. The
 * properties keep their defaults until that observable finishes, so views must read them only
 * after it completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using UniRx;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultTrainingModel
    {
        public ResultTrainingModel()
        {
        }

        public IObservable<UniRx.Unit> RequestResultInfo()
        {
            // Filled by the API callback; the Select below reads it after the coroutine ends,
            // which relies on the callback having run by then.
            ApiResult result = null;

            // The coin arrays are read at indexes 0 through 5, so get_coins and create_coins must
            // hold at least six entries; the current frame count is sent as tran_id.
            var param = new Dictionary<string, object>
            {
                {"event_id", CacheInstance.eventId},
                {"tran_id", Time.frameCount},
                {"game_id", CacheInstance.gameId},
                {"play_time", CacheInstance.play_time},
                {"distance", CacheInstance.distance},
                {"coin1",CacheInstance.get_coins[0]},
                {"coin2",CacheInstance.get_coins[1]},
                {"coin3",CacheInstance.get_coins[2]},
                {"coin4",CacheInstance.get_coins[3]},
                {"coin5",CacheInstance.get_coins[4]},
                {"coin6",CacheInstance.get_coins[5]},
                {"create_coin1",CacheInstance.create_coins[0]},
                {"create_coin2",CacheInstance.create_coins[1]},
                {"create_coin3",CacheInstance.create_coins[2]},
                {"create_coin4",CacheInstance.create_coins[3]},
                {"create_coin5",CacheInstance.create_coins[4]},
                {"create_coin6",CacheInstance.create_coins[5]},
                {"hash1",CacheInstance.game_edit_hash},
                {"hash2",CacheInstance.player_edit_hash}
            };

            // The returned enumerator is only stepped by FromCoroutine below, so callers must
            // subscribe to the returned observable for the request coroutine to run.
            var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.FLAPPY_SET_RESULT, r => result = r, param);

            return UniRx.Observable
                .FromCoroutine(() => api)
                .Select(_ =>
                {
                    // Everything under the response's event key is mapped into the model's
                    // properties in this block.
                    var response = result.getResult<EventInfoResponse>("event");

                    CanPlay = response.play;
                    TicketItemId = response.ticket_item_id;
                    TicketNum = response.ticket_num;
                    UseTicketNum = response.use_ticket_num;

                    ResultInfo = new ResultInfo()
                    {
                        Distance = response.distance,
                        HighScore = response.hiscore,
                        Bonus = response.bonus_score,
                        Score = response.score,
                    };

                    // Each server reward tier becomes one ResultRewardInfo whose Items wrap that
                    // tier's reward entries. An empty reward_list gives an empty array, which
                    // ResultTrainingView treats as no rewards.
                    RewardInfos = response.reward_list.Select(x => new ResultRewardInfo()
                    {
                        Description = x.score_name,
                        Title = x.score_title,
                        Items = x.reward.Select(y => new RewardItemInfo(y)).ToArray()
                    }).ToArray();

                    // Returning the array hands it to FetchAssetBundles, so the thumbnails are
                    // cached before the returned observable completes.
                    return RewardInfos;
                })
                .SelectMany(x => UniRx.Observable.ToObservable(FetchAssetBundles(x)))
                .AsUnitObservable()
                ;
        }

        /// <summary>
        /// Loads card thumbnails first and item thumbnails second for all reward items. Ids are
        /// deduplicated, so a card given by two tiers is loaded once. Each load is wrapped as an
        /// observable yield so that this coroutine waits for it.
        /// </summary>
        private IEnumerator FetchAssetBundles(ResultRewardInfo[] rewardInfos)
        {
            // カードサムネ用アセットバンドル
            var cardIds = rewardInfos.SelectMany(x => x.Items).Where(x => x.Type == RewardItemInfo.ItemType.Card).Select(x => x.ItemId).Distinct().ToList();
            yield return UniRx.Observable.FromCoroutine(() => CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds, true)).ToYieldInstruction();

            // アイテムサムネ用アセットバンドル
            var itemIds = rewardInfos.SelectMany(x => x.Items).Where(x => x.Type == RewardItemInfo.ItemType.Item).Select(x => x.ItemId).Distinct().ToList();
            yield return UniRx.Observable.FromCoroutine(() => CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIds, true)).ToYieldInstruction();
        }

        public int TicketItemId
        {
            get;
            private set;
        }

        public int TicketNum
        {
            get;
            private set;
        }

        /// <summary>
        /// Tickets that one retry consumes; RetryConfirmView shows TicketNum minus this value as
        /// the count left.
        /// </summary>
        public int UseTicketNum
        {
            get;
            private set;
        }

        /// <summary>
        /// Mirrors the response's play flag; ResultButtonView combines it with the ticket counts to
        /// enable retry.
        /// </summary>
        public bool CanPlay
        {
            get;
            private set;
        }

        public ResultInfo ResultInfo
        {
            get;
            private set;
        }

        public ResultRewardInfo[] RewardInfos
        {
            get;
            private set;
        }

        /// <summary>
        /// Empty; the scene still calls it before any request.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// 報酬情報
        /// </summary>
        public class RewardInfoResponse
        {
            /// <summary>ゲームスコアに応じた報酬領域の名称</summary>
            public string score_name
            { get; private set; }
            /// <summary>ゲームスコアに応じて物理報酬領域で表示する名称</summary>
            public string score_title
            { get; private set; }
            /// <summary>ゲームスコアに応じた報酬物リスト</summary>
            public RewardItemInfo.Response[] reward
            { get; private set; }
        }

        /// <summary>
        /// イベント情報レスポンス
        /// </summary>
        private class EventInfoResponse
        {
            /// <summary> 飛距離 </summary>
            public int distance
            { get; private set; }
            /// <summary> 報酬ポイント </summary>
            public int bonus_score
            { get; private set; }
            /// <summary> ゲームスコア </summary>
            public int score
            { get; private set; }
            /// <summary> ハイスコア </summary>
            public int hiscore
            { get; private set; }
            /// <summary> 順位 </summary>
            public int ranking
            { get; private set; }
            /// <summary> 所持ポイント </summary>
            public int total_score
            { get; private set; }
            /// <summary>チケットID</summary>
            public int ticket_item_id
            { get; private set; }
            /// <summary> 所持数 </summary>
            public int ticket_num
            { get; private set; }
            /// <summary> 消費数 </summary>
            public int use_ticket_num
            { get; private set; }
            /// <summary> プレイ可能かどうか </summary>
            public bool play
            { get; private set; }
            /// <summary>報酬リスト</summary>
            public RewardInfoResponse[] reward_list
            { get; private set; }
        }
    }
}
