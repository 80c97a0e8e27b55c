/*
 * Shows the user's card list so one card can be picked for the deck slot being edited, and hands
 * the choice back to the deck scene. openScene fetches the card list, loads thumbnails, reads the
 * deck model from the cache and builds one icon per card, marking which icons are already in the
 * current team. A short press writes the changed deck model back under the same cache key it was
 * read from, then pushes the deck scene. closeScene sends the deck to the server only when the
 * model reports a change.
 */
using System;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;


public class CardDeckSelectCard : MonoBehaviourBase
{
	[SerializeField] private CardDetailWindow 		_window;
	[SerializeField] private SlideItem				_objSlideItem;
	[SerializeField] private CardSort 				_sort;
	[SerializeField] private CreateNodeList			_objCreateList;
	[SerializeField] private CardDetailWindow		_detailWindow;
	[SerializeField] private CardAssetBundleManager _cardAssetBundleManager;


	/// <summary>
	/// Icon objects built in openScene. The same list is handed to the sort component, so both
	/// share it.
	/// </summary>
	private List<GameObject>						_objectList				= new List<GameObject>();
	private UserCardModelManager 					_userCardModelManager;
	/// <summary>
	/// Deck state for every team, restored from the cache in openScene and serialized back to the
	/// cache on a short press.
	/// </summary>
	private DeckModel								_model					= new DeckModel();


	/// <summary>
	/// The card list response drives both the thumbnail load and the node list, so the request must
	/// finish before either step starts.
	/// </summary>
	public override IEnumerator openScene()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

