/*
 * Drives the gacha detail screen. On open it fetches the gacha list from the server, waits for
 * every image the list refers to to load, and passes the parsed models and three click handlers to
 * the select view manager. The handlers open a rates popup, a recommended-card carousel, or a
 * confirmation or shortage popup depending on the user's balance. The clicked execution button is
 * kept in _gachaExecutionButtonView and read later by the popup text builders, onClickExecution
 * and pushScene, so those rely on onClickConfirmationOpenPopup having run first. A successful draw
 * caches the result and group id and moves to the animation or result scene; the next open reads
 * that group id back to reselect the same gacha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

public class GachaDetail : MonoBehaviourBase
{

	[SerializeField] GameObject _objGachaDetailManager;
	/// <summary>
	/// Root of the recommend carousel; its active state is toggled by onClickChangeRecommendInfo
	/// and also serves as the open/closed flag.
	/// </summary>
	[SerializeField] GameObject _objGachaRecommendManager;
	/// <summary>
	/// Large popup, used for the gacha rates popup; it gets its prefab and button set in initPopup.
	/// </summary>
	[SerializeField] private PopupManager _objPopup;
	/// <summary>
	/// Small popup, shared by the confirmation and both shortage popups; it is set up in initPopup.
	/// </summary>
	[SerializeField] private PopupManager  _objPopupSmall;
	[SerializeField] private GachaRecommendSelectViewManager _gachaRecommendSelectViewManager;

	private GachaDetailListModel _gachaDetailListModel = new GachaDetailListModel ();
	/// <summary>
	/// User balances from the list response; its _calc values are what onClickConfirmationOpenPopup
	/// compares with a button's unit price.
	/// </summary>
	private GachaDetailListCategoryUserPointModel _categoryUserPointModel = new GachaDetailListCategoryUserPointModel ();

	/// <summary>
	/// Button last passed to onClickConfirmationOpenPopup; null until then, and onClickExecution
	/// sends no request while it is null.
	/// </summary>
	private GachaExecutionButtonView _gachaExecutionButtonView;

	/// <summary>
	/// Currency category to shortage popup key; only POINT and WALLET are filled in the
	/// constructor, so any other category closes the small popup instead of opening one.
	/// </summary>
	private Dictionary<GachaModel.Category, PopupManager.PopupKey> _popupKeyByGachaCategoryKey;

	public GachaDetail() {

		Dictionary<GachaModel.Category,PopupManager.PopupKey> gachaCategoryPopupKey = new Dictionary<GachaModel.Category, PopupManager.PopupKey> ();
		gachaCategoryPopupKey.Add (GachaModel.Category.POINT, PopupManager.PopupKey.NotEnoughPoint);
		gachaCategoryPopupKey.Add (GachaModel.Category.WALLET, PopupManager.PopupKey.NotEnoughWallet);
		_popupKeyByGachaCategoryKey = gachaCategoryPopupKey;
	}

	public override IEnumerator openScene ()
	{
		// The tutorial's filter-view setup runs to completion before anything else on the screen
		// is built.
		yield return StartCoroutine (SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial () );

		object tmpGroupId = Cache.getInstance().get(DefsCache.Gacha.SELECT_GROUP_ID);
		// Group id saved by finishGachaExecution after a draw; 0 when nothing is cached, which
		// keeps selectIndex at 0, the first page.
		int selectGachaGroupId = tmpGroupId != null ? Convert.ToInt32(tmpGroupId) : 0;

		// Copies the stored skip flag into GachaCache; OnBaseDestroy writes it back, so the cache
		// is the working copy while the screen is open.
		GachaCache.setFriendIsSkipAnim (GachaPlayerPrefs.getFriendIsSkipAnim ());

		// Popups must be registered before any handler set up below can open them.
		initPopup ();

		ApiResult callback = null;
		var coroutine = StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_GACHA_DETAIL_LIST, (result) => {
			callback = result;
		}));

		yield return coroutine;

		// On a missing or failed response the coroutine stops here, so the select view is never
		// initialised and the main menu is not slid in.
		if (callback == null || !callback._isSuccess || callback._processStatus != ApiResult.PROCESS_STATUS.OK) {
			yield break;
		}

		_gachaDetailListModel.DeSerialize (callback._data);
		_categoryUserPointModel.DeSerialize (_gachaDetailListModel._categoryUserPoint);

		List<GachaDetailListDetailModel> gachaDetailListModels = new List<GachaDetailListDetailModel> ();
		foreach (Dictionary<string, object> item in _gachaDetailListModel._listJsonObj) {
			GachaDetailListDetailModel tmpGachaDetailListDetailModel = new GachaDetailListDetailModel ();
			tmpGachaDetailListDetailModel.DeSerialize (item);

			gachaDetailListModels.Add (tmpGachaDetailListDetailModel);

			GachaInfoModel gachaInfoModel = new GachaInfoModel ();
			gachaInfoModel.DeSerialize (tmpGachaDetailListDetailModel._gachaInfoJsonObj);

			// Title and detail images load at the same time and both are awaited before the
			// recommend and popup images, which load one after another.
			var titleImg = StartCoroutine (setSprite(gachaInfoModel._titleImg));
			var detailImg = StartCoroutine (setSprite(gachaInfoModel._detailImg));

			yield return titleImg;
			yield return detailImg;

			GachaRecommendInfoModel recommendModel = new GachaRecommendInfoModel ();
			recommendModel.DeSerialize (gachaInfoModel._recommendInfoJsonObj);

			foreach (Dictionary<string, object> recommendItem in recommendModel._cardListJsonObj) {
				GachaRecommendCardDetailModel gachaRecommendCardDetailModel = new GachaRecommendCardDetailModel ();
				gachaRecommendCardDetailModel.DeSerialize (recommendItem);
				yield return StartCoroutine (setSprite (gachaRecommendCardDetailModel._recommendUrl));
			}

			// Each detail entry's popup image is loaded too; the int keys of the dictionary are
			// not used here.
			foreach (KeyValuePair<int, Dictionary<string, object>> detailItem in gachaInfoModel._detailDicJsonObj) {
				GachaDetailInfo gachaDetailInfo = new GachaDetailInfo ();
				gachaDetailInfo.DeSerialize (detailItem.Value);
				yield return StartCoroutine (setSprite (gachaDetailInfo._gachaPopupUrl));
			}
		}

		// Index of the cached group in the list, e.g. group ids [10, 20, 30] with a cached 20 give
		// index 1.
		int selectIndex = 0;
		if (0 < selectGachaGroupId) {
			foreach (var item in gachaDetailListModels) {
				if( selectGachaGroupId == item._gachaGroupId ) {
					break;
				}
				selectIndex++;
			}
		}

		// Order matters: this list passes unchanged through GachaDetailSelectViewManager to each
		// GachaDetailViewManager.create, so slot 0 is the confirmation handler, 1 the rates popup
		// and 2 the recommend carousel.
		var actionList = new List<UnityAction<object>> ();
		actionList.Add(onClickConfirmationOpenPopup);
		actionList.Add(onClickGachaDetailOpenPopup);
		actionList.Add(onClickRecommendInfo);

		_objGachaDetailManager.GetComponent<GachaDetailSelectViewManager> ().init (gachaDetailListModels, _categoryUserPointModel, actionList, selectIndex);

		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, true);

		yield return null;
	}

	protected override void OnBaseDestroy()
	{
		// GachaPlayerPrefs ignores a null value and only writes when it differs from what is
		// stored.
		GachaPlayerPrefs.setFriendIsSkipAnim (GachaCache.getFriendIsSkipAnim ());
	}

	/// <summary>
	/// Waits until ResourceManager.loadTexture has finished for the URL; nothing is handed back to
	/// the caller.
	/// </summary>
	private IEnumerator setSprite(string url) {
		Texture2D callbackTexture = null;

		yield return StartCoroutine (ResourceManager.loadTexture (url, (Texture2D texture) => {
			callbackTexture = texture;
		}));
	}

	#region RecommendInfo
	/// <summary>
	/// Chooses the recommend JSON by comparing the runtime type name with GachaPattern1View or
	/// GachaPattern2View. Null gives a model deserialized from an empty dictionary; any other type
	/// returns a model that was never deserialized.
	/// </summary>
	private GachaRecommendInfoModel getRecommendModleByObject(object obj) {
		var recommendModel = new GachaRecommendInfoModel ();
		if (obj == null) {
			recommendModel.DeSerialize (new Dictionary<string, object> ());
			return recommendModel;
		}
		if (obj.GetType ().ToString () == typeof(GachaPattern1View).FullName) {
			var gachaPattern1View = obj as GachaPattern1View;
			recommendModel.DeSerialize (gachaPattern1View._model._recommendInfoJsonObj);
		} else if (obj.GetType ().ToString () == typeof(GachaPattern2View).FullName) {
			var gachaPattern2View = obj as GachaPattern2View;
			recommendModel.DeSerialize (gachaPattern2View._model._recommendInfoJsonObj);
		}
		return recommendModel;
	}

	/// <summary>
	/// Overload without an argument; it opens the carousel with the model built for null input.
	/// </summary>
	public void onClickRecommendInfo() {
		onClickRecommendInfo (null);
	}

	public void onClickRecommendInfo(object self) {
		GachaRecommendInfoModel recommendModel = getRecommendModleByObject(self);

		List<GachaRecommendCardDetailModel> gachaRecommendCardDetailModelList = new List<GachaRecommendCardDetailModel> ();
		foreach (Dictionary<string, object> item in recommendModel._cardListJsonObj) {
			var gachaRecommendCardDetailModel = new GachaRecommendCardDetailModel ();
			gachaRecommendCardDetailModel.DeSerialize (item);
			gachaRecommendCardDetailModelList.Add (gachaRecommendCardDetailModel);
		}

		// The toggle runs before init and turns the carousel on; its slideInMainMenu is then
		// overridden by the slideOutMainMenu below.
		onClickChangeRecommendInfo ();
		_gachaRecommendSelectViewManager.init (gachaRecommendCardDetailModelList);
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu (true, true);
	}

	/// <summary>
	/// Closing destroys the shown image and plays a sound; both ways end by sliding the main menu
	/// in.
	/// </summary>
	public void onClickChangeRecommendInfo() {
		bool active = (_objGachaRecommendManager.activeSelf == true) ? false : true;
		_objGachaRecommendManager.SetActive (active);
		if (active == false) {
			_gachaRecommendSelectViewManager.destroyPrefab ();
			SoundManager.Instance.playSE (DefsSound.SE.se_026);
		} 
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
	}

	/// <summary>
	/// Fills the large popup with rate and card list rows built from the clicked view's recommend
	/// data.
	/// </summary>
	public void onClickGachaDetailOpenPopup(object self) {
		var recommendModel = getRecommendModleByObject (self);
		StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.GachaDetail, createNodeInfoGachaDetailPopup(recommendModel)));
	}
	#endregion

	/// <summary>
	/// Start of the draw flow: remembers the clicked button for the later steps, then finds the
	/// balance to check against its unit price.
	/// </summary>
	public void onClickConfirmationOpenPopup(object self) {
		var gachaExecutionButtonView = self as GachaExecutionButtonView;
		_gachaExecutionButtonView = gachaExecutionButtonView;
		var value = 0;
		if (gachaExecutionButtonView._model._category == GachaModel.Category.POINT) {
			value = _categoryUserPointModel._calc._pointPoint;
		} else if (gachaExecutionButtonView._model._category == GachaModel.Category.WALLET) {
			// With _isWallet only paid units count, otherwise paid plus free. E.g. paid 3, free 2,
			// price 5: without _isWallet 5 is enough and the confirmation opens; with it 3 < 5
			// opens the wallet shortage popup.
			value = gachaExecutionButtonView._model._isWallet ? _categoryUserPointModel._calc._walletPay : _categoryUserPointModel._calc._walletPay + _categoryUserPointModel._calc._walletFree;
		}

		// Only a balance strictly below the price is a shortage, so an equal balance is enough; a
		// category other than POINT or WALLET keeps value at 0.
		if (value < gachaExecutionButtonView._model._unitPrice) {
			if (_popupKeyByGachaCategoryKey.ContainsKey (gachaExecutionButtonView._model._category) ) {
				StartCoroutine (_objPopupSmall.openAnimetion (_popupKeyByGachaCategoryKey [gachaExecutionButtonView._model._category], createNodeInfoNotEnoughPopup ()));
			} else {
				_objPopupSmall.closeAnimetion ();
			}
		} else {
			StartCoroutine(_objPopupSmall.openAnimetion(PopupManager.PopupKey.Confirmation, createNodeInfoConfirmationPopup()));
		}
	}

	/// <summary>
	/// OK button of the confirmation popup; sends the group id, gacha id and draw count of the
	/// remembered button, and closes the small popup whether or not a request was sent.
	/// </summary>
	public void onClickExecution() {
		if (_gachaExecutionButtonView != null) {
			Dictionary<string, object> addParams = new Dictionary<string, object> ();
			addParams.Add (Api.AddParamKey.EXE_GACHA_GROUP_ID, _gachaExecutionButtonView._model._gachaGroupId);
			addParams.Add (Api.AddParamKey.EXE_GACHA_ID, _gachaExecutionButtonView._model._gachaId);
			addParams.Add (Api.AddParamKey.EXE_GACHA_CNT, _gachaExecutionButtonView._model._gachaCnt);

			StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.EXE_GACHA, finishGachaExecution, addParams));
		}

		_objPopupSmall.closeAnimetion ();
	}

	/// <summary>
	/// On success it stores master data and the draw result for the next scene, and caches the
	/// group id so openScene reselects this gacha; on failure nothing changes and the screen stays.
	/// </summary>
	private void finishGachaExecution(ApiResult callback) {
		if (callback._isSuccess && callback._processStatus == ApiResult.PROCESS_STATUS.OK) {
			CacheMasterDataManager.setCardRelatedMasterDataList (callback._data);
			CacheMasterDataManager.setCardSkillDataList (callback._data);
			Cache.getInstance().set (DefsCache.ApiResultData.GACHA_RESULT, callback._data);
			Cache.getInstance().set(DefsCache.Gacha.SELECT_GROUP_ID, _gachaExecutionButtonView._model._gachaGroupId);

			pushScene ();
		}
	}
		
	private void pushScene()
	{
		// Point draws with the skip flag set go straight to the result scene; all other draws show
		// the animation first.
		if( _gachaExecutionButtonView._model._category == GachaModel.Category.POINT && GachaCache.getFriendIsSkipAnim()) {
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.GachaResult);	
		} else {
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.GachaAnim);
		}
	}

	public void onClickPurchase() {
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.Purchase);
	}

	/// <summary>
	/// Creates both popup views and registers a title and button set per popup key; the
	/// confirmation OK calls onClickExecution, and the wallet shortage popup adds a shop button to
	/// onClickPurchase.
	/// </summary>
	private void initPopup() {
		_objPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_LARGE);
		_objPopupSmall.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);

		List<PopupButtonModel> gachaDetailPopupButtonList = new List<PopupButtonModel> ();
		gachaDetailPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion));

		List<PopupButtonModel> confirmationPopupButtonList = new List<PopupButtonModel> ();
		confirmationPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion));
		confirmationPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, onClickExecution));

		List<PopupButtonModel> notEnoughPointPopupButtonList = new List<PopupButtonModel> ();
		notEnoughPointPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion));

		List<PopupButtonModel> notEnoughWalletPopupButtonList = new List<PopupButtonModel> ();
		notEnoughWalletPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSmall.closeAnimetion));
		notEnoughWalletPopupButtonList.Add (new  PopupButtonModel(DefsStr.PopupButtonText.SHOP, DefsClient.CommonSpriteNames.BTN_ON, onClickPurchase));

		_objPopup.setPopupButtonData (PopupManager.PopupKey.GachaDetail, DefsStr.ConceptName.GACHA + "について", gachaDetailPopupButtonList);
		_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.Confirmation, "確認", confirmationPopupButtonList);
		_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.NotEnoughPoint, DefsStr.ConceptName.GACHA_POINT + "不足", notEnoughPointPopupButtonList);
		_objPopupSmall.setPopupButtonData (PopupManager.PopupKey.NotEnoughWallet, DefsStr.ConceptName.WALLER_ITEM + "不足", notEnoughWalletPopupButtonList);
	}

	/// <summary>
	/// Rows in order: a rates heading, each line of _provisionInfo, a card list heading, then each
	/// key of _provisionListDic followed by one "key value" row per entry; every row becomes its
	/// own NodeInfo holding one text NodeData.
	/// </summary>
	private NodeInfoList createNodeInfoGachaDetailPopup(GachaRecommendInfoModel recommendModel) {
		NodeInfoList nodeInfoList = new NodeInfoList ();
		var createTextModelList = new List<Dictionary<string, object>> ();

		createTextModelList.Add (CreateText.createPopupText ("レア度別提供割合"));
		if (string.Empty != recommendModel._provisionInfo) {
			// CRLF is listed before CR and LF so it counts as one break; a literal backslash-n
			// also splits. Empty parts are kept, so blank lines become empty rows.
			var provisionInfo = recommendModel._provisionInfo.Split (new string[] {"\r\n","\r","\n", "\\n"},StringSplitOptions.None);
			foreach (var item in provisionInfo) {
				createTextModelList.Add (CreateText.createPopupText (item));
			}
		}

		createTextModelList.Add (CreateText.createPopupText ("出現" + DefsStr.ConceptName.CARD + "一覧"));
		foreach (KeyValuePair<string, Dictionary<string,string>> item in recommendModel._provisionListDic) {
			createTextModelList.Add (CreateText.createPopupText (item.Key));
			foreach (var detailItem in item.Value) {
				createTextModelList.Add (CreateText.createPopupText (detailItem.Key + " " + detailItem.Value));
			}
		}

		foreach (Dictionary<string, object> json in createTextModelList) {
			var createTextModel = new CreateTextModel ();
			createTextModel.DeSerialize (json);

			var nodeInfo = createNodeInfo (DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW);
			var nodeData = createNodeInfoNodeData (createTextModel, DefsClient.NodeDataPrefabPaths.TEXT);
			nodeInfo._nodeDataList.Add (nodeData);
			nodeInfoList._nodeInfoList.Add (nodeInfo);
		}

		return nodeInfoList;
	}

	/// <summary>
	/// Two left-aligned rows: a sentence naming the currency, button name and draw count, then a
	/// closing question. It reads _gachaExecutionButtonView, so it only works after
	/// onClickConfirmationOpenPopup.
	/// </summary>
	private NodeInfoList createNodeInfoConfirmationPopup() {
		NodeInfoList nodeInfoList = new NodeInfoList ();

		// Every category other than POINT is worded as the wallet item.
		var name = _gachaExecutionButtonView._model._category != GachaModel.Category.POINT ? DefsStr.ConceptName.WALLER_ITEM : DefsStr.ConceptName.GACHA_POINT;
		var text = name + _gachaExecutionButtonView._model._gachaBtnName + "で" + DefsStr.ConceptName.GACHA + "を" + _gachaExecutionButtonView._model._gachaCnt + "回引きます。";
		var createTextModelList = new List<Dictionary<string, object>> ();
		createTextModelList.Add (CreateText.createPopupText (text, Defs.ALIGNMENT_LEFT));
		createTextModelList.Add (CreateText.createPopupText ("よろしいですか？", Defs.ALIGNMENT_LEFT));

		foreach (Dictionary<string, object> json in createTextModelList) {
			var createTextModel = new CreateTextModel ();
			createTextModel.DeSerialize (json);

			var nodeInfo = createNodeInfo (DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW);
			var nodeData = createNodeInfoNodeData (createTextModel, DefsClient.NodeDataPrefabPaths.TEXT);
			nodeInfo._nodeDataList.Add (nodeData);
			nodeInfoList._nodeInfoList.Add (nodeInfo);
		}

		return nodeInfoList;
	}

	/// <summary>
	/// One centred row saying the currency is short, using the same naming rule as the confirmation
	/// text.
	/// </summary>
	private NodeInfoList createNodeInfoNotEnoughPopup() {
		var name = _gachaExecutionButtonView._model._category != GachaModel.Category.POINT ? DefsStr.ConceptName.WALLER_ITEM : DefsStr.ConceptName.GACHA_POINT;

		NodeInfoList nodeInfoList = new NodeInfoList ();
		var createTextModelList = new List<Dictionary<string, object>> ();
		createTextModelList.Add (CreateText.createPopupText (name + "が不足しています", Defs.ALIGNMENT_CENTER));

		foreach (Dictionary<string, object> json in createTextModelList) {
			var createTextModel = new CreateTextModel ();
			createTextModel.DeSerialize (json);

			var nodeInfo = createNodeInfo (DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW);
			var nodeData = createNodeInfoNodeData (createTextModel, DefsClient.NodeDataPrefabPaths.TEXT);
			nodeInfo._nodeDataList.Add (nodeData);
			nodeInfoList._nodeInfoList.Add (nodeInfo);
		}

		return nodeInfoList;
	}

	private NodeInfo.NodeData createNodeInfoNodeData(object obj, string prfabName)
	{
		NodeInfo.NodeData nodeData = new NodeInfo.NodeData ();
		nodeData._data = obj;
		nodeData._prfabName = prfabName;

		return nodeData;
	}

	private NodeInfo createNodeInfo(string viewPrefabName)
	{
		NodeInfo nodeInfo = new NodeInfo ();
		nodeInfo._viewPrefabName = viewPrefabName;

		return nodeInfo;
	}
}
