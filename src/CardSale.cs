/*
 * Runs the card sale screen. When the screen opens, it fetches the user's card list, loads the
 * card thumbnail asset bundles, sets up two popups and builds a thumbnail node list that CardSort
 * orders. Tapping a node calls click, which keeps up to ten selected nodes in _selectList and
 * refreshes the count text, the summed price and the sale buttons. openConfirmation shows the
 * selected nodes in the confirmation popup, and its OK button runs exeCardSale. exeCardSale posts
 * the user card ids, shows the result popup and, on success, destroys the sold nodes.
 * initializationPopup must run before either popup opens, because it registers the "confirmation"
 * and "result" models.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

public class CardSale : MonoBehaviourBase
{
	[SerializeField]
	private CardSort _sort;

	[SerializeField]
	private PopupManager _objSalePopup;

	[SerializeField]
	private PopupManager _objConfPopup;

	[SerializeField]
	private CreateNodeList _objCreateNodeList;

	[SerializeField]
	private SlideItem _objSlideItem;

	[SerializeField]
	private Text _objSelectUnitText;

	[SerializeField]
	private Text _objGetGoldText;

	[SerializeField]
	private CardAssetBundleManager _cardAssetBundleManager;

	[SerializeField]
	private CardSaleButtons _buttonsView;

	/// <summary>
	/// 売却選択リスト
	/// </summary>
	private List<CreateThumbnailNode> _selectList = new List<CreateThumbnailNode>();

	public override IEnumerator openScene ()
	{
		// The lambda fills callback while the request coroutine runs. Its _apiStatus is not
		// checked here, so the rest of openScene reads _data exactly as returned.
		ApiResult callback = null;
		yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.GET_USER_CARD_LIST, (result) => {
			callback = result;
		}));	
		
		// Master data is stored before the asset bundle load and node creation below, which read
		// card data from the same response.
		CacheMasterDataManager.setCardRelatedMasterDataList (callback._data);
		
		//アセットバンドルをロードする
		yield return StartCoroutine (_cardAssetBundleManager.load (AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, JsonObject.GetListJsonDicForKey (callback._data, DefsJsonKey.Card.MASTER)));
		// The popup models must exist before any node can lead to openConfirmation.
		yield return StartCoroutine (initializationPopup ());

		//ソート情報にアクセスしnodeリストを入れる	
		_sort._ObjList = _objCreateNodeList.create (createUserCardList (callback));
		// CardSort gets both the object list and the node list from CreateNodeList, so later
		// removeObject calls work on the same sets.
		_sort._ObjNodeList = _objCreateNodeList._objNodeList;
		// Starts with an empty selection: "0/10", price 0, and sale buttons set for a count of
		// zero.
		clear ();
		yield return true;
	}
	
	public override IEnumerator openAnimation ()
	{
		_objSlideItem.animetionInSide ();
		yield return true;
	}
	
	public override IEnumerator closeScene (SceneManager.Scenes nextScene)
	{
		// The scene waits exactly as long as the duration returned by the slide-out animation.
		yield return new WaitForSeconds (_objSlideItem.animetionOutSide ());
	}

	/// <summary>
	/// popupの初期設定
	/// </summary>
	IEnumerator initializationPopup ()
	{
		_objSalePopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);
		_objConfPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_MIDDLE);

		List<PopupButtonModel> confirmationButtonModel = new List<PopupButtonModel> ();
		// Cancel only closes the confirmation popup. OK calls exeCardSale, which closes the popup
		// after starting the sale.
		confirmationButtonModel.Add (new PopupButtonModel ("キャンセル", "btn_on", _objConfPopup.closeAnimetion));
		confirmationButtonModel.Add (new PopupButtonModel ("OK", "btn_on", exeCardSale));
		PopupButtonModelList confirmationPopupModel = new PopupButtonModelList ();
		// The "confirmation" id is the key that openConfirmation passes to openAnimetion.
		confirmationPopupModel.setModel ("confirmation", "確認", confirmationButtonModel, null, "選択した選手を引退させますか？");
		
		List<PopupButtonModel> resultButtonModel = new List<PopupButtonModel> ();
		resultButtonModel.Add (new PopupButtonModel ("閉じる", "btn_on", _objSalePopup.closeAnimetion));
		PopupButtonModelList resultPopupModel = new PopupButtonModelList ();
		// The "result" id is the key that cardSaleApi uses to open this popup.
		resultPopupModel.setModel ("result", "結果", resultButtonModel, null);

		List<PopupButtonModelList> saleModelList = new List<PopupButtonModelList> ();
		saleModelList.Add (resultPopupModel);
		List<PopupButtonModelList> confModelList = new List<PopupButtonModelList> ();
		confModelList.Add (confirmationPopupModel);
		_objSalePopup.setButtonModelList (saleModelList);
		_objConfPopup.setButtonModelList (confModelList);
		yield return true;
	}

	/// <summary>
	/// ユニット売却リストを空にする。Updateを呼ばない為、selectまたはunselectをして更新作業する
	/// </summary>
	public void clear ()
	{
		// Each node's clearSelect decides removal. Nodes for which it returns false stay in the
		// list and are still counted and priced below.
		_selectList.RemoveAll ((node) => {
			return node.clearSelect ();
		});
		// The count is shown against the fixed limit of ten that click enforces.
		_objSelectUnitText.text = _selectList.Count.ToString () + "/10"; 
		int price = 0;
		foreach (CreateThumbnailNode node in _selectList) {
			// The gold shown is the sum of Price over the nodes still selected; for example, three
			// cards priced 100, 100 and 50 show "250".
			price += node._model.getThumbnailStatus (ThumbnailStatus.Price);
		}
		_objGetGoldText.text = price.ToString ();
		updateParams ();
	}

	/// <summary>
	/// ユニット売却前の確認ポップアップ表示
	/// </summary>
	public void openConfirmation ()
	{
		// With nothing selected, the confirmation popup is not opened.
		if (_selectList.Count > 0) {
			// Touch protection is set on the result popup (_objSalePopup), not on the confirmation
			// popup being opened.
			_objSalePopup.setTouchProtection (true);
			// The popup contents are built from the selection as it stands at this moment.
			StartCoroutine (_objConfPopup.openAnimetion ("confirmation", createSaleCardList ()));
		}
	}

	/// <summary>
	/// ユニット売却を行い結果表示ポップアップをオープン
	/// </summary>
	public void exeCardSale ()
	{
		// StartCoroutine runs cardSaleApi up to its first yield, so the user card ids are
		// collected from _selectList before the buttons are changed and the popup is closed.
		StartCoroutine (cardSaleApi ());
		// Passing 0 puts the sale buttons into their empty-selection state while the request is in
		// flight. A failed request resets them from the current count through updateParams.
		_buttonsView.interactableButtonsBySelectListCount (0);
		_objConfPopup.closeAnimetion ();
	}

	/// <summary>
	/// ユニット売却Api
	/// </summary>
	private IEnumerator cardSaleApi ()
	{
		List<int> _userCardIdList = new List<int> ();
		
		foreach (CreateThumbnailNode node in _selectList) {
			// Each selected node adds its UserCardId, and the whole list is sent as the "id"
			// parameter.
			_userCardIdList.Add (node._model.getThumbnailId (ThumbnailId.UserCardId));
		}
		
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add ("id", _userCardIdList);
		ApiResult callback = null;
		yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.EXE_CARD_SALE, (apiResult) => {
			callback = apiResult;
		}, param));
		
		// On any non-OK status, the selection and nodes are kept, the buttons are reset from the
		// current count, and no result popup is shown.
		if (callback._apiStatus != ApiResult.STATUS.OK) {
			updateParams ();
			yield break;
		}
		
		//所持お金
		SingletonMonoBehaviour<SceneManager>.Instance._MoneyPoint = JsonObject.GetIntegerForKey (callback._data, "money");
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>> ();
		// Each dictionary becomes one centred text line of font size 30 in the result popup, read
		// by CreateTextModel below.
		result.Add (new Dictionary<string,object> () {
			{
				"text",
				DefsStr.ConceptName.CARD + "を引退しました"
			},
			{
				"alignment",
				"center"
			},
			{
				"fontSize",
				30
			},
		});
		result.Add (new Dictionary<string,object> () {
			{
				"text",
				"所持ゴールド : " + JsonObject.GetStringForKey(callback._data,"money")
			},
			{
				"alignment",
				"center"
			},
			{
				"fontSize",
				30
			},
		});
		NodeInfoList resultList = new NodeInfoList ();
		NodeInfo resultNodeInfo = new NodeInfo ();
		// One NodeInfo using the popup text view holds both lines as TEXT node data.
		resultNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
		foreach (Dictionary<string, object> resultObj in result) {
			CreateTextModel resultNodeInfoModel = new CreateTextModel ();
			resultNodeInfoModel.DeSerialize (resultObj);
			NodeInfo.NodeData resultNodeDataInfo = new NodeInfo.NodeData ();
			resultNodeDataInfo._data = resultNodeInfoModel;
			resultNodeDataInfo._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			resultNodeInfo._nodeDataList.Add (resultNodeDataInfo);
		}
		resultList._nodeInfoList.Add (resultNodeInfo);
		// Node removal waits until the result popup's opening coroutine finishes.
		yield return StartCoroutine (_objSalePopup.openAnimetion ("result", resultList));
		
		//もし成功ならば、売却候補リストの中身と、売却済みノードを表示から外す
		if (callback._apiStatus == ApiResult.STATUS.OK) {
			//売却したカードの表示を画面から無くし、GameObjectを消す
			_selectList.RemoveAll ((node) => {
				// Each sold node is taken out of CardSort before its GameObject is destroyed.
				// Returning true for every node empties _selectList.
				_sort.removeObject (node.gameObject);
				Destroy (node.gameObject);
				return true;
			});
			// After the removal the count is zero, so this shows "0/10" and the price loop below
			// gives "0".
			_objSelectUnitText.text = _selectList.Count.ToString () + "/10"; 
			int price = 0;
			foreach (CreateThumbnailNode node in _selectList) {
				price += node._model.getThumbnailStatus (ThumbnailStatus.Price);
			}
			_objGetGoldText.text = price.ToString ();
		}
	}
		
	/// <summary>
	/// 候補に入れ込む処理
	/// </summary>
	/// <param name="self">Self.</param>
	private void click (object self)
	{
		//候補から外す処理
		CreateThumbnailNode node = self as CreateThumbnailNode;
		// changeSelect flips the node's selection state and returns the new state.
		bool isSelect = node.changeSelect ();
		if (isSelect) {
			// The tenth selection is the last one accepted. With ten already selected, another tap
			// selects the node and the else branch flips it straight back, leaving "10/10".
			if (_selectList.Count < 10) {
				_selectList.Add (node);
			} else {
				node.changeSelect ();
			}
		} else {
			// Deselecting a node that is not in the list leaves the list unchanged.
			_selectList.Remove (node);
		}
		_objSelectUnitText.text = _selectList.Count.ToString () + "/10"; 
		int price = 0;
		foreach (CreateThumbnailNode nodeList in _selectList) {
			price += nodeList._model.getThumbnailStatus (ThumbnailStatus.Price);
		}
		_objGetGoldText.text = price.ToString ();
		updateParams ();
	}

	/// <summary>
	/// Longs the press.
	/// </summary>
	/// <param name="self">Self.</param>
	private void longPress (object self)
	{
		Lg.d ("longPress");
	}

	#region データ構築

	/// <summary>
	/// サムネイル表示用受け皿
	/// </summary>
	/// <returns>The unit list.</returns>
	public NodeInfoList createUserCardList (ApiResult result)
	{
		NodeInfoList nodeInfos = new NodeInfoList ();
		// アクションを指定
		List<string> actionNameList = new List<string> () { "click" };
		// アクションを指定
		List<string> longPressActionNameList = new List<string> () { "longPress" };

		// アクション名とデータを紐付け
		List<Dictionary<string, object>> jsonList = JsonObject.GetListJsonDicForKey (result._data, DefsJsonKey.Thumbnail.USER_CARD_LIST);
		// NodeListの生成情報を作成
		NodeInfo nodeInfo = new NodeInfo ();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;

		// Each user card dictionary is wrapped under USER_CARD_LIST together with the click and
		// long-press action name lists, so every node carries the same two action names.
		foreach (Dictionary<string, object> userCardList in jsonList) {
			//         ユーザーカード               アクション                     ロングプレスアクション
			Dictionary<string, object> json = new Dictionary<string, object> () {
				{  DefsJsonKey.Thumbnail.USER_CARD_LIST,         userCardList        },
				{  DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION,     actionNameList      },
				{  DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION,          longPressActionNameList }
			};
	
			// モデルを作成
			CreateThumbnailNodeModel model = new CreateThumbnailNodeModel ();
			// CreateThumbnailNodeModel reads the card data and the action names from the wrapped
			// dictionary.
			model.DeSerialize (json);
	
			// データ情報を作成
			NodeInfo.NodeData nodeDate = new NodeInfo.NodeData ();
			// Every card becomes a THUMBNAIL_SALE_NODE inside the single THUMBNAIL_VIEW NodeInfo.
			nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_SALE_NODE;
			nodeDate._data = model;
			// 生成リストに追加
			nodeInfo._nodeDataList.Add (nodeDate);
		}
		nodeInfos._nodeInfoList.Add (nodeInfo);
		
		// アクションを追加
		nodeInfos._actionList.Add (this.longPress);
		// The method names of these delegates, "longPress" and "click", equal the action name
		// strings above. The node classes here pick actions by comparing names with Method.Name.
		nodeInfos._actionList.Add (this.click);

		return nodeInfos;
	}

	/// <summary>
	/// サムネイル表示用受け皿
	/// </summary>
	/// <returns>The unit list.</returns>
	public NodeInfoList createSaleCardList ()
	{
		NodeInfoList nodeInfos = new NodeInfoList ();
		// アクションを指定
		List<string> longPressActionNameList = new List<string> () { "longPress" };
		// NodeListの生成情報を作成
		NodeInfo nodeInfo = new NodeInfo ();
		// The confirmation popup uses SALE_THUMBNAIL_VIEW with the same node prefab and the very
		// model objects of the selected nodes.
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.SALE_THUMBNAIL_VIEW;
		foreach (CreateThumbnailNode node in _selectList) {	
			// データ情報を作成
			NodeInfo.NodeData nodeDate = new NodeInfo.NodeData ();
			nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_SALE_NODE;
			// The models are shared, not rebuilt, so they still carry the "click" action name.
			// Only the longPress delegate is supplied here, so no click action can be matched.
			nodeDate._data = node._model;
			// 生成リストに追加
			nodeInfo._nodeDataList.Add (nodeDate);
		}
		nodeInfos._nodeInfoList.Add (nodeInfo);
		
		// アクションを追加
		nodeInfos._actionList.Add (this.longPress);

		return nodeInfos;
	}
	#endregion

	//売却ボタンを押せるかの監視
	private void updateParams ()
	{
		// The buttons view is given only the selection count.
		_buttonsView.interactableButtonsBySelectListCount (_selectList.Count);
	}

}
