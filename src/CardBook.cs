/*
 * Runs the card book scene. openScene requests the book list, loads thumbnail bundles for the card
 * masters it returns, and then builds a single thumbnail view. Tapping a thumbnail calls
 * OnShortPressIcon, which fetches card detail only for cards whose GetFlg is set and then opens
 * the detail window. Taps on cards without that flag do nothing.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using CoffeeTool;

public class CardBook : MonoBehaviourBase
{
	public override IEnumerator openScene() 
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );
		ApiResult callback = null;

		// callback is filled inside the lambda and is only safe to read after this yield returns.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_BOOK_LIST, result => {
			callback = result;
		}));

		// Thumbnail assets are loaded before the node list is created from the same response.
		yield return StartCoroutine(_cardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Card.MASTER)));
		_objCreateList.create(createThumbnail(callback));
		yield return true;
	}

	public NodeInfoList createThumbnail(ApiResult result)
	{
		NodeInfoList nodeInfoList = new NodeInfoList();

		List<string> onClickEvents = new List<string>() {"OnShortPressIcon"}; //サムネクリックで呼ぶイベント	

		List<Dictionary<string,object>> thumbnails = JsonObject.GetListJsonDicForKey(result._data, "card_master");

		List<object> getCardList = new List<object>();

		// When the response lacks the owned-card list, every node gets an empty list instead.
		if(result._data.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST))
		{
			// This same list instance is shared by every node built below.
			getCardList = (List<object>)result._data[DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST];
		}

		// One NodeInfo collects every card node, so the book shows as a single view.
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;

		foreach(Dictionary<string,object> thumbnail in thumbnails)
		{
			Dictionary<string,object> initialDataCardModel =  new Dictionary<string, object>()
			{
				{DefsJsonKey.Thumbnail.USER_CARD_LIST,thumbnail},
				{DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST,getCardList},
				{DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION,onClickEvents},
			};

			CreateThumbnailNodeModel createThumbnailNodeModel = new CreateThumbnailNodeModel();
			createThumbnailNodeModel.DeSerialize( initialDataCardModel );

			NodeInfo.NodeData  nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_BOOK_NODE;
			nodeData._data = createThumbnailNodeModel;



			nodeInfo._nodeDataList.Add( nodeData );
			
		}

		nodeInfoList._nodeInfoList.Add( nodeInfo );

		// Registers the handler that a click event named OnShortPressIcon resolves to.
		nodeInfoList._actionList.Add(OnShortPressIcon );

		return nodeInfoList;
	}

	
	public override IEnumerator openAnimation()
	{
		_objSlideItem.animetionInSide();
		yield return true;
	}

	public override IEnumerator closeScene( SceneManager.Scenes nextScene )
	{
		// Waits for the duration the slide-out animation returns before the scene closes.
		yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
	}
	//詳細ウィンドウを開く
	public void OnOpenDetailWindow(CardBookDetailModel _model)
	{
		_detailWindow.gameObject.SetActive(true);
		StartCoroutine(_detailWindow.SetData(_model));
	}

	//詳細ウィンドウのデータ受信
	private  IEnumerator GetDetailData(object self)
	{
		CreateThumbnailNode model  = self as CreateThumbnailNode;
		// Only cards flagged as obtained trigger the detail request.
		if( model._model.getThumbnailFlg(ThumbnailFlg.GetFlg))
		{
			Dictionary<string, object> param = new Dictionary<string, object>()
			{
				{"card_id",model._model.getThumbnailId(ThumbnailId.CardId)}
			};
			ApiResult callback = null;		
			
			
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_BOOK_DETAIL,
				result => {callback = result;}, param));	

			Dictionary<string, object> ret = callback._data;
			CardBookDetailModel bookDetailModel = new CardBookDetailModel();
			bookDetailModel.DeSerialize( ret );
			// The detail window opens only after the response has been deserialized.
			OnOpenDetailWindow(bookDetailModel);

		}
	}

	//サムネ短押し
	public void OnShortPressIcon ( object self )
	{
		StartCoroutine(GetDetailData(self));
	}


	/* UI VIEW */

	[SerializeField] CreateNodeList _objCreateList;
	[SerializeField] BookDetailWindow _detailWindow;
	[SerializeField] SlideItem _objSlideItem;

	[SerializeField] CardAssetBundleManager _cardAssetBundleManager;

	/* Class */
	CardBookManager 		_cardBookManager; 		// キャラ図鑑データ
}
