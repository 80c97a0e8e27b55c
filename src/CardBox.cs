/*
 * Runs the card box scene, which lists the user's cards under two tabs. openScene loads the tab
 * sprites, fetches the user card list and caches its master data, and shows the possession count
 * from user info. It then loads thumbnail bundles and builds both lists from one response, split
 * by card element. changeList switches tabs by swapping sprites, colors and active lists. A short
 * press fetches the card's detail and opens the detail window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CoffeeTool;

public class CardBox : MonoBehaviourBase
{
	public override IEnumerator openScene() 
	{
		ApiResult callback = null;

		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );

		//ソートボタン読込
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/commonAtlas");

		// Array.Find returns null if no sprite in the atlas has this name.
		_leftSortOn = Array.Find<Sprite>(sprites, (sprite) =>
		{
			return sprite.name.Equals("sort_left_on");
		});

		_leftSortOff = Array.Find<Sprite>(sprites, (sprite) =>
		{
			return sprite.name.Equals("sort_left_off");
		});

		_rightSortOn = Array.Find<Sprite>(sprites, (sprite) =>
		{
			return sprite.name.Equals("sort_right_on");
		});

		_rightSortOff = Array.Find<Sprite>(sprites, (sprite) =>
		{
			return sprite.name.Equals("sort_right_off");
		});

		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, result => {
			callback = result;
		}));

		// Must run before createUserCardList, which looks up each card's master through this
		// cache.
		CacheMasterDataManager.setCardRelatedMasterDataList(callback._data); 	// マスターデータをキャッシュにのせる

		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, result => {
			Dictionary<string, object> _user_info = JsonObject.GetJsonDicForKey( result._data, DefsJsonKey.UserInfo.USER_INFO_KEY);
			// Shows the count as held/max, e.g. 45/100.
			this._cardPossessionText.text = JsonObject.GetStringForKey(_user_info, DefsJsonKey.UserInfo.UNIT_CNT) + "/" + JsonObject.GetStringForKey(_user_info, DefsJsonKey.UserInfo.UNIT_MAX);
		}));

		yield return StartCoroutine(_cardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.CardThumbnail , 
		                                                   JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Card.MASTER)));

		// The sort window receives only the main list's objects and nodes, not the other list.
		_sortWindow._ObjList = _objCardList.create( createUserCardList (callback,false));
		_sortWindow._ObjNodeList = _objCardList._objNodeList;
		// Both lists come from the same response; isOtherCard decides which cards each keeps.
		_objOtherCardList.create( createUserCardList (callback,true));

		yield return true;
	}
	
	public override IEnumerator openAnimation()
	{
		_objSlideItem.animetionInSide();
		yield return true;
	}

	public override IEnumerator closeScene( SceneManager.Scenes nextScene )
	{	
		// The sprites are dropped on close and reloaded by the next openScene.
		_leftSortOn = null;
		_leftSortOff = null;
		_rightSortOn = null;
		_rightSortOff = null;

		yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
	}

	public IEnumerator OnOpenDetailWindow(UserCardDetailModel userDetail, CreateThumbnailNode thumbnail)
	{
		yield return StartCoroutine(_detailWindow.SetData(userDetail, thumbnail, true));
	}

	public void OnLongPressedIcon ( object self )
	{
		CreateThumbnailNode model  = self as CreateThumbnailNode;
		Lg.d( "OnLongPressedIcon +++ No. " + model._model.getThumbnailId(ThumbnailId.CardId) );
	}

	public void OnShortPressIcon ( object self )
	{    
		// The selected thumbnail is kept in a field as well as passed to getDetail.
		_selectThumbnail = self as CreateThumbnailNode;
		Lg.d( "OnShortPressIcon +++ No. " + _selectThumbnail._model.getThumbnailId(ThumbnailId.CardId) );

		StartCoroutine(getDetail(_selectThumbnail));
	}

	private IEnumerator getDetail(CreateThumbnailNode thumbnail)
	{
		ApiResult callback = null;
		
		// Detail is keyed by the user card id, not by the master card id.
		Dictionary<string, object> param = new Dictionary<string, object>()
		{
			{"user_card_id", thumbnail._model.getThumbnailId(ThumbnailId.UserCardId)}
		};
		
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_DETAIL, result => {callback = result;}, param));
		
		// Regroups the response sections under DefsJsonKey keys before UserCardDetailModel
		// deserializes them.
		Dictionary<string, object> json = new Dictionary<string, object>()
		{
			{DefsJsonKey.UserCard.DETAIL,JsonObject.GetJsonDicForKey( callback._data, "user_card_detail" )},
			{DefsJsonKey.Card.DETAIL,JsonObject.GetJsonDicForKey( callback._data, "card_master" )},
			{DefsJsonKey.Character.DETAIL,JsonObject.GetJsonDicForKey( callback._data, "chara_master" )},
			{DefsJsonKey.Skill.MASTER, JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Skill.MASTER)}
		};
		
		UserCardDetailModel cardDetailModel = new UserCardDetailModel();
		cardDetailModel.DeSerialize( json );
		
		StartCoroutine(OnOpenDetailWindow(cardDetailModel,thumbnail));
	}

	public void changeList(bool onCardList)
	{
		if(onCardList)
		{
			// The active tab gets its on sprite, white text and a dark shadow, while the other tab
			// gets its off sprite, blue text and a light shadow.
			_cardListButton.image.sprite = _leftSortOn;
			_cardListText.color = Color.white;
			_cardListShadow.effectColor = new Color(0f, 0f, 0f, 0.5f);

			_otherCardListButton.image.sprite = _rightSortOff;
			_otherCardListText.color = new Color(0f, 0.691f, 0.926f, 1f);
			_otherCardListShadow.effectColor = new Color(1f, 1f, 1f, 0.8f);

			// Only one list is active at a time.
			this._objCardList.gameObject.SetActive(true);
			this._objOtherCardList.gameObject.SetActive(false);
		}
		else
		{
			_cardListButton.image.sprite = _leftSortOff;
			_cardListText.color = new Color(0f, 0.691f, 0.926f, 1f);
			_cardListShadow.effectColor = new Color(1f, 1f, 1f, 0.8f);

			_otherCardListButton.image.sprite = _rightSortOn;
			_otherCardListText.color = Color.white;
			_otherCardListShadow.effectColor = new Color(0f, 0f, 0f, 0.5f);
			
			this._objCardList.gameObject.SetActive(false);
			this._objOtherCardList.gameObject.SetActive(true);
		}
	}

	/// <summary>
	///属性一覧生成
	/// </summary>
	public NodeInfoList createUserCardList(ApiResult result,bool isOtherCard)
	{
		NodeInfoList nodeInfoList = new NodeInfoList();

		List<string> onClickEvents = new List<string>() {"OnShortPressIcon"}; //サムネクリックで呼ぶイベント	

		List<string> longPressEvents = new List<string> { "OnLongPressedIcon" };
		
		// Every user card is read here, and the element filter below decides which list it goes
		// into.
		List<Dictionary<string,object>> thumbnails = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Thumbnail.USER_CARD_LIST);

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;

		foreach(Dictionary<string,object> thumbnail in thumbnails)
		{
			Dictionary<string,object> initialDataCardModel =  new Dictionary<string, object>()
			{
				{DefsJsonKey.Thumbnail.USER_CARD_LIST,thumbnail},
				{DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION,onClickEvents},
				{DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION,longPressEvents},
				{DefsJsonKey.Thumbnail.ThumbnailMaster.CARD_MASTER,CacheMasterDataManager.getCardMasterByPrimaryKey(JsonObject.GetIntegerForKey(thumbnail,DefsJsonKey.Thumbnail.CARD_ID))},
			};

			CreateThumbnailNodeModel createThumbnailNodeModel = new CreateThumbnailNodeModel();
			createThumbnailNodeModel.DeSerialize( initialDataCardModel );

			// For the main list (isOtherCard false), cards whose element counts as other are
			// skipped, and the other list keeps only those.
			if ( CardElement.isOtherCardElement(createThumbnailNodeModel.getThumbnailStatus( ThumbnailStatus.Element ) ) != isOtherCard )
			{
				continue;
			}

			NodeInfo.NodeData  nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_NODE;
			nodeData._data = createThumbnailNodeModel;

			nodeInfo._nodeDataList.Add( nodeData );
			
		}
		
		// Press handlers are registered only for the main list.
		if(!isOtherCard)
		{
			nodeInfoList._actionList.Add(OnShortPressIcon );
			nodeInfoList._actionList.Add(OnLongPressedIcon );	
		}
		
		nodeInfoList._nodeInfoList.Add( nodeInfo );

		return nodeInfoList;
	}

	/* UI VIEW */
	[SerializeField] CreateNodeList _objCardList;//キャラリスト
	[SerializeField] CreateNodeList _objOtherCardList;//その他リスト

	[SerializeField] Button _cardListButton;//キャラボタン
	[SerializeField] Text _cardListText;
	[SerializeField] Shadow _cardListShadow;
	
	[SerializeField] Button _otherCardListButton;//その他ボタン
	[SerializeField] Text _otherCardListText;
	[SerializeField] Shadow _otherCardListShadow;

	[SerializeField] Text _cardPossessionText;	// カード保有枚数

	[SerializeField] CardDetailWindow _detailWindow;//キャラ詳細


	/* Class */
	UserCardModelManager _userCardModelManager;

	//SortWindow
	[SerializeField] CardSort _sortWindow; //属性別ソート別ウィンドウ

	[SerializeField] SlideItem _objSlideItem;
	
	[SerializeField] CardAssetBundleManager _cardAssetBundleManager;

	CreateThumbnailNode _selectThumbnail;

	//ソートボタン
	private Sprite _leftSortOn;
	private Sprite _leftSortOff;
	private Sprite _rightSortOn;
	private Sprite _rightSortOff;

	private bool _onCardList = true;//TRUEならキャラIDリスト FALSEなら正規表名昇順(その他はそっち) 

}
