/*
 * Fetches the board-game sheet from the server and turns the raw response into SugorokuInfo. That
 * object holds the list of squares, the sheet's title and asset URLs, and the next prize with its
 * remaining square count. The sugoroku id and any earlier play result come from the shared Cache.
 * Initialize must run first, since the cached result it reads decides whether the request carries
 * is_exe and whether a reward popup is due. FetchBoardGameInfo stores the latest info in
 * BoardGameInfo and also pushes it to anyone who subscribed earlier through
 * OnFetchBoardGameInfoAsObservable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System.Linq;

namespace Torrenia.Fc.BoardGameGacha
{
	public class BoardGameGachaModel : Extensions.LifetimeDisposable
	{
		/// <summary>
		/// Holds the running request coroutine; it is cleared once its result has been read.
		/// </summary>
		private IEnumerator api;

		/// <summary>
		/// Created only on the first call to OnFetchBoardGameInfoAsObservable; until then fetched
		/// results are not broadcast.
		/// </summary>
		private Subject<SugorokuInfo> onFetchBoardGameInfo;

		#region Response
		/// <summary>
		/// Property names match the keys found under data in the server response.
		/// </summary>
		class SugorokuInfoResponse
		{
			public GridListInfoResponse[] sugoroku_grid_list { get; private set; }
			public SugorokuSheetInfoResponse sugoroku_sheet_info { get; private set; }
			public SugorokuNextGridDataResponse sugoroku_next_grid_data { get; private set; }
		}

		public class GridListInfoResponse
		{
			public int category { get; private set; }
			public int grid_cnt { get; private set; }
			public bool is_get { get; private set; }
			public bool is_position { get; private set; }
			public int item_id { get; private set; }
			public string item_type { get; private set; }
		}

		public class SugorokuSheetInfoResponse
		{
			public int character_id { get; private set; }
			public string common_asset_url { get; private set; }
			public string sheet_asset_url { get; private set; }
			public string title { get; private set; }
		}

		public class SugorokuNextGridDataResponse
		{
			public int item_id { get; private set; }
			public string item_type { get; private set; }
			public int next_cnt { get; private set; }
		}
		#endregion

		public enum GridCategory
		{
			None = 0,
			Start = 1,
			Small = 2,
			Normal = 3,
			Rare = 4,
			Goal = 99
		}

		public class SugorokuInfo
		{
			public SugorokuInfo(GridListInfos[] gridListInfos, SugorokuSheetInfoResponse sheetInfo, SugorokuNextGridDataResponse nextGridData)
			{
				GridListInfos = gridListInfos;
				SheetInfo = new SugorokuSheetInfo(sheetInfo);
				NextGridData = new SugorokuNextGridData(nextGridData);
			}

			public GridListInfos[] GridListInfos { get; set; }
			public SugorokuSheetInfo SheetInfo { get; set; }
			public SugorokuNextGridData NextGridData { get; set; }
		}

		public class GridListInfos
		{
			public GridListInfos(int category, int gridCnt, bool isGet, bool isPosition, string item_type, int item_id)
			{
				// The server's number is cast without a check, so a value not listed in
				// GridCategory is kept as an unnamed enum value.
				Category = (GridCategory)category;
				GridCnt = gridCnt;
				IsGet = isGet;
				IsPosition = isPosition;
				Item = new ItemInfo(item_type, item_id);
			}

			public GridCategory Category { get; set; }
			public int GridCnt { get; set; }
			public bool IsGet { get; set; }
			public bool IsPosition { get; set; }
			public ItemInfo Item { get; set; }
		}

		public class SugorokuSheetInfo
		{
			public SugorokuSheetInfo(SugorokuSheetInfoResponse response)
			{
				CharacterId = response.character_id;
				CommonAssetUrl = response.common_asset_url;
				SheetAssetUrl = response.sheet_asset_url;
				Title = response.title;
			}

			public int CharacterId { get; set; }
			public string CommonAssetUrl { get; set; }
			public string SheetAssetUrl { get; set; }
			public string Title { get; set; }
		}

		public class SugorokuNextGridData
		{
			public SugorokuNextGridData(SugorokuNextGridDataResponse response)
			{
				Item = new ItemInfo(response.item_type, response.item_id);
				NextCnt = response.next_cnt;
			}

			public ItemInfo Item { get; set; }
			public int NextCnt { get; private set; } //次のバナー更新までにかかるマス数 
		}

		private IObservable<SugorokuInfo> FetchSugorokuSheetInfo()
		{
			ApiResult apiResult = null;
			var body = new Dictionary<string, object>();
			// When the cache has no entry, Convert.ToInt32 of null gives 0, so the request is sent
			// with id 0.
			int sugorokuId = Convert.ToInt32(Cache.getInstance().get(DefsCache.BoardGame.SUGOROKU_ID));

			// With a cached result from a previous play, the request also sends is_exe = 1;
			// otherwise only the id is sent.
			if (ResultInfo != null)
			{
				body.Add("sugoroku_id", sugorokuId);
				body.Add("is_exe", 1);
			}
			else
			{
				body.Add("sugoroku_id", sugorokuId);
			}

			// The callback stores the result in apiResult when the request finishes, and the
			// Select below reads it from there.
			api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SUGOROKU_INFO, result => { apiResult = result; }, body);
			// FromCoroutine runs the request when subscribed and emits once it has finished.
			return Observable.FromCoroutine(() => api)
				.Select(_ =>
				{
					var response = apiResult.getResult<SugorokuInfoResponse>("data");
					// If data is missing, BoardGameInfo is left unchanged, so the previous sheet
					// is returned, or null on the first fetch.
					if (response != null)
					{
						var gridListInfos = response.sugoroku_grid_list
						.Select(x => new GridListInfos(x.category, x.grid_cnt, x.is_get, x.is_position, x.item_type, x.item_id)).ToArray();

						// Grid entries keep the server's order, so index 0 of GridListInfos is the
						// first entry of sugoroku_grid_list.
						BoardGameInfo = new SugorokuInfo(gridListInfos, response.sugoroku_sheet_info, response.sugoroku_next_grid_data);
					}

					return BoardGameInfo;
				})
				.Do(_ => api = null);
		}

		public SugorokuInfo BoardGameInfo { get; private set; }

		public BoardGameModel.SugorokuGachaResultInfo ResultInfo { get; private set; }

		/// <summary>
		/// 報酬を受け取ったかどうか
		/// </summary>
		public bool isGetReward { get; private set; }

		public void Initialize()
		{
			// The as cast gives null when the entry is absent or of another type, and that is
			// treated as no previous result.
			ResultInfo = Cache.getInstance().get(DefsCache.BoardGame.SUGOROKU_RESULT) as BoardGameModel.SugorokuGachaResultInfo;
			if (ResultInfo != null)
			{
				// isGetReward becomes true only when there is at least one popup entry; with an
				// empty list it keeps its prior value, which is false on a new model.
				if (ResultInfo.PopupList.Count() > 0)
				{
					isGetReward = true;
				}
			}
			else
			{
				isGetReward = false;
			}
		}

		/// <summary>
		/// ボードゲーム情報の取得し、購読できるようにする
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchBoardGameInfo()
		{
			// The info is already stored in BoardGameInfo during the fetch, so callers that only
			// wait for this Unit read it from there afterwards.
			return FetchSugorokuSheetInfo()
				.Do(x =>
				{
					if (onFetchBoardGameInfo != null)
					{
						onFetchBoardGameInfo.OnNext(x);
					}
				})
				.AsUnitObservable();
		}

		/// <summary>
		/// ボードゲーム情報の取得を購読
		/// </summary>
		/// <returns></returns>
		public IObservable<SugorokuInfo> OnFetchBoardGameInfoAsObservable()
		{
			// The subject is created once, and repeated calls return the same instance.
			return onFetchBoardGameInfo ?? (onFetchBoardGameInfo = new Subject<SugorokuInfo>());
		}
	}
}
