/*
 * Runs the present screen, with one tab for unreceived presents and one for the received history.
 * Either tab fetches its list through ApiManager, wraps each entry in a button model, loads card
 * thumbnails and then rebuilds the node list. A shared request number drops responses that a later
 * tab switch has made stale. A single receipt posts the present id and opens a completion popup
 * whose OK button reloads the list, while a bulk receipt reloads the list directly on success.
 * openScene loads the list before it defines that popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;


/*プレゼントスクリーンのスクリプト*/
public class Present : MonoBehaviourBase
{
	[SerializeField] private CreateNodeList _objCreateList;//!< ノード生成リスト
	[SerializeField] private PopupManager _objPopup;//!< ポップアップレベルの親
	[SerializeField] private SlideItem _objSlideItem;

	[SerializeField] private Button _bulkReceivingButton;
	[SerializeField] private Button _giftsListButton;
	[SerializeField] private Text _giftsListText;
	[SerializeField] private Button _historyListButton;
	[SerializeField] private Text _historyListText;
	[SerializeField] private CardAssetBundleManager _cardAssetBundleManager;
	[SerializeField] private Text _isNotText;

	/// <summary>
	/// Raised by each list request; a coroutine whose captured number no longer matches stops
	/// without touching the list.
	/// </summary>
	private int _listRequestNo;//!< 最新のリスト取得要求の番号

	/// <summary>開始処理</summary>
	public override IEnumerator openScene()
	{
		//メインスライドイン
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, true);

		//プレゼント受け取り画面
		yield return StartCoroutine(presentListApi());

		//ポップアップ定義
		InitPopup();

