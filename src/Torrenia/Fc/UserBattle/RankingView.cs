/*
 * Holds the user-battle screen's view model and the Command that fills it from the server.
 * SetViewModel must be called before any other Command use. FetchUserBattleTopInfo fills the rule
 * text, event banner, deck character data and topModel. FetchUserBattleRankingInfo sends the
 * current type, offset and limit, builds UserBattleRankingInfo rows and preloads their card
 * thumbnails. ChangeTab and ChangeRankingRange only set what the next ranking fetch sends, and the
 * small classes are the shapes of the response fields read by key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torrenia.Fc.UserBattle
{
	using Extensions;

	/// <summary>
	/// Shape of the ranking_info response field. M's values become topModel's Mounthly* properties
	/// and W's values become the Weekly* ones.
	/// </summary>
	public class RankingInfo 
	{
		public RankingInfoDate M;
		public RankingInfoDate W;
		public int season_bonus_id = 0;
		public string season_bonus_text = string.Empty;
		
	}

	public class RankingInfoDate {
		public int ranking = 0;
		public string end_time = string.Empty;
		public int point = 0;
	}

	public class EventInfo
	{
		public int event_id = 0;
		public string banner_path = string.Empty;
	}

	public class NoticeItem
	{
		public string body = string.Empty;
		public string title = string.Empty;
	}

	public class UserBattleViewModel
	{
		/// <summary>
		/// Field initializers run before this body, so the defaults are offset 0 (DefaultOffset is
		/// never assigned) and limit 50, with the weekly tab selected.
		/// </summary>
		public UserBattleViewModel()
		{
			cmd = new Command();
			CurrentType = RankingType.Weekly;
			CurrentRankingOffset = DefaultOffset;
			CurrentRankingLimit = DefaultLimit;
		}

		public class RankInfo
		{
			public int rank_id;
			public int rank_pt = 0;
			public int reward_num = 0;
			public int need_pt = 0;
			public string reward_name = string.Empty;
		}

		public class RankingUserInfo
		{
			public int rank = 0;
			public int level = 0;
			public int point = 0;
			public int ranking = 0;
			public CardInfo leader_card;
			public string nickname = string.Empty;
		}

		public class CardInfo
		{
			public int card_id = 0;
			public int limit_break_cnt = 0;
			public int character_id = 0;
			public string sdchara_asset_url = string.Empty;
		}

		public class RangeInfo
		{
			public string name = string.Empty;
			public ParamItem param_list;
		}

		public class ParamItem
		{
			public int lim = 0;
			public int ofs = 0;
			public string type = string.Empty;
		}

		/// <summary>
		/// Command reads and writes vm, so SetViewModel must come before any other member.
		/// UserBattle.openScene calls it right after constructing the view model.
		/// </summary>
		public class Command
		{
			private UserBattleViewModel vm;
			private List<UserBattleRankingInfo> rankingInfos;

			public UserBattleTopModel topModel;

			public void ChangeTab(RankingType type)
			{
				vm.CurrentType = type;
			}

			public void ChangeRankingRange(int ofs, int lim)
			{
				vm.CurrentRankingOffset = ofs;
				vm.CurrentRankingLimit = lim;
			}

			public void SetViewModel(UserBattleViewModel viewModel)
			{
				vm = viewModel;
			}

			/// <summary>
			/// A successful response overwrites RuleInfos, the event fields, the deck lists and
			/// topModel. On failure they keep their previous values, so topModel stays null after a
			/// first failure. The callback runs either way.
			/// </summary>
			public IEnumerator FetchUserBattleTopInfo(Action callback = null)
			{
				ApiResult request = null;
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_BATTLE_INFO, x => request = x);
				if (request._isSuccess)
				{
					var responses = request.getResult<RankInfo>("rank_info");
					var rankingResponses = request.getResult<RankingInfo>("ranking_info");
					var deckInfo = request.getResult<CardInfo[]>("deck_info");
					vm.RuleInfos = request.getResult<NoticeItem[]>("notice_text");
					// event_info is optional: when the key is absent, the banner URL is emptied
					// and id 0 is stored instead of reading the object.
					if (JsonObject.GetJsonDicForKey(request._data, "event_info") == null)
					{
						vm.EventImageUrl = string.Empty;
						vm.EventId = 0;
					}
					else
					{
						var eventInfo = request.getResult<EventInfo>("event_info");
						vm.EventImageUrl = eventInfo.banner_path;
						vm.EventId = eventInfo.event_id;
					}
					// Both lists follow deck_info order, so index i in each refers to the same
					// card.
					vm.DechCharacterIds = deckInfo.Select(item => item.character_id).ToList();
					vm.SdCharacterUrl = deckInfo.Select(url => url.sdchara_asset_url).ToList();
					vm.cmd.topModel = new UserBattleTopModel(
						rankingResponses.M.ranking,
						rankingResponses.W.ranking,
						rankingResponses.M.end_time,
						rankingResponses.W.end_time,
						responses.rank_id,
						responses.rank_pt,
						responses.reward_name,
						responses.reward_num,
						deckInfo.Select(x => x.card_id).ToArray(),
						responses.need_pt,
						rankingResponses.season_bonus_text,
						JsonObject.GetIntegerForKey(request._data, "use_bp")
					);
				}

				if (callback != null) { callback(); }
			}

			/// <summary>
			/// callback is invoked without a null check, so it must be supplied. The loading
			/// indicator ends only after the thumbnails load and the callback returns.
			/// </summary>
			public IEnumerator FetchUserBattleRankingInfo(Action callback)
			{
				var result = new List<UserBattleRankingInfo>();

				var _objLoading = SingletonMonoBehaviour<Loading>.Instance;
				_objLoading._getApiLoading.startLoading();

				ApiResult request = null;

				// Values are sent as strings; with the defaults this is ofs "0" and lim "50" plus
				// the weekly type's label.
				var param = new Dictionary<string, object> 
				{ 
					{"type", vm.CurrentType.ToLabelName()},
					{"ofs", vm.CurrentRankingOffset.ToString()},
					{"lim", vm.CurrentRankingLimit.ToString()}
				};
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RANKING_LIST, x => request = x, param);

				if (request._isSuccess)
				{
					var responses = request.getResult<RankingUserInfo[]>("ranking_list");

					vm.RankingRangeList = request.getResult<RangeInfo[]>("range_list");
					vm.MyRanking = request.getResult<int>("ranking");
					foreach (var response in responses)
					{
						// An entry with no leader_card is kept with card id 0.
						var rankingInfo = new UserBattleRankingInfo(response.ranking, response.nickname, response.level, response.rank, response.point, response.leader_card != null ? response.leader_card.card_id : 0);
						result.Add(rankingInfo);
					}
				}

				// On failure result is empty, so the thumbnail load still runs with no ids and
				// GetUserRankingInfo returns an empty list.
				rankingInfos = result;
				yield return FetchAssetBundles();

				callback();

				_objLoading._getApiLoading.endLoading();
			}

			/// <summary>
			/// Distinct makes one load per card even when several rows share a leader card,
			/// including the id 0 used for rows without one.
			/// </summary>
			private IEnumerator FetchAssetBundles()
			{
				var cardIds = rankingInfos
					.Select(x => x.DeckCardId)
					.Distinct()
					.ToList();
				yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds);
			}

			/// <summary>
			/// Returns null until the first FetchUserBattleRankingInfo reaches its assignment.
			/// </summary>
			public List<UserBattleRankingInfo> GetUserRankingInfo()
			{
				return rankingInfos;
			}
		}

		public Command cmd { get; private set; }
		private int DefaultOffset;
		private int DefaultLimit = 50;
		public int CurrentRankingOffset { get; private set; }
		public int CurrentRankingLimit { get; private set; }
		public RankingType CurrentType { get; private set; }
		public RangeInfo[] RankingRangeList { get; private set; }
		public int MyRanking { get; private set; }
		public string EventImageUrl { get; private set; }		
		public int EventId { get; private set; }
		public NoticeItem[] RuleInfos { get; private set; }
		public List<int> DechCharacterIds { get; private set; }
		public List<string> SdCharacterUrl { get; private set; }

	}
}
