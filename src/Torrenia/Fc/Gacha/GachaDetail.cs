/*
 * Drives a gacha detail screen. On open it loads item asset bundles and fetches the gacha detail
 * list from the server. It then loads panel-gacha bundles, recommend-card images and popup images,
 * and builds the selectable detail view with five button handlers. Taps in the view open
 * confirmation, shortage, detail or reset popups, and the OK buttons in those popups send the
 * execute, box-reset or panel-reset requests. A successful execution stores its results in caches
 * and pushes an execution scene. A reset reloads the list and rebuilds the view on the same
 * selection. The remembered group id lives in GachaCache and is cleared on destroy unless a gacha
 * was executed or the next scene is the board game gacha.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Torrenia.Fc.BoardGameGacha.BoardGameModel;
using static Torrenia.Fc.Constants.Gacha;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Gacha
{
	public class GachaDetail : MonoBehaviourBase
	{
		[SerializeField]
		private GachaDetailSelectViewManager _gachaDetailSelectViewManager;
		[SerializeField]
		private GameObject _objGachaRecommendManager;
		[SerializeField]
		private PopupManager _objPopup;
		[SerializeField]
		private PopupManager _objPopupSmall;
		[SerializeField]
		private GachaRecommendSelectViewManager _gachaRecommendSelectViewManager;

		/// <summary>
		/// Reads through to the detail model the view manager currently holds, so its value follows
		/// the user's selection and is only usable after setViewData has initialized the view
		/// manager.
		/// </summary>
		private GachaInfoModel _gachaInfoModel
		{
			get { return _gachaDetailSelectViewManager._detailModel._gachaInfoModel; }
		}

		/// <summary>
		/// Category of the currently selected gacha. It is used for item names, the ticket expiry
		/// line and the next-scene choice; the shortage popup key comes from the button's own
		/// category instead.
		/// </summary>
		private Category _category
		{
			get { return _gachaInfoModel._gachaCategory; }
		}


		/// <summary>
		/// Set from each GET_GACHA_DETAIL_LIST response by setGachaDetailListDetailModels. The
		/// reset flow replaces it along with the four fields below.
		/// </summary>
		private GachaDetailListModel _gachaDetailListModel;
		private GachaDetailListCategoryUserPointModel _userPointModel;
		private List<GachaDetailListTabListModel> _tabListModels;
		private List<GachaDetailListDetailModel> _gachaDetailListModels;
		private List<GachaInfoModel> _gachaInfoModels;
		/// <summary>
		/// Recommend cards with a nonzero card id, one entry per card id, collected across all
		/// gachas by getGachaDetailAssetBandleSprite. Entries are only ever added, never removed.
		/// </summary>
		private List<GachaRecommendCardDetailModel> _gacharecommendmodels = new List<GachaRecommendCardDetailModel>();
		private GachaCache _gachaCache = new GachaCache ();
		private GachaPlayerPrefs _gachaPlayerPrefs = new GachaPlayerPrefs ();
		/// <summary>
		/// The execution button whose popup was opened last. It is set by the confirmation and
		/// box-reset handlers and read later by onClickExecution, finishGachaExecution,
		/// onClickBoxResetExecution and the confirmation text builder.
		/// </summary>
		private GachaExecutionButtonView _gachaExecutionButtonView;
		private Common _gachaCommon = new Common ();
		/// <summary>
		/// Blocks repeated execute requests: it is cleared when a request starts and set again in
		/// finishGachaExecution whether or not the request succeeded.
		/// </summary>
		private bool _isPushExeButton = true;
		/// <summary>
		/// Tab shown on open. getSelectGachaGroupId overwrites it with the remembered gacha's tab
		/// when that gacha is still listed.
		/// </summary>
		private GachaTabType _gachaTabType = GachaTabType.Event;
		private GachadetailRecommendAssetBandleManager _gacharecommendasettbandle;
		/// <summary>
		/// Becomes true only after a successful execution, so that OnBaseDestroy keeps the
		/// remembered group id for the return to this screen.
		/// </summary>
		private bool _isGachaExe = false;
		/// <summary>
		/// Group id remembered in GachaCache, read at openScene. A value above zero means a
		/// previous selection should be restored.
		/// </summary>
		private int _selectGachaGroupId;

		/// <summary>
		/// Shortage popup per purchase category. A category missing here makes
		/// onClickConfirmationOpenPopup close the small popup instead of showing a shortage
		/// message.
		/// </summary>
		private readonly Dictionary<Category, PopupManager.PopupKey> _popupKeyByGachaCategoryKey = new Dictionary<Category, PopupManager.PopupKey> () {
			{Category.POINT, PopupManager.PopupKey.NotEnoughPoint},
			{Category.WALLET, PopupManager.PopupKey.NotEnoughWallet},
			{Category.TICKET, PopupManager.PopupKey.NotGacha}
		};

		/// <summary>
		/// Item bundles preloaded in openScene before the list request.
		/// </summary>
		private readonly List<int> _loadAssetBundleItemIds = new List<int>() {
			(int)ItemModel.ItemId.GachaPt,
			(int)ItemModel.ItemId.WalletPay,
			(int)ItemModel.ItemId.Ticket
		};

		/// <summary>
		/// Each step is awaited in order. The list request must finish before the asset steps,
		/// because they read _gachaInfoModels. getGachaDetailAssetBandleSprite must also run before
		/// loadSprite, which loads the collected recommend cards. setViewData comes last, once the
		/// selection is resolved and images are loaded.
		/// </summary>
		public override IEnumerator openScene ()
		{
			yield return StartCoroutine (TutorialManager.Instance.setActiveFilterViewByInTutorial ());
			// Clears the next-scene entry so that OnBaseDestroy only sees a value set while this
			// screen was open; with null it assumes GachaDetail.
			Cache.getInstance ().set (DefsCache.NextScene.NEXT_SCENE, null);

			SceneManager.Instance.slideInMainMenu ();
			SceneManager.Instance.slideOutMainMenu (true, false);

			Loading.Instance._getApiLoading.startLoading ();

			// The remembered id is read before the list arrives and is checked against it later in
			// getSelectGachaGroupId.
			_selectGachaGroupId = _gachaCache.getSelectGachaGroupId ();
			// Copies the friend skip-animation setting from player prefs into the gacha cache;
			// OnBaseDestroy writes it back.
			_gachaCache.setFriendIsSkipAnim (_gachaPlayerPrefs.getFriendIsSkipAnim ());

			initPopup ();

			yield return StartCoroutine (CommonObject.Instance._ItemAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.Item,
				_loadAssetBundleItemIds, true));
			yield return StartCoroutine (getGachaDetailListApi ());

			yield return StartCoroutine (FetchPanelGachaAssetBundles ());
			yield return StartCoroutine (getGachaDetailAssetBandleSprite ());
			yield return StartCoroutine (loadSprite ());

			yield return StartCoroutine (SetGachaPopupButtonImage (_gachaInfoModels));

			// For example, a remembered id of 12 that is found in the list with tab id 2 yields 12
			// and switches _gachaTabType to tab 2. An id that is not found is removed from the
			// cache, and 0 is passed on.
			int selectGachaId = getSelectGachaGroupId (_gachaDetailListModels);
			setViewData (selectGachaId, _gachaTabType);

			Loading.Instance._getApiLoading.endLoading ();
			yield return null;
		}

		/// <summary>
		/// Persists the skip-animation flag, works out the scene being entered, and decides whether
		/// the remembered gacha selection survives.
		/// </summary>
		protected override void OnBaseDestroy ()
		{
			_gachaPlayerPrefs.setFriendIsSkipAnim (_gachaCache.getFriendIsSkipAnim ());
			SceneManager.Scenes nextScene = SceneManager.Scenes.GachaDetail;
			if (Cache.getInstance ().get (DefsCache.NextScene.NEXT_SCENE) != null) {
				// The cached value is unboxed as an int and then cast to the scene enum.
				nextScene = (SceneManager.Scenes)(int)Cache.getInstance ().get (DefsCache.NextScene.NEXT_SCENE);
			}

			// The remembered id is kept after a successful execution, which stored it for the
			// return trip, and when moving to BoardGameGacha. Leaving for any other scene without
			// executing clears it.
			if (!this._isGachaExe && 0 < this._selectGachaGroupId &&
				SceneManager.Scenes.BoardGameGacha != nextScene) {
				this._gachaCache.removeSelectGachaGroupId ();    
			}
		}

		/// <summary>
		/// Callback for the detail list request. It deserializes the response data and points the
		/// five list fields at the parts of the new model.
		/// </summary>
		private void setGachaDetailListDetailModels (ApiResult callback)
		{
			_gachaDetailListModel = new GachaDetailListModel ();
			_userPointModel = new GachaDetailListCategoryUserPointModel ();
			_tabListModels = new List<GachaDetailListTabListModel> ();
			_gachaDetailListModels = new List<GachaDetailListDetailModel> ();
			_gachaInfoModels = new List<GachaInfoModel> ();
		
			_gachaDetailListModel.DeSerialize (callback._data);
			_userPointModel = _gachaDetailListModel._gachadetaillistcategorypointModel;
			_tabListModels = _gachaDetailListModel._gachadetailtablistModelList;
			_gachaDetailListModels = _gachaDetailListModel._gachadetaillistdetailModelList;
			_gachaInfoModels =	_gachaDetailListModel._gachainfomodellist;
		}

		/// <summary>
		/// Destroys the previous view prefabs first, so that the rebuild after a reset does not
		/// stack a second set of views. It then passes the current lists, the five handlers, the
		/// selection and the tab to the view manager.
		/// </summary>
		private void setViewData (int selectGachaId = 0, GachaTabType gachaTabType = GachaTabType.Event)
		{
			_gachaDetailSelectViewManager.destroyPrefab ();
			List<UnityAction<object>> detailCallback = new List<UnityAction<object>>(){
				this.onClickConfirmationOpenPopup,
				this.onClickBoxResetConfirmationOpenPopup,
				this.onClickGachaDetailOpenPopup,
				this.onClickRecommendInfo,
				this.onClickPanelResetConfirmationOpenPopup
			};
			_gachaDetailSelectViewManager.init (_gachaDetailListModels, _userPointModel, detailCallback, _tabListModels, selectGachaId, gachaTabType);
		}

		/// <summary>
		/// Walks every recommend card of every gacha and keeps the first model seen for each
		/// nonzero card id. A card id already in _gacharecommendmodels is skipped: cards 5, 5 and 7
		/// add two entries. It yields one frame per card examined, so a long list is spread over
		/// several frames.
		/// </summary>
		private IEnumerator getGachaDetailAssetBandleSprite ()
		{
			foreach (GachaInfoModel item in _gachaInfoModels) {				
				GachaRecommendInfoModel model = item._gacharecommendinfomodel;
				foreach (GachaRecommendCardDetailModel item_rec in model._gacharecommendcarddetailmodelList) {
					GachaRecommendCardDetailModel detailModel = item_rec;
					if (detailModel._cardId != 0) {
						bool iscontain = false;
						foreach (var data in _gacharecommendmodels) {
							if (data._cardId.Equals (detailModel._cardId)) {
								iscontain = true;
								break;
							}
						}
						if (!iscontain) {
							_gacharecommendmodels.Add (detailModel);
						}
					}
					yield return null;
				}
			}
		}

		/// <summary>
		/// Starts every load at once and waits for all of them. Each callback closes over the same
		/// local sum and adds 1 when its load finishes. With 3 gacha infos and 5 distinct cards,
		/// the loop waits until sum reaches 8; with both lists empty it ends at once. The
		/// coroutines run on the main thread, so the increments never overlap.
		/// </summary>
		private IEnumerator loadSprite ()
		{
			int sum = 0;
			foreach (var item in _gachaInfoModels) {
				UnityAction<int> callback = delegate(int result) {
					sum += result;
				};
				StartCoroutine (LoadItemInfo (item, callback));
			}
			foreach (var item in _gacharecommendmodels) {
				UnityAction<int> callback = delegate(int result) {
					sum += result;
				};
				StartCoroutine (LoadRecommendInfo (item, callback));
			}
			while (sum < _gachaInfoModels.Count + _gacharecommendmodels.Count) {
				yield return null;
			}
		}

		/// <summary>
		/// Awaits the detail bundle load for one gacha, then reports 1 to the counter in
		/// loadSprite.
		/// </summary>
		private IEnumerator LoadItemInfo (GachaInfoModel item, UnityAction<int> callback)
		{
			yield return StartCoroutine (CommonObject.Instance._Gachadetailassetbandlemanager.load (item));
			callback (1);
		}

		/// <summary>
		/// Awaits the bundle load for one recommend card, then reports 1 to the counter in
		/// loadSprite.
		/// </summary>
		private IEnumerator LoadRecommendInfo (GachaRecommendCardDetailModel item, UnityAction<int> callback)
		{
			yield return StartCoroutine (CommonObject.Instance._Gachadetailrecommendassetbandlemanager.load (item));
			callback (1);
		}

		/// <summary>
		/// Returns the remembered group id only if the given list still contains it, and in that
		/// case also switches the starting tab to that gacha's tab. The result is 0 when nothing
		/// was remembered, when the list is null, or when the id is missing; the last case also
		/// removes the id from the cache.
		/// </summary>
		private int getSelectGachaGroupId (List<GachaDetailListDetailModel> gachaDetailListModels = null)
		{
			int selectGachaId = 0;
			if (0 < _selectGachaGroupId && gachaDetailListModels != null) {
				// The first entry whose group id matches wins; the index from Select is not read
				// afterwards.
				var selectGacha = gachaDetailListModels.Select((x, i) => new { Item = x, Index = i })
					.Where(x => x.Item._gachaGroupId == this._selectGachaGroupId)
					.FirstOrDefault();
				if (selectGacha == null) {
					this._gachaCache.removeSelectGachaGroupId ();
				} else {
					selectGachaId = selectGacha.Item._gachaGroupId;
					this._gachaTabType = (GachaTabType)selectGacha.Item._tabId;
				}
			}

			return selectGachaId;
		}

		/// <summary>
		/// Loads one texture through ResourceManager and waits for it; the reset flow uses it for
		/// the detail image.
		/// </summary>
		private IEnumerator setSprite (string url)
		{
			yield return StartCoroutine (
				ResourceManager.loadTexture (
					url: url
				)
			);
		}

		#region popup
		/// <summary>
		/// 提供割合ボタンタップ 引数なしで実行する用
		/// </summary>
		public void onClickRecommendInfo ()
		{
			// Forwards to the object overload, whose argument is not read.
			onClickRecommendInfo (null);
		}

		/// <summary>
		/// Copies the selected gacha's recommend cards into a new list, toggles the recommend
		/// overlay, fills it with those cards, and then slides the main menu out. The toggle itself
		/// slides the menu in first.
		/// </summary>
		private void onClickRecommendInfo (object self)
		{
			GachaRecommendInfoModel recommendModel = _gachaInfoModel._gacharecommendinfomodel;

			List<GachaRecommendCardDetailModel> models = new List<GachaRecommendCardDetailModel> ();
		
			foreach (var item in recommendModel._gacharecommendcarddetailmodelList) {
				models.Add (item);
			}
			onClickChangeRecommendInfo ();
			_gachaRecommendSelectViewManager.init (models);
			SceneManager.Instance.slideOutMainMenu (true, true);
		}

		/// <summary>
		/// Flips the overlay's active state. Only when it becomes hidden are its prefabs destroyed
		/// and the close sound played. The main menu slides in both ways.
		/// </summary>
		private void onClickChangeRecommendInfo ()
		{
			bool isShow = !_objGachaRecommendManager.activeSelf;
			_objGachaRecommendManager.SetActive (isShow);
			if (!isShow) {
				_gachaRecommendSelectViewManager.destroyPrefab ();
				SoundManager.Instance.playSE (DefsSound.SE.se_026);
			}
			SceneManager.Instance.slideInMainMenu ();
		}

		/// <summary>
		/// Opens the large detail popup, built from the selected gacha's explanation and recommend
		/// info.
		/// </summary>
		public void onClickGachaDetailOpenPopup (object self)
		{
			GachaRecommendInfoModel recommendModel = _gachaInfoModel._gacharecommendinfomodel;
			StartCoroutine (_objPopup.openAnimetion (PopupManager.PopupKey.GachaDetail, createNodeInfoGachaDetailPopup (recommendModel)));
		}

		/// <summary>
		/// Compares what the user owns (from getUseNumByUserData) with the button's price. A panel
		/// gacha in the ticket category is charged its unit price instead. For example, owning 3
		/// tickets with usePrice 5 and unitPrice 1 on such a gacha gives 3 ≥ 1 and opens the
		/// confirmation popup. Below the price, the button's category selects the shortage popup.
		/// </summary>
		public void onClickConfirmationOpenPopup (object self)
		{
			GachaExecutionButtonView executionButtonView = self as GachaExecutionButtonView;
			_gachaExecutionButtonView = executionButtonView;

			int useNum = _gachaCommon.getUseNumByUserData (_gachaInfoModel, _userPointModel, executionButtonView._model._isWallet);
			int useGachaNum = executionButtonView._model._usePrice;

			if (_gachaInfoModel._panelGachaModel != null && _gachaInfoModel._gachaCategory == Category.TICKET) {
				useGachaNum = executionButtonView._model._unitPrice;
			}

			if (useNum < useGachaNum) {
				if (this._popupKeyByGachaCategoryKey.ContainsKey (executionButtonView._model._category)) {
					StartCoroutine (_objPopupSmall.openAnimetion (_popupKeyByGachaCategoryKey [executionButtonView._model._category],
						createNodeInfoNotEnoughPopup ()));
				} else {
					_objPopupSmall.closeAnimetion ();
				}
			} else {
				StartCoroutine (_objPopupSmall.openAnimetion (PopupManager.PopupKey.Confirmation, createNodeInfoConfirmationPopup ()));
			}
		}

		/// <summary>
		/// Remembers the tapped button so that onClickBoxResetExecution knows which group to reset,
		/// then asks for confirmation.
		/// </summary>
		public void onClickBoxResetConfirmationOpenPopup (object self)
		{
			GachaExecutionButtonView executionButtonView = self as GachaExecutionButtonView;
			_gachaExecutionButtonView = executionButtonView;
			StartCoroutine (_objPopupSmall.openAnimetion (PopupManager.PopupKey.GachaBoxResetConfirmation, createNodeInfoBoxResetConfirmationPopup ()));
		}

		/// <summary>
		/// Needs the selected gacha to have a panel model: both the popup text and the later reset
		/// request read it.
		/// </summary>
		public void onClickPanelResetConfirmationOpenPopup (object self)
		{
			StartCoroutine (_objPopupSmall.openAnimetion (PopupManager.PopupKey.GachaPanelResetConfirmation,
				createNodeInfoList (_gachaInfoModel._panelGachaModel.GetPopupText ())));
		}

		/// <summary>
		/// Sends the execute request only when a button was remembered and no request is in flight.
		/// The small popup is closed in every case.
		/// </summary>
		public void onClickExecution ()
		{
			if (_gachaExecutionButtonView != null && _isPushExeButton) {
				_isPushExeButton = false;
				Dictionary<string, object> param = new Dictionary<string, object> {
					{ Api.AddParamKey.EXE_GACHA_GROUP_ID, _gachaExecutionButtonView._model._gachaGroupId},
					{ Api.AddParamKey.EXE_GACHA_ID, _gachaExecutionButtonView._model._gachaId},
					{ Api.AddParamKey.EXE_GACHA_CNT, _gachaExecutionButtonView._model._gachaCnt},
				};
				StartCoroutine (

					ApiManager.Instance.requestApi (

						api: Api.Url.EXE_GACHA,
						callback: finishGachaExecution,
						param: param
					)
				);
			} else {
				Lg.d ("ガチャ抽選中");
			}
			_objPopupSmall.closeAnimetion ();
		}

		/// <summary>
		/// On success it caches master data, the result data and the executed group id, sets
		/// _isGachaExe so that OnBaseDestroy keeps that id, stores any board result, and pushes the
		/// next scene. On any other outcome it only re-enables the execute button.
		/// </summary>
		private void finishGachaExecution (ApiResult callback)
		{
			if (callback._isSuccess && callback._processStatus == ApiResult.PROCESS_STATUS.OK) {
				this._isGachaExe = true;
				CacheMasterDataManager.setCardRelatedMasterDataList (callback._data);
				CacheMasterDataManager.setCardSkillDataList (callback._data);
				CacheMasterDataManager.setEquipmentMasterDataList (callback._data);
				_gachaCache.setGachaResultData (callback._data);
				_gachaCache.setSelectGachaGroupId (_gachaExecutionButtonView._model._gachaGroupId);
				this.SetCacheBoardResultInfo (callback);
				pushScene ();                
			}
			_isPushExeButton = true;
		}

		/// <summary>
		/// Does nothing but close the popup when no button has been remembered. Otherwise it asks
		/// the server to reset the remembered group's box.
		/// </summary>
		private void onClickBoxResetExecution ()
		{
			if (_gachaExecutionButtonView != null) {
				Dictionary<string, object> param = new Dictionary<string, object> {
					{ Api.AddParamKey.EXE_BOX_RESET_GACHA_GROUP_ID, _gachaExecutionButtonView._model._gachaGroupId}
				};
				StartCoroutine (

					ApiManager.Instance.requestApi (

						api: Api.Url.EXE_BOX_RESET,
						callback: boxResetNextApi,
						param: param
					)
				);
			}
			_objPopupSmall.closeAnimetion ();
		}

		/// <summary>
		/// Shared by box and panel resets. On a failed or non-OK result nothing is refreshed.
		/// </summary>
		private void boxResetNextApi (ApiResult callback)
		{
			if (callback._isSuccess && callback._processStatus == ApiResult.PROCESS_STATUS.OK) {
				StartCoroutine (finishBoxResetExecution ());
			}
		}

		/// <summary>
		/// Rebuilds the screen after a reset. It fetches the list again, reloads panel bundles,
		/// loads the detail image of the group the view had selected, and re-inits the view on that
		/// group and tab. First requires that group to be in the new list; otherwise it throws
		/// InvalidOperationException.
		/// </summary>
		private IEnumerator finishBoxResetExecution ()
		{
			yield return StartCoroutine (getGachaDetailListApi ());
			Loading.Instance._getApiLoading.startLoading ();
			yield return StartCoroutine (FetchPanelGachaAssetBundles ());
			string imgurl = _gachaDetailListModels.Where (model => model._gachaGroupId == _gachaDetailSelectViewManager._selectGachaId)
				                .Select (model => model._gachaInfoModel._detailImg)
				                .First ();
			yield return StartCoroutine (setSprite (imgurl));
			Loading.Instance._getApiLoading.stopLoading ();
			setViewData (_gachaDetailSelectViewManager._selectGachaId, _gachaDetailSelectViewManager._gachaTabType);
		}

		/// <summary>
		/// Stores the current group id both in the cache and in the view manager before the
		/// request. The rebuild in finishBoxResetExecution reads the view manager's selection to
		/// reselect it.
		/// </summary>
		private void onClickPanelResetExecution ()
		{
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ "panel_sheet_id", _gachaInfoModel._panelGachaModel.panel_sheet_id}
			};

			_gachaCache.setSelectGachaGroupId (_gachaDetailSelectViewManager._detailModel._gachaGroupId);
			_gachaDetailSelectViewManager.setSelectID (_gachaDetailSelectViewManager._detailModel._gachaGroupId);
			StartCoroutine (
				ApiManager.Instance.requestApi (
					api: Api.Url.EXE_PANEL_RESET,
					callback: boxResetNextApi,
					param: param
				)
			);
			_objPopupSmall.closeAnimetion ();
		}

		#endregion popup

		/// <summary>
		/// Requests the detail list and waits; the response is handled by
		/// setGachaDetailListDetailModels.
		/// </summary>
		private IEnumerator getGachaDetailListApi ()
		{
			yield return StartCoroutine (
				ApiManager.Instance.requestApi (
					api: Api.Url.GET_GACHA_DETAIL_LIST,
					callback: setGachaDetailListDetailModels
				)
			);
		}

		/// <summary>
		/// Chooses BonusExecution only for a POINT gacha with the skip-animation flag on. A POINT
		/// gacha without the flag, and every other category, goes to GachaExecution.
		/// </summary>
		private void pushScene ()
		{
			SceneManager.Scenes nextScene =
				(_category != Category.POINT || !_gachaCache.getFriendIsSkipAnim ())
				? SceneManager.Scenes.GachaExecution
				: SceneManager.Scenes.BonusExecution;
			SceneManager.Instance.pushScene (nextScene);
		}

		/// <summary>
		/// Shop button of the wallet shortage popup.
		/// </summary>
		private void onClickPurchase ()
		{
			SceneManager.Instance.pushScene (SceneManager.Scenes.Purchase);
		}

		/// <summary>
		/// Creates both popup views and registers a title and button set for each popup key. It
		/// must run before any popup opens, which is why openScene calls it early. Only the detail
		/// popup uses the large view. The wallet shortage popup also has a shop button, and the
		/// confirmation and reset popups have OK buttons that start their requests.
		/// </summary>
		private void initPopup ()
		{
			_objPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_LARGE);
			_objPopupSmall.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);

			List<PopupButtonModel> popupButton_close = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopup.closeAnimetion)
			};

			List<PopupButtonModel> popupButton_close_ok = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion),
				new PopupButtonModel (model: DefsStr.PopupButtonText.OK,
					spriteName: DefsClient.CommonSpriteNames.BTN_ON,
					callback: this.onClickExecution)
			};

			List<PopupButtonModel> popupButton_Posion_close = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion)
			};

			List<PopupButtonModel> popupButton_okNot_shop = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion),
				new PopupButtonModel (model: DefsStr.PopupButtonText.SHOP,
					spriteName: DefsClient.CommonSpriteNames.BTN_ON,
					callback: onClickPurchase)
			};

			List<PopupButtonModel> popupButton_close_ok_nogacha = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion)
			};

			List<PopupButtonModel> popupButton_close_ok_boxreset = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion),
				new PopupButtonModel (model: DefsStr.PopupButtonText.OK,
					spriteName: DefsClient.CommonSpriteNames.BTN_ON,
					callback: this.onClickBoxResetExecution)
			};

			List<PopupButtonModel> popupButton_close_ok_panelreset = new List<PopupButtonModel> () {
				new PopupButtonModel (model: DefsStr.PopupButtonText.CLOSE,
					spriteName: DefsClient.CommonSpriteNames.BTN_OFF,
					callback: _objPopupSmall.closeAnimetion),
				new PopupButtonModel (model: DefsStr.PopupButtonText.OK,
					spriteName: DefsClient.CommonSpriteNames.BTN_ON,
					callback: this.onClickPanelResetExecution)
			};

			_objPopup.setPopupButtonData (PopupManager.PopupKey.GachaDetail, DefsStr.ConceptName.GACHA + "について", popupButton_close);
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.Confirmation, "確認", popupButton_close_ok);            
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.NotEnoughPoint, DefsStr.ConceptName.GACHA_POINT + "不足", popupButton_Posion_close);
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.NotEnoughWallet, DefsStr.ConceptName.WALLER_ITEM + "不足", popupButton_okNot_shop);
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.NotGacha, "確認", popupButton_close_ok_nogacha);
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.GachaBoxResetConfirmation, "確認", popupButton_close_ok_boxreset);
			_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.GachaPanelResetConfirmation, "確認", popupButton_close_ok_panelreset);

		}

		/// <summary>
		/// Builds one popup row per text line. The rows are the explanation split on spaces, a
		/// blank row, the rate heading, the provision text split on real or escaped line breaks, a
		/// blank row, the appearance heading, and then each group's name followed by its entries.
		/// Blank rows separate groups but do not follow the last one: with 2 groups, one blank row
		/// is added, after the first.
		/// </summary>
		private NodeInfoList createNodeInfoGachaDetailPopup (GachaRecommendInfoModel recommendModel)
		{
			NodeInfoList nodeInfoList = new NodeInfoList ();

			List<CreatePopupGachaDetailTextModel> nodeDataList = new List<CreatePopupGachaDetailTextModel> ();

			// The != on strings compares values, so an empty explanation adds no rows.
			if (string.Empty != _gachaInfoModel._gachaExpla) {
				foreach (var expla in _gachaInfoModel._gachaExpla.Split (new string[]{ " " }, StringSplitOptions.None)) {
					nodeDataList.Add (createPopupGachaDetailModel (expla));
				}
			}

			nodeDataList.Add (createPopupGachaDetailModel ());
			nodeDataList.Add (createPopupGachaDetailModel ("レア度別提供割合"));
			if (string.Empty != recommendModel._provisionInfo) {
				// The literal backslash-n separator also splits text that carries escaped line
				// breaks.
				foreach (var provisionInfo in recommendModel._provisionInfo.Split (new string[] { "\r\n", "\r", "\n", "\\n" },
					StringSplitOptions.None)) {
					nodeDataList.Add (createPopupGachaDetailModel (provisionInfo));
				}
			}

			string cardWord = DefsStr.ConceptName.CARD;
			// Type id 2 and type id 3 each get their own word. Any other value keeps the default
			// card word.
			if (_gachaInfoModel._typeId == 2) {
				cardWord = DefsStr.ConceptName.GURASHU;
			} else if (_gachaInfoModel._typeId == 3) {
				cardWord = DefsStr.ConceptName.CARD_AND_GURASHU;
			}

			nodeDataList.Add (createPopupGachaDetailModel ());
			nodeDataList.Add (createPopupGachaDetailModel ("出現" + cardWord + "一覧"));
			int index = 0;
			// index counts the groups done so far, so that no spacer is added after the last
			// group.
			foreach (var provision in recommendModel._provisionListDic) {
				nodeDataList.Add (createPopupGachaDetailModel (provision.Key));
				foreach (var provisionModel in provision.Value) {
					nodeDataList.Add (createPopupGachaDetailModel (provisionModel._name, provisionModel._element));
				}
				index++;
				if (recommendModel._provisionListDic.Count != index) {
					nodeDataList.Add (createPopupGachaDetailModel ());
				}
			}
			// Each line gets its own NodeInfo, holding a single detail-text node.
			foreach (CreatePopupGachaDetailTextModel model in nodeDataList) {
				NodeInfo nodeInfo = createNodeInfo (viewPrefabName: DefsClient.NodeInfoViewPrefabPaths.POPUP_GACHA_DETAIL_VIEW);
				NodeInfo.NodeData nodeData = createNodeInfoNodeData (
					obj: model,
					prfabName: DefsClient.NodeDataPrefabPaths.POPUP_GACHA_DETAIL_NODE);
				nodeInfo._nodeDataList.Add (nodeData);
				nodeInfoList._nodeInfoList.Add (nodeInfo);
			}
			return nodeInfoList;
		}

		/// <summary>
		/// Called with no arguments, it gives an empty left-aligned row that serves as a spacer.
		/// </summary>
		private CreatePopupGachaDetailTextModel createPopupGachaDetailModel (string text = "", CardElement.Element element = CardElement.Element.None)
		{
			CreatePopupGachaDetailTextModel textModel = new CreatePopupGachaDetailTextModel ();
			textModel.create (text, element, TextAnchor.MiddleLeft);
			return textModel;
		}

		/// <summary>
		/// Lines are a blank, the cost sentence (item name, button name and draw count), and the
		/// confirm question. A ticket gacha adds a red expiry line, or a no-expiry line when no
		/// period text is present.
		/// </summary>
		private NodeInfoList createNodeInfoConfirmationPopup ()
		{
			string ItemName = _gachaCommon.getUseItemName (_category);
			string scenario = _gachaExecutionButtonView._model._gachaBtnName + "で" +
			                  DefsStr.ConceptName.GACHA + "を" + _gachaExecutionButtonView._model._gachaCnt + "回引きます。";

			List<Dictionary<string, object>> textDataList = new List<Dictionary<string, object>> () {
				CreateText.createPopupText (text: string.Empty, alignment: Defs.ALIGNMENT_CENTER),
				CreateText.createPopupText (text: ItemName + scenario, alignment: Defs.ALIGNMENT_CENTER),
				CreateText.createPopupText (text: "よろしいですか？", alignment: Defs.ALIGNMENT_CENTER)
			};

			if (_category == Category.TICKET) {
				string dateText = !string.IsNullOrEmpty (_gachaInfoModel._priodText) ?
					"※使用期限は" + _gachaInfoModel._priodText :
					"※使用期限はありません";
				textDataList.Add (CreateText.createPopupText (text: "<color='red'>" + dateText + "</color>", alignment: Defs.ALIGNMENT_CENTER));
			}
			return createNodeInfoList (textDataList);
		}

		/// <summary>
		/// A blank line followed by the reset warning.
		/// </summary>
		private NodeInfoList createNodeInfoBoxResetConfirmationPopup ()
		{
			List<Dictionary<string, object>> textDataList = new List<Dictionary<string, object>> () {
				CreateText.createPopupText (text: string.Empty, alignment: Defs.ALIGNMENT_CENTER),
				CreateText.createPopupText (text: "リセットを行うと元に戻ります。", alignment: Defs.ALIGNMENT_CENTER)
			};

			return createNodeInfoList (textDataList);
		}

		/// <summary>
		/// A blank line followed by the shortage message, naming the selected gacha's item.
		/// </summary>
		private NodeInfoList createNodeInfoNotEnoughPopup ()
		{
			string ItemName = _gachaCommon.getUseItemName (_category);

			List<Dictionary<string, object>> textDataList = new List<Dictionary<string, object>> () {
				CreateText.createPopupText (text: string.Empty, alignment: Defs.ALIGNMENT_CENTER),
				CreateText.createPopupText (text: ItemName + "が不足しています", alignment: Defs.ALIGNMENT_CENTER)
			};

			return createNodeInfoList (textDataList);
		}

		private NodeInfo.NodeData createNodeInfoNodeData (object obj, string prfabName)
		{
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData ();
			nodeData._data = obj;
			nodeData._prfabName = prfabName;
			return nodeData;
		}

		private NodeInfo createNodeInfo (string viewPrefabName)
		{
			NodeInfo nodeInfo = new NodeInfo ();
			nodeInfo._viewPrefabName = viewPrefabName;
			return nodeInfo;
		}

		/// <summary>
		/// Wraps each text dictionary in its own NodeInfo with one text node, keeping the list
		/// order.
		/// </summary>
		private NodeInfoList createNodeInfoList (List<Dictionary<string, object>> textDataList)
		{
			NodeInfoList nodeInfoList = new NodeInfoList ();
			foreach (Dictionary<string, object> textData in textDataList) {
				CreateTextModel textModel = new CreateTextModel ();
				textModel.DeSerialize (textData);
				NodeInfo nodeInfo = createNodeInfo (viewPrefabName: DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW);
				NodeInfo.NodeData nodeData = createNodeInfoNodeData (
					obj: textModel,
					prfabName: DefsClient.NodeDataPrefabPaths.TEXT);
				nodeInfo._nodeDataList.Add (nodeData);
				nodeInfoList._nodeInfoList.Add (nodeInfo);
			}			
			return nodeInfoList;
		}

		/// <summary>
		/// Loads the card-thumbnail and item bundles that each panel gacha needs, one gacha after
		/// another, skipping empty id lists. FromCoroutine with ToYieldInstruction lets this
		/// coroutine wait for each load to finish.
		/// </summary>
		private IEnumerator FetchPanelGachaAssetBundles ()
		{
			PanelGachaModel[] modelList = 
				_gachaInfoModels
				.Where (	model => (model._panelGachaModel != null))
				.Select (	model => model._panelGachaModel)
				.ToArray ();

			foreach (PanelGachaModel model in modelList) {

				List<int> cardIdList = model.getCardIdList ();
				List<int> itemIdList = model.getItemIdList ();

				if (cardIdList.Count > 0) {
					yield return Observable.FromCoroutine (() =>
						CommonObject.Instance._CardAssetBundleManager.load (
							AssetBundleUseBase.AssetBundleDataKey.CardThumbnail,
							cardIdList,
							true)).ToYieldInstruction ();
				}

				if (itemIdList.Count > 0) {
					yield return Observable.FromCoroutine (() =>
						CommonObject.Instance._ItemAssetBundleManager.load (
							AssetBundleUseBase.AssetBundleDataKey.Item,
							itemIdList,
							true)).ToYieldInstruction ();
				}

			}
		}

		/// <summary>
		/// Stores the board game result and the gacha's sugoroku id only when the response carries
		/// a result under "data". Otherwise the earlier cache values stay as they were.
		/// </summary>
		private void SetCacheBoardResultInfo (ApiResult result)
		{
			var response = result.getResult<SugorokuGachaResultInfoResponse> ("data");

			if (response != null) {
				var info = new SugorokuGachaResultInfo (response);
				Cache.getInstance ().set (DefsCache.BoardGame.SUGOROKU_RESULT, info);
				Cache.getInstance ().set (DefsCache.BoardGame.SUGOROKU_ID, _gachaInfoModel._sugorokuId);
			}
		}

		/// <summary>
		/// Collects the distinct non-empty popup image URLs from every detail entry of every gacha,
		/// then loads them one at a time. Two entries with the same URL cause one load. An empty
		/// model list ends at once.
		/// </summary>
		private IEnumerator SetGachaPopupButtonImage (List<GachaInfoModel> models)
		{
			List<string> list = new List<string> ();
			if (models.Count <= 0) {
				yield break;
			}
			foreach (GachaInfoModel model in models) {
				foreach (KeyValuePair<int, Dictionary<string, object>> item in model._detailDicJsonObj) {
					GachaDetailInfo info = new GachaDetailInfo ();
					info.DeSerialize (item.Value);
					bool isSet = false;
					foreach (string url in list) {
						if (url == info._gachaPopupUrl) {
							isSet = true;
						}
					}
					if (!isSet && info._gachaPopupUrl != string.Empty) {
						list.Add (info._gachaPopupUrl);
					}
				}
			}
			if (list.Count > 0) {
				foreach (string item in list) {
					yield return StartCoroutine (
								ResourceManager.loadTexture (
									url: item
								)
							);
				}
			}
			yield return null;
		}
	}
}
