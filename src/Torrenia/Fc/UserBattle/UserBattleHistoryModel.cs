/*
 * Fetches the player's battle history and serves it filtered by the selected tab.
 * FetchBattleHistoryInfos runs the request coroutine, stores attack and defence entries in one
 * array and raises the update event. It then loads thumbnails for the distinct opponent leader
 * cards, and the returned observable completes after that load. UpdateHistoryType changes which
 * entries GetBattleHistoryInfos returns and announces the new type. Both events are lazily created
 * subjects, so notifications made before anyone subscribes are dropped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.UserBattle
{
	using UniRx;
	using Extensions;

	public class UserBattleHistoryModel : LifetimeDisposable 
	{
		private Subject<BattleHistoryInfo[]> onUpdateHistory;
		private Subject<HistoryType> onUpdateHistoryType;

		private BattleHistoryInfo[] historyInfos;
		/// <summary>
		/// Starts at Battle, and Initialize resets it to Battle.
		/// </summary>
		private HistoryType historyType = HistoryType.Battle;

		public HistoryType CurrentHistoryType { get { return historyType; } }

		public IObservable<Unit> FetchBattleHistoryInfos()
		{
			return Observable
				.FromCoroutine<BattleHistoryInfo[]>(observer => FetchBattleHistoryInfosInternal(observer))
				.SelectMany(_ => Observable.FromCoroutine(() =>
					FetchAssetBundles()))
				.AsUnitObservable();
		}

		/// <summary>
		/// A failed request stores an empty array and still emits and completes, so the chained
		/// thumbnail load runs with no ids.
		/// </summary>
		private IEnumerator FetchBattleHistoryInfosInternal(IObserver<BattleHistoryInfo[]> observer)
		{
			ApiResult request = null;
			Dictionary<string, object> param = new Dictionary<string, object>();
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_BATTLE_HISTORY, x => request = x, param);

			List<BattleHistoryInfo> historyList = new List<BattleHistoryInfo>();
			if (request._isSuccess)
			{
				var resultJson = JsonObject.GetJsonDicForKey(request._data, "battle_log");
				var attackResult = JsonObject.GetListJsonDicForKey(resultJson, "attack");
				var defenseResult = JsonObject.GetListJsonDicForKey(resultJson, "defense");

				if (attackResult != null)
				{
					attackResult.ForEach(f =>
					{
						historyList.Add(ParseJsonToInfo(f, HistoryType.Battle));
					});
				}

				if (defenseResult != null)
				{
					defenseResult.ForEach(f =>
					{
						historyList.Add(ParseJsonToInfo(f, HistoryType.Defence));
					});
				}
			}

			historyInfos = historyList.ToArray();
			if (onUpdateHistory != null)
			{
				// Subscribers hear about the new data here, before the thumbnail load chained in
				// FetchBattleHistoryInfos starts.
				onUpdateHistory.OnNext(historyInfos);
			}
			observer.OnNext(historyInfos);
			observer.OnCompleted();
		}

		/// <summary>
		/// enemy_info is looked up again for each field, and card_id comes from
		/// enemy_info.leader_card. battle_result is kept as the raw integer, and create_time is
		/// converted to DateTime? by CommonConvert.
		/// </summary>
		private BattleHistoryInfo ParseJsonToInfo(Dictionary<string, object> json, HistoryType type)
		{
			var name = JsonObject.GetStringForKey(JsonObject.GetJsonDicForKey(json, "enemy_info"), "name");
			var level = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(json, "enemy_info"), "level");
			var rank = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(json, "enemy_info"), "rank");
			var enemyCardId = JsonObject.GetIntegerForKey(JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(json, "enemy_info"), "leader_card"), "card_id");
			var getPoint = JsonObject.GetIntegerForKey(json, "get_pt");
			var dateTime = CommonConvert.getConvertDateTimeFromString(JsonObject.GetStringForKey(json, "create_time"));
			var battleResult = JsonObject.GetIntegerForKey(json, "battle_result");
			return new BattleHistoryInfo(type, name, level, rank, getPoint, enemyCardId,battleResult, dateTime);
		}

		private IEnumerator FetchAssetBundles()
		{
			var cardIds = historyInfos
				.Select(x => x.ReaderCardId)
				.Distinct()
				.ToList();
			yield return Observable
				.FromCoroutine(() => CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds))
				.ToYieldInstruction();
		}

		public void Initialize()
		{
			historyType = HistoryType.Battle;
		}

		/// <summary>
		/// Needs a completed fetch, since historyInfos is unset before one. For example, with three
		/// attack and two defence entries and the Defence tab selected, the two defence entries
		/// come back in fetch order.
		/// </summary>
		public BattleHistoryInfo[] GetBattleHistoryInfos()
		{
			return historyInfos.Where(x => x.HistoryType == CurrentHistoryType).ToArray();
		}

		/// <summary>
		/// The field is set before notifying, so a subscriber that calls GetBattleHistoryInfos
		/// already sees the new filter.
		/// </summary>
		public void UpdateHistoryType(HistoryType selection)
		{
			historyType = selection;
			if (onUpdateHistoryType != null)
			{
				onUpdateHistoryType.OnNext(selection);
			}
		}

		public IObservable<HistoryType> OnUpdateHistoryTypeAsObservable()
		{
			return onUpdateHistoryType ?? (onUpdateHistoryType = new Subject<HistoryType>());
		}

		public IObservable<BattleHistoryInfo[]> OnUpdateHistoryAsObservable()
		{
			return onUpdateHistory ?? (onUpdateHistory = new Subject<BattleHistoryInfo[]>());
		}
	}
}
