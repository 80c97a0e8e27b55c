using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

namespace Torrenia.Fc.UserBattle
{
	using UniRx;
	using Extensions;

	/// <summary>
	/// The ranking reward tiers of the user battle: monthly tiers first, then weekly ones.
	/// </summary>
	public class BattleRewardModel : LifetimeDisposable
	{
		private BattleRewardInfo[] rewardInfos = new BattleRewardInfo[0];

		public IObservable<Unit> FetchBattleRewardInfos()
		{
			return Observable.FromCoroutine(FetchBattleRewardInfosInternal);
		}

		/// <summary>
		/// A failed request leaves an empty array, never null.
		/// </summary>
		private IEnumerator FetchBattleRewardInfosInternal()
		{
			List<BattleRewardInfo> result = new List<BattleRewardInfo>();
			ApiResult request = null;
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RANKING_REWARD_LIST, x => request = x);

			if (request._isSuccess)
			{
				var responses = request.getResult<RewardPopup.FetchBattleRewardResponse>("ranking_info");
				result.AddRange(responses.m.reward_list.Select(f => CreateInfo(RewardType.Mounthly, f)));
				result.AddRange(responses.w.reward_list.Select(f => CreateInfo(RewardType.Weekly, f)));
			}

			rewardInfos = result.ToArray();
		}

		private static BattleRewardInfo CreateInfo(RewardType type, RewardPopup.FetchBattleRewardResponse.RewardInfomation f)
		{
			var itemList = f.reward.Select(s => new BattleRewardInfo.BattleRewardItemInfo(s.reward_type, s.reward_id, s.reward_name, s.reward_num));
			return new BattleRewardInfo(type, f.rank_max, f.rank_min, itemList.ToArray());
		}

		public void Initialize()
		{

		}
	}
}