		yield return true;
	}

	/// <summary>開始アニメーション</summary>
	public override IEnumerator openAnimation()
	{
		//サイドスライドイン
		_objSlideItem.animetionInSide ();

		yield return true;
	}

	/// <summary>終了処理</summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{

		//サイドスライドアウト
		yield return new WaitForSeconds(_objSlideItem.animetionOutSide ());
	}

	//ポップアップ
	private void InitPopup()
	{
		// The popup is registered under "ReceivePrecent", which receivePresentApi opens after a
		// single receipt; its only OK button calls getPresentListApi, so the list refreshes when
		// the user dismisses it.
		_objPopup.createPopupViewPrefab (DefsClient.PopupPrefabPaths.VIEW_SMALL);

		List<PopupButtonModel> tmpPopupButtonModelList = new  List<PopupButtonModel>();
		PopupButtonModelList tmpPopupButtonListModel = new PopupButtonModelList();

		tmpPopupButtonModelList.Add (new PopupButtonModel ("OK", "btn_on",getPresentListApi));
		tmpPopupButtonListModel.setModel ("ReceivePrecent", "プレゼント受け取り", tmpPopupButtonModelList);

		List<PopupButtonModelList> tmpPopupButtonList = new  List<PopupButtonModelList>();
		tmpPopupButtonList.Add (tmpPopupButtonListModel);

		_objPopup.setButtonModelList (tmpPopupButtonList);
	}

	//タブボタンの画像と文字色を切り替える
	private void changeButtonImage(bool isPresentList)
	{
		// The active tab gets "btn_tab_s_on" with white text, the other tab "btn_tab_s_off" with
		// Defs.FONT_COLOR_BLUE.
		Sprite[] commonAtlas = Resources.LoadAll<Sprite>("Atlas/commonAtlas");
		if (isPresentList)
		{
			_giftsListButton.image.sprite = Array.Find(commonAtlas, sprite => sprite.name.Equals("btn_tab_s_on"));
			_giftsListText.color = Color.white;
			_historyListButton.image.sprite = Array.Find(commonAtlas, sprite => sprite.name.Equals("btn_tab_s_off"));
			_historyListText.color = Defs.FONT_COLOR_BLUE;
		}
		else
		{
			_giftsListButton.image.sprite = Array.Find(commonAtlas, sprite => sprite.name.Equals("btn_tab_s_off"));
			_giftsListText.color = Defs.FONT_COLOR_BLUE;
			_historyListButton.image.sprite = Array.Find(commonAtlas, sprite => sprite.name.Equals("btn_tab_s_on"));
			_historyListText.color = Color.white;
		}
	}

	//未受け取りのアイテムのリストを取得
	public void getPresentListApi()
	{
		// The reload runs in the background while the buttons switch at once; the popup is closed
		// here because this method is also the popup's OK callback.
		StartCoroutine(presentListApi());
		_bulkReceivingButton.gameObject.SetActive(true);
		_bulkReceivingButton.enabled = true;
		changeButtonImage(true);

		_objPopup.closeAnimetion ();
	}

	//受け取ったアイテムの履歴リストを取得
	public void getPresentHistoryListApi()
	{
		StartCoroutine(presentHistoryListApi());
		// The bulk receive button is hidden and disabled on the history tab.
		_bulkReceivingButton.gameObject.SetActive(false);
		_bulkReceivingButton.enabled = false;
		changeButtonImage(false);
	}

	//未受け取りのアイテムのリスト
	private IEnumerator presentListApi()
	{
		// After every wait the captured number is compared with _listRequestNo; e.g. if the
		// present list is requested as 1 and the user switches to history as 2 before it returns,
		// request 1 stops at the check and history is shown.
		int requestNo = ++_listRequestNo;
		List<string> tmpActionList = new List<string> ();
		tmpActionList.Add ("receiveButtonApi");//一括受け取りが完了したイベントが発生するように

		ApiResult resultAccessCheck = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PRESENT_LIST,
			(result) =>
			{
				resultAccessCheck = result;
			}));

		if (requestNo != _listRequestNo) yield break;

		List<object> presentList = (List<object>)resultAccessCheck._data["present_list"];

		// The empty-list text shows only when the list has no entries.
		_isNotText.enabled = (presentList.Count > 0) ? false : true;

		NodeInfoList m_listInfo = new NodeInfoList ();
		NodeInfo m_tmpPrfabInfo= new NodeInfo();
		// All entries go into one NodeInfo that uses the present information view.
		m_tmpPrfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.PRESENT_INFORMATION_VIEW;
		//ノードデータにセット
		foreach(var data in presentList)
		{
			var obj = data as Dictionary<string, object>;
			// Every entry gets the action name list under "action" before the model reads it, and
			// the method of that name is added to _actionList further down.
			obj.Add("action",tmpActionList);

			CreatePresentInformationButtonModel model = new CreatePresentInformationButtonModel ();
			model.DeSerialize (obj);

			NodeInfo.NodeData tmpNodeDate = new NodeInfo.NodeData();
			tmpNodeDate._prfabName = DefsClient.NodeDataPrefabPaths.PRESENT_INFORMATION_BUTTON;
			tmpNodeDate._data = model;

			m_tmpPrfabInfo._nodeDataList.Add(tmpNodeDate);
		}



		// Card thumbnails for the entries load before the list is built, so the request number is
		// checked again after this wait.
		yield return StartCoroutine(_cardAssetBundleManager.loadByPresent(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, m_tmpPrfabInfo));

		if (requestNo != _listRequestNo) yield break;

		// The old list is deleted only once both checks have passed, so a dropped request leaves
		// the shown list as it was.
		m_listInfo._nodeInfoList.Add(m_tmpPrfabInfo);
		m_listInfo._actionList.Add (receiveButtonApi);

		//既存のリストを所削除
		_objCreateList.deleteCreateList ();

		//リストを生成
		_objCreateList.create (m_listInfo);
	}

	//アイテム受け取り済みのアイテムのリスト
	private IEnumerator presentHistoryListApi()
	{
		// Same steps as presentListApi but against the sent-present history endpoint; because it
		// shares _listRequestNo, whichever tab was chosen last wins.
		int requestNo = ++_listRequestNo;
		List<string> tmpActionList = new List<string> ();
		tmpActionList.Add ("receiveButtonApi");//一括受け取りが完了したイベントが発生するように

		ApiResult resultAccessCheck = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SEND_PRESENT_HISTORY_LIST,
			(result) =>
			{
				resultAccessCheck = result;
			}));

		if (requestNo != _listRequestNo) yield break;

		// The history response is read from the same "present_list" key as the present list.
		List<object> presentList = (List<object>)resultAccessCheck._data["present_list"];

		_isNotText.enabled = (presentList.Count > 0) ? false : true;

		NodeInfoList m_listInfo = new NodeInfoList ();
		NodeInfo m_tmpPrfabInfo= new NodeInfo();
		m_tmpPrfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.PRESENT_INFORMATION_VIEW;
		//ノードデータにセット
		foreach(var data in presentList)
		{
			var obj = data as Dictionary<string, object>;
			obj.Add("action",tmpActionList);

			CreatePresentInformationButtonModel model = new CreatePresentInformationButtonModel ();
			model.DeSerialize (obj);

			NodeInfo.NodeData tmpNodeDate = new NodeInfo.NodeData();
			tmpNodeDate._prfabName = DefsClient.NodeDataPrefabPaths.PRESENT_INFORMATION_BUTTON;
			tmpNodeDate._data = model;

			m_tmpPrfabInfo._nodeDataList.Add(tmpNodeDate);
		}

		yield return StartCoroutine(_cardAssetBundleManager.loadByPresent(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, m_tmpPrfabInfo));

		if (requestNo != _listRequestNo) yield break;

		m_listInfo._nodeInfoList.Add(m_tmpPrfabInfo);
		m_listInfo._actionList.Add (receiveButtonApi);

		//既存のリストを所削除
		_objCreateList.deleteCreateList ();

		//リストを生成
		_objCreateList.create (m_listInfo);
	}

	//アイテムをうけとる
	private void receiveButtonApi(object self)
	{
		StartCoroutine(receivePresentApi (self));
	}

	//リストに表示されているアイテムを一括で受け取る
	public void bulkReceivingPresent(){
		StartCoroutine(bulkReceivingPresentApi ());
	}


	//アイテムをうけとる
	private IEnumerator receivePresentApi (object self)
	{
		// self is the pressed list button; its model id is sent as pid with type SINGLE.
		var obj = self as CreatePresentInformationButton;

		Dictionary<string, object> param = new Dictionary<string, object> ();

		param.Add ("type", "SINGLE");
		param.Add ("pid", obj._model._id);

		ApiResult resultAccessCheck = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SEND_PRESENT,
			(result) =>
			{
				resultAccessCheck = result;
			},param)
		);

		//受け取れたら
		if(string.IsNullOrEmpty(resultAccessCheck._processMessage))
		{
			//完了ポップアップ
			var jsonText = new Dictionary<string, object>
			{
				{ "text", resultAccessCheck._apiMessage },
				{ "alignment", "left" },
				{ "fontSize", 30 }
			};

			// Success is judged by an empty _processMessage; the server's _apiMessage then becomes
			// one left-aligned text node at font size 30 in the completion popup. A non-empty
			// _processMessage leads to no further action here.
			NodeInfoList listInfoTex = new NodeInfoList ();

			{
				CreateTextModel m_textModel = new CreateTextModel ();
				m_textModel.DeSerialize (jsonText);
				NodeInfo tmpPrfabInfo = new NodeInfo ();
				tmpPrfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
				NodeInfo.NodeData tmpNodeDate = new NodeInfo.NodeData();
				tmpNodeDate._data = m_textModel;
				tmpNodeDate._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				tmpPrfabInfo._nodeDataList.Add (tmpNodeDate);
				listInfoTex._nodeInfoList.Add (tmpPrfabInfo);
			}

			//ユーザー情報を更新
			StartCoroutine (SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi ());

			//完了ポップアップを開く
			StartCoroutine (_objPopup.openAnimetion ("ReceivePrecent", listInfoTex));
		}
	}

	//すべてのアイテムを一括で受け取る
	private IEnumerator bulkReceivingPresentApi()
	{
		// Bulk receipt sends type ALL_GET with no pid; on success the user info is refreshed and
		// getPresentListApi reloads the list, which also resets the tabs to the present list.
		Dictionary<string, object> param = new Dictionary<string, object> ();

		param.Add ("type", "ALL_GET");

		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SEND_PRESENT,
			(result) =>
		{
			if(result._isSuccess)
			{
				StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi ());
				getPresentListApi();
			}

			},param)
		);

	}
}