		ApiResult callback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, (ApiResult result) => {callback = result;}));

		// アセットバンドルのロード
		yield return StartCoroutine(
			_cardAssetBundleManager.load(
					AssetBundleUseBase.AssetBundleDataKey.CardThumbnail,
					JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Thumbnail.USER_CARD_LIST)
			)
		);

		// デッキ情報を受け取る
		_model.DeSerialize((Dictionary<string, object> )Cache.getInstance().get(DefsCache.Card.SELECT_DECK));

		// 受け取ったリザルトから表示用のリストを生成
		_objectList				= _objCreateList.create(CreateNodeInfoList(callback._data));

		// For each icon, sets its cost allowance, optional protection and whether it is already in
		// the current team.
		foreach(GameObject obj in _objectList)
		{
            // Gives each node the cost still free in the deck. For example, a max cost of 50 with
            // 42 selected gives 8.
            obj.GetComponent<CreateThumbnailNode>()._IsCostOverProtection   = _model._maxDeckCost - _model._selectDeckCost;

			// When no slot card is selected (id 0), the icon matching the current team's first
			// entry is protected.
			if(_model._selectUserCardId == 0 && _model._deckList[_model._nowSelectTeamNumber][0]._userCardId == obj.GetComponent<CreateThumbnailNode>()._model.getThumbnailId(ThumbnailId.UserCardId))
			{
				obj.GetComponent<CreateThumbnailNode>()._SetProtection = true;
			}

			// 編成に選出された状態のアイコンを設定します。
			foreach(DeckParam param in _model._deckList[_model._nowSelectTeamNumber])
			{
				// The icon ends up selected if any entry in the team matches. Otherwise the last
				// iteration leaves it unselected.
				if(param._userCardId == obj.GetComponent<CreateThumbnailNode>()._model.getThumbnailId(ThumbnailId.UserCardId))
				{
					obj.GetComponent<CreateThumbnailNode>().setNowSelect(true);
					break;
				}
				obj.GetComponent<CreateThumbnailNode>().setNowSelect(false);
			}
		}

		// ソートにアイコンリストをセットする
		_sort._ObjList			= _objectList;
		// The sort gets both the icon objects and the node list so it can reorder them together.
		_sort._ObjNodeList		= _objCreateList._objNodeList;

		yield return true;
	}

	public override IEnumerator openAnimation()
	{
		_objSlideItem.animetionInSide();
		yield return true;
	}

	/// <summary>
	/// The deck is posted to the server only if the model says the next scene needs it and the deck
	/// changed. The slide-out always runs afterwards.
	/// </summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		if(_model.isCommunicate(nextScene) && _model.isChangeDeck()){
			// 変更した編成情報をAPIサーバーに飛ばす
			ApiResult callback = null;
			Dictionary<string, object> param = _model.SerializeApiParam(false);
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_CARD_DECK, (ApiResult result) => {callback = result;}, param));
		}

		// Waits for the duration returned by the slide-out animation before the scene switch
		// continues.
		yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
	}

	public void OnLongPressedIcon(object self)
	{
		CreateThumbnailNode thumbnail 		= self as CreateThumbnailNode;
		// Only thumbnails with a card id above 0 open a detail view.
		if(thumbnail._model.getThumbnailId(ThumbnailId.CardId) > 0){
			StartCoroutine(getDetail(thumbnail));
		}
	}

	/// <summary>
	/// Requests the detail of one user card, builds the detail model from the response, then opens
	/// the window.
	/// </summary>
	private IEnumerator getDetail(CreateThumbnailNode thumbnail)
	{
		ApiResult callback = null;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("user_card_id", thumbnail._model.getThumbnailId(ThumbnailId.UserCardId));
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_DETAIL, (ApiResult result) => {callback = result;}, param));
		StartCoroutine(OnOpenDetailWindow( UserCardDetailModel.getDetail(callback), thumbnail));
	}

	public IEnumerator OnOpenDetailWindow(UserCardDetailModel userDetail, CreateThumbnailNode thumbnail)
	{
		StartCoroutine(_detailWindow.SetData(userDetail, thumbnail, false));
		yield return true;
	}

	/// <summary>
	/// Applies the picked card to the deck model, then stores the result in the cache where the
	/// deck scene reads it.
	/// </summary>
	public void OnShortPressIcon( object self )
	{
		CreateThumbnailNode thumbnail	= self as CreateThumbnailNode;
		_model.changeDeck(thumbnail._model.getThumbnailId(ThumbnailId.UserCardId));

		Cache.getInstance().set(DefsCache.Card.SELECT_DECK, _model.Serialize());

		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
	}

	/// <summary>
	/// Builds a single NodeInfo that holds one thumbnail node per card in the response.
	/// </summary>
	private NodeInfoList CreateNodeInfoList(	Dictionary<string, object> result )
	{
		NodeInfoList nodeInfoList	= new NodeInfoList();
		nodeInfoList._nodeInfoList	= new List<NodeInfo>();

		// The two delegates registered here are the methods named in the action lists passed to
		// each model below.
		nodeInfoList._actionList.Add(OnShortPressIcon);
		nodeInfoList._actionList.Add(OnLongPressedIcon);
		// クリック、ロングプレスの設定
		List<string> callActionList	= new List<string>{"OnShortPressIcon"};
		// The same long-press list is also used for protected icons, so protected cards can still
		// open their details.
		List<string> callActionList2	= new List<string>{"OnLongPressedIcon"};

		NodeInfo node	= new NodeInfo();
		List<Dictionary<string, object>> list	= JsonObject.GetListJsonDicForKey(result, DefsJsonKey.Thumbnail.USER_CARD_LIST);
		node._viewPrefabName	= DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;
		foreach(Dictionary<string, object> obj in list) {
			CreateThumbnailNodeModel model		= new CreateThumbnailNodeModel();
			model.DeSerialize(new Dictionary<string, object>{
				{ DefsJsonKey.Thumbnail.USER_CARD_LIST, obj},
				{ DefsJsonKey.Button.Action.CLICK_ACTION, callActionList},
				{ DefsJsonKey.Button.Action.LONG_PRESS_ACTION, callActionList2},
				{ DefsJsonKey.Button.Action.PROTECTION_LONG_PRESS_ACTION, callActionList2}
			});

			// 司ユニットであれば飛ばす
			if(CardElement.isOtherCardElement(model.getThumbnailStatus(ThumbnailStatus.Element))) { continue; }

			NodeInfo.NodeData nodeData		= new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_SELECT_DECK_CARD_NODE;
			nodeData._data					= model;
			node._nodeDataList.Add(nodeData);
		}

		nodeInfoList._nodeInfoList.Add(node);

		return nodeInfoList;
	}
}
