/*
 * Loads the rank reward list from the server and keeps it as UserRankDetailInfo entries, each with
 * its needed points and its rewards as ItemInfo amount and name pairs. FetchUserRankListInfos runs
 * the request coroutine, stores the result, raises the update event if a subscriber exists, and
 * completes. GetUserRankDetailInfos then serves the stored entries sorted by UserRank, highest
 * first.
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

	public class UserRankDetailModel : LifetimeDisposable
	{
		private Subject<UserRankDetailInfo[]> onUpdateRankDetail;

		/// <summary>
		/// Shape of one rank_list element, whose reward items are converted into ItemInfo.
		/// </summary>
		public class FetchUserRankListResponse
		{
			public class RankListItem
			{
				public int num = 0;
				public string name = string.Empty;
			}

			public int need_pt = 0;
			public int rank_id = 0;
			public RankListItem[] reward;
		}

		private UserRankDetailInfo[] rankDetailInfos;

		public IObservable<Unit> FetchUserRankListInfos()
		{
			return Observable
				.FromCoroutine<UserRankDetailInfo[]>(observer => FetchUserRankListInfosInternal(observer))
				.AsUnitObservable();
		}

		private IEnumerator FetchUserRankListInfosInternal(IObserver<UserRankDetailInfo[]> observer)
		{
			List<UserRankDetailInfo> result = new List<UserRankDetailInfo>();
			ApiResult request = null;
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RANK_REWARD_LIST, x => request = x);

			if (request._isSuccess)
			{
				var responses = request.getResult<FetchUserRankListResponse[]>("rank_list");
				foreach (var response in responses)
				{
					// Entries with rank_id 1 are left out of the detail list.
					if (response.rank_id == 1)
					{
						continue;
					}
					// reward is read with Select, so every kept entry must carry a reward array.
					var rankListInfo = new UserRankDetailInfo(response.rank_id, response.need_pt, response.reward.Select(x => new ItemInfo(x.num, x.name)).ToArray());
					result.Add(rankListInfo);
				}
			}

			// On a failed request the stored array is empty rather than unset.
			rankDetailInfos = result.ToArray();
			if (onUpdateRankDetail != null)
			{
				onUpdateRankDetail.OnNext(rankDetailInfos);
			}
			observer.OnNext(rankDetailInfos);
			observer.OnCompleted();
		}

		public void Initialize()
		{

		}

		/// <summary>
		/// Sorts a fresh copy on each call, so entries with UserRank 2, 5 and 3 come back as 5, 3,
		/// 2. It needs a finished fetch first.
		/// </summary>
		public UserRankDetailInfo[] GetUserRankDetailInfos()
		{
			return rankDetailInfos.OrderByDescending(x => x.UserRank).ToArray();
		}

		public IObservable<UserRankDetailInfo[]> OnUpdateRankDetailAsObservable()
		{
			return onUpdateRankDetail ?? (onUpdateRankDetail = new Subject<UserRankDetailInfo[]>());
		}
	}

	public class ItemInfo
	{
		public ItemInfo(int amount, string name)
		{
			Amount = amount;
			Name = name;
		}

		public int Amount { get; private set; }
		public string Name { get; private set; }
	}

}
