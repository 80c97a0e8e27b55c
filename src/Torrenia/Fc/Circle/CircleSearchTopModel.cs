/*
 * Holds the state behind the circle search screen: which tab and list are selected, the last
 * fetched circle entries, and two button sprites. It announces changes through UniRx subjects.
 * Each fetch runs as a coroutine wrapped in an observable. A fetch requests an API, rebuilds
 * _searchCircleInfo from the returned circle list, waits for card thumbnails of every entry, then
 * emits the current list status on the show-type stream. Views get streams through the
 * AsObservable methods, which create each subject on first request. Every OnNext call is skipped
 * while its subject is still null, so events fired before anyone subscribes are lost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Circle
{
	public class CircleSearchTopModel
	{
		/// <summary>
		/// Starts false. The first recruitment fetch sets it, so later fetches send the chosen
		/// policy type instead of the unfiltered request, unless the policy is Recommended.
		/// </summary>
		private bool _isInitializeFetchCircleInfos;
		
		/// <summary>
		/// changeViewType casts these values by number to SearchCircleInfo.CircleInfoStatus, so
		/// their numbers must match the list statuses they stand for. Create opens the creation
		/// panel instead of a list.
		/// </summary>
		public enum ViewStatus
		{ 
			Recruitment = 0,
			Solicitation = 1,
			Application = 2,
			
			Create = 100
		}

		/// <summary>
		/// Display labels for each search policy, keyed by SearchType; static, so one table is
		/// shared by every instance.
		/// </summary>
		public static readonly Dictionary<SearchType, string> _searchTypeLabelList = new Dictionary<SearchType, string>()
		{
			{ SearchType.Recommended, "おすすめ"},
			{ SearchType.None, "指定なし"},
			{ SearchType.Beginner, "初心者歓迎"},
			{ SearchType.HeavyBilling, "上位目標"},
			{ SearchType.Comfortably, "まったり" },
			{ SearchType.Seriously, "がっつり" }
		};
		
		/// <summary>
		/// Entries from the most recent fetch, rejected ones included. Null until the first fetch
		/// finishes, so GetSearchCircleInfos and the card-id list need a completed fetch first.
		/// </summary>
		private SearchCircleInfo[] _searchCircleInfo;

		/// <summary>
		/// Each subject stays null until its matching AsObservable method creates it.
		/// </summary>
		private Subject<ViewStatus> _onChangeViewType;
		private Subject<ViewStatus> _onChangeCircleView;
		private Subject<ViewStatus> _onChangeAllRejectionButton;
		private Subject<int> _onChangeCircleSearch;
		private Subject<SearchCircleInfo.CircleInfoStatus> _onChangeShowType;
		private Subject<ConfirmationCirclePopUpInfo> _onOpenConfirmationCirclePopUp;
		private Subject<int> _onOpenCircleInformationPopUp;
		private Subject<ConfirmationExecutionPopupModel> _onOpenConfirmationExecutionPopup;

		private CircleSearchPopupModel _circleSearchPopupModel;

		/// <summary>
		/// _viewStatus is the selected tab, including Create. _isShowCircleList is the list kind
		/// that fetches and filtering use; only changeViewType and changeSearchType change it.
		/// </summary>
		private ViewStatus _viewStatus = ViewStatus.Recruitment;
		private SearchCircleInfo.CircleInfoStatus _isShowCircleList = SearchCircleInfo.CircleInfoStatus.Recruitment;

		/// <summary>
		/// Field initializers run before the constructor body, so the atlas sprites are already
		/// loaded when the constructor searches them.
		/// </summary>
		private Sprite[] _sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
		private Sprite _onButtonSprite;
		private Sprite _offButtonSprite;
		private int _searchId = 0;
		private SearchCircleInfo _selectInfo;

		public CircleSearchTopModel()
		{
			// Array.Find returns null when no sprite has the name, which leaves the property null.
			_onButtonSprite = Array.Find(_sprites, (sprite) =>
			{ return sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_M_LIGHTBLUE_DW); });
			_offButtonSprite = Array.Find(_sprites, (sprite) =>
			{ return sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_ON); });
		}
	    
		/// <summary>
		/// 表示情報の取得
		/// </summary>
		public IObservable<Unit> FetchCircleInfos()
		{
			// Any status other than the three handled returns null, so callers that wait on the
			// result need one of these statuses.
			switch (_isShowCircleList)
			{
				case SearchCircleInfo.CircleInfoStatus.Recruitment:
				{
					return Observable.FromCoroutine(() => searchCiecleApi());
				}
				case SearchCircleInfo.CircleInfoStatus.Solicitation:
				{
					return Observable.FromCoroutine(() => solicitationApi());
				}
				case SearchCircleInfo.CircleInfoStatus.Application:
				{
					return Observable.FromCoroutine(() => applicationApi());
				}
			}

			return null;
		}

		public IObservable<Unit> searchCiecleApiToId(int id)
		{
			// Stored in a field because the coroutine reads it when it runs, not when it is
			// created. A later call made before that run overwrites it.
			_searchId = id;

			return Observable.FromCoroutine(() => searchCiecleApiToId());
		}

		private IEnumerator searchCiecleApiToId()
		{
			ApiResult callback = null;
	
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_SEARCH, (result) =>
			{
				callback = result;
			}, new Dictionary<string, object>()
			{ 
				{DefsJsonKey.Circle.CIRCLE_ID, _searchId}, 
			});
			
			// The response data is read as a list of circle dictionaries. A missing or empty list
			// ends the coroutine without opening a popup.
			var circleList = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.CIRCLE_LIST);
			
			if (circleList != null && circleList.Count > 0)
			{
				SearchCircleInfo info = null;
				
				// Each pass replaces info, so the popup shows the last entry. Its status is fixed
				// to Recruitment whatever list is currently shown.
				foreach (var circle in circleList)
				{
					info = new SearchCircleInfo(circle, SearchCircleInfo.CircleInfoStatus.Recruitment);
				}

				// Waits for the thumbnail of that entry's card id before emitting the popup
				// request.
				yield return CommonObject.Instance._CardAssetBundleManager.load(
					AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, info._info._Id, true);

				var confirmationInfo = new ConfirmationCirclePopUpInfo(info, true);
				
				_onOpenConfirmationCirclePopUp?.OnNext(confirmationInfo);
			}
		}
		
		/// <summary>
		/// クラブ検索
		/// </summary>
		private IEnumerator searchCiecleApi()
		{
			var list = new List<SearchCircleInfo>();
			
			// The unfiltered request runs on the first fetch and whenever the policy is
			// Recommended; otherwise the policy type is sent as its integer value. Example: a
			// first fetch with Beginner still sends no policy, and a second fetch sends
			// (int)Beginner.
			if (!_isInitializeFetchCircleInfos || _CircleSearchPopupModel._NowSearchType == SearchType.Recommended )
			{
				// Set before the request, so even a failed first request moves later fetches to
				// the filtered branch.
				_isInitializeFetchCircleInfos = true;

				ApiResult callback = null;

				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_SEARCH, (result) =>
				{
					callback = result;
				}); // おすすめ要求

				// A null result leaves list empty, so _searchCircleInfo becomes an empty array
				// instead of keeping the previous entries.
				if (callback != null)
				{
					var circleList = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.CIRCLE_LIST);
					foreach (var circle in circleList)
					{
						var info = new SearchCircleInfo(circle, _isShowCircleList);
						list.Add(info);
					}
				}

				// Must be assigned before openAssetBundle, which builds its id list from this
				// field.
				_searchCircleInfo = list.ToArray();
				yield return openAssetBundle(callback);
			}
			else
			{
				ApiResult callback = null;

				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_SEARCH, (result) =>
				{
					callback = result;
				}, new Dictionary<string, object>()
				{ 
					{DefsJsonKey.Circle.POLICY_TYPE, (int)_CircleSearchPopupModel._NowSearchType}, 
				});
				
				if (callback != null)
				{
					var circleList = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.CIRCLE_LIST);
					foreach (var circle in circleList)
					{
						var info = new SearchCircleInfo(circle, _isShowCircleList);
						list.Add(info);
					}
				}

				_searchCircleInfo = list.ToArray();
				yield return openAssetBundle(callback);
			}
			
			// Emitted only after the thumbnail load has been waited on, so subscribers redraw with
			// the images loaded.
			_onChangeShowType?.OnNext(_isShowCircleList);
		}

		/// <summary>
		/// 受け取った勧誘の取得
		/// </summary>
		private IEnumerator solicitationApi()
		{
			// Same parse-and-load steps as the recruitment fetch, against the received-invitation
			// endpoint with no parameters.
			var list = new List<SearchCircleInfo>();
			
			ApiResult callback = null;

			// 団体勧誘要求
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_RECEIVE_INVITATION, (result) =>
			{
				callback = result;
			});
			
			if (callback != null)
			{
				var circleList = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.CIRCLE_LIST);
				foreach (var circle in circleList)
				{
					var info = new SearchCircleInfo(circle, _isShowCircleList);
					list.Add(info);
				}
			}

			_searchCircleInfo = list.ToArray();
			yield return openAssetBundle(callback);
			
			_onChangeShowType?.OnNext(_isShowCircleList);
		}

		private IEnumerator applicationApi()
		{
			var list = new List<SearchCircleInfo>();

			ApiResult callback = null;
			
			// 団体応募要求
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_SEARCH, (result) =>
			{
				callback = result;
			}, new Dictionary<string, object>()
			{ 
				{ DefsJsonKey.Circle.CircleApiParam.STAT, DefsJsonKey.Circle.CircleApiParam.APPLYING },
			});

			if (callback != null)
			{
				var circleList = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.CIRCLE_LIST);
				foreach (var circle in circleList)
				{
					var info = new SearchCircleInfo(circle, _isShowCircleList);
					list.Add(info);
				}
			}

			_searchCircleInfo = list.ToArray();
			yield return openAssetBundle(callback);
			
			_onChangeShowType?.OnNext(_isShowCircleList);
		}

		/// <summary>
		/// すべて断るボタン
		/// </summary>
		public IObservable<Unit> ApplicationToAllRejection()
		{
			// Deferred: nothing is sent until the returned observable is subscribed or turned into
			// a yield instruction.
			return Observable.FromCoroutine(ApplicationToAllRejectionInternal);
		}
		
		private IEnumerator ApplicationToAllRejectionInternal()
		{
			var param = new Dictionary<string, object>()
			{
				{DefsJsonKey.Circle.ExeApiParam.API_MODE, 1},
			};

			ApiResult callback = null;
		
			// The list is refetched after this request whatever its result, so the shown entries
			// match the server.
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_RECEIVE_INVITATION_EXE,
				(result) => { callback = result; }, param);
			
			// solicitationApi replaces _searchCircleInfo and fires the show-type stream before the
			// button stream below.
			yield return solicitationApi();
			
			if (_onChangeAllRejectionButton != null)
			{
				// Sends the tab status, not a list status. The view uses it to hide the button
				// when the refreshed list is empty.
				_onChangeAllRejectionButton.OnNext(_viewStatus);
			}
		}

		private IEnumerator openAssetBundle(ApiResult result)
		{
			// Requests thumbnails in one batch for every entry's card id, rejected entries
			// included.
			yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, _GetCardIdList, true);
		}

		private List<int> _GetCardIdList
		{
			get
			{
				// Maps each entry to its card id. Select throws if no fetch has assigned the array
				// yet.
				return _searchCircleInfo
					.Select(arg => arg._info._Id)
					.ToList();
			}
		}

		public CircleSearchPopupModel _CircleSearchPopupModel {
			// Created on first access and then reused, so the chosen search type persists across
			// fetches.
			get { return _circleSearchPopupModel ?? (_circleSearchPopupModel = new CircleSearchPopupModel()); }
		}
	    
		public ViewStatus _ViewStatus { get { return _viewStatus; } }
	    
		public SearchCircleInfo.CircleInfoStatus _IsShowCircleList { get { return _isShowCircleList; } }

		public Sprite _OnButtonSprite { get { return _onButtonSprite; } }
		public Sprite _OffButtonSprite { get { return _offButtonSprite; } }

		private int circleEventFlg;
		
		public int CircleEventFlg
		{
			get
			{
				return circleEventFlg;
			}
			set
			{
				circleEventFlg = value;
			}
		}
		
		public bool IsCircleEventFlg
		{
			get
			{
				// Any nonzero flag value counts as set.
				return circleEventFlg != 0;
			}
		}

		public void openConfirmationExecutionPopup(ConfirmationExecutionPopupModel model)
		{
			if (_onOpenConfirmationExecutionPopup != null)
			{
				_onOpenConfirmationExecutionPopup.OnNext(model);
			}
		}

		/// <summary>
		/// スプライトのキャッシュをクリア
		/// </summary>
		public void clear()
		{
			// After this, the sprite properties return null until a new model is created.
			_sprites = null;
			_onButtonSprite = null;
			_offButtonSprite = null;
			CommonObject.Instance._ThumbnailSpriteManager.clear();
		}

		/// <summary>
		/// 団体リストを取り出す
		/// </summary>
		public SearchCircleInfo[] GetSearchCircleInfos()
		{
			// Returns the entries that are not rejected and have _isShow set, as a new array on
			// each call.
			if (_isShowCircleList == SearchCircleInfo.CircleInfoStatus.Recruitment)
			{
				return ExtractionSearchCircleInfo().Where(arg => arg._isShow == true).ToArray();	
			}
			else
			{
				return ExtractionSearchCircleInfo().Where(arg => arg._isShow == true).ToArray();
			}
		}

		private SearchCircleInfo[] ExtractionSearchCircleInfo()
		{
			return _searchCircleInfo
				.Where(arg => !arg._isRejection)
				.ToArray();
		}

		public void onAllRejection()
		{
			// ToYieldInstruction subscribes at once, so this starts the rejection without waiting
			// for it to finish.
			ApplicationToAllRejection().ToYieldInstruction();
		}

		/// <summary>
		/// 表示を更新
		/// </summary>
		public void ReloadView()
		{
			if (_onChangeShowType != null)
			{
				_onChangeShowType.OnNext(_isShowCircleList);
			}
		}

		/// <summary>
		/// 状態を切り替える
		/// </summary>
		/// <param name="status">Status.</param>
		public void changeViewType(ViewStatus status)
		{
			// Order matters: view-type subscribers hear the new tab before _isShowCircleList
			// changes, and the show-type stream fires after it changes.
			_viewStatus = status;

			if (_onChangeViewType != null)
			{
				_onChangeViewType.OnNext(_viewStatus);
			}
			
			// Converts by numeric value. If the number is not a defined CircleInfoStatus, the
			// previous list status is kept. Example: Solicitation (1) becomes the list status
			// whose value is 1, if one exists.
			_isShowCircleList = System.Enum.IsDefined(typeof(SearchCircleInfo.CircleInfoStatus), (SearchCircleInfo.CircleInfoStatus)status) ? (SearchCircleInfo.CircleInfoStatus)status : _isShowCircleList;

			// No list redraw is requested while the create panel is chosen.
			if (_onChangeShowType != null && _viewStatus != ViewStatus.Create)
			{
				_onChangeShowType.OnNext(_isShowCircleList);
			}
		}

		public void changeSearchType(SearchType type)
		{
			// Picking a policy always returns to the recruitment tab and list, even from another
			// tab.
			_viewStatus = ViewStatus.Recruitment;
			if (_onChangeViewType != null)
			{
				_onChangeViewType.OnNext(_viewStatus);
			}

			_isShowCircleList = SearchCircleInfo.CircleInfoStatus.Recruitment;
			// Goes through the lazy property, so the popup model is created if it does not exist yet.
			_CircleSearchPopupModel.changeSearchType(type);
			
			if (_onChangeShowType != null)
			{
				_onChangeShowType.OnNext(_isShowCircleList);
			}
		}
	    
		/// <summary>
		/// ポリシーのソートをかけたときに呼ばれる
		/// </summary>
		/// <returns>The change show type as observable.</returns>
		public IObservable<SearchCircleInfo.CircleInfoStatus> OnChangeShowTypeAsObservable()
		{
			// Created on the first call; later calls return the same subject, so every subscriber
			// shares it.
			return _onChangeShowType ?? (_onChangeShowType = new Subject<SearchCircleInfo.CircleInfoStatus>());
		}

		/// <summary>
		/// 確認ポップアップを開く
		/// </summary>
		public void openConfirmationCirclePopUp(ConfirmationCirclePopUpInfo info)
		{
			if (_onOpenConfirmationCirclePopUp != null)
			{
				_onOpenConfirmationCirclePopUp.OnNext(info);
			}
		}
		
		public IObservable<ConfirmationCirclePopUpInfo> OnOpenConfirmationCirclePopUpAsObservable()
		{
			return _onOpenConfirmationCirclePopUp ?? (_onOpenConfirmationCirclePopUp = new Subject<ConfirmationCirclePopUpInfo>());
		}
		
		public void openCircleInformationPopUp(SearchCircleInfo info)
		{
			if (_onOpenCircleInformationPopUp != null)
			{
				// Only the guild id is sent, not the whole entry.
				_onOpenCircleInformationPopUp.OnNext(info._guildId);
			}
		}
		
		public IObservable<int> OnOpenCircleInformationPopUpAsObservable()
		{
			return _onOpenCircleInformationPopUp ?? (_onOpenCircleInformationPopUp = new Subject<int>());
		}
		
		public IObservable<ViewStatus> OnChangeViewTypeAsObservable()
		{
			return _onChangeViewType ?? (_onChangeViewType = new Subject<ViewStatus>());
		}
		
		/// <summary>
		/// クラブ画面の表示を切り替える
		/// </summary>
		public void changeCircleView(ViewStatus status)
		{
			if (_onChangeCircleView != null)
			{
				_onChangeCircleView.OnNext(status);
			}
		}
		
		public IObservable<ViewStatus> OnChangeCircleViewAsObservable()
		{
			return _onChangeCircleView ?? (_onChangeCircleView = new Subject<ViewStatus>());
		}

		public IObservable<ViewStatus> OnChangeAllRejectionButtonAsObservable()
		{
			return _onChangeAllRejectionButton ?? (_onChangeAllRejectionButton = new Subject<ViewStatus>());
		}

		public IObservable<ConfirmationExecutionPopupModel> OnOpenConfirmationExecutionPopupAsObservable()
		{
			return _onOpenConfirmationExecutionPopup ?? (_onOpenConfirmationExecutionPopup = new Subject<ConfirmationExecutionPopupModel>());
		}
	}
}
