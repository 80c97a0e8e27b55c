/*
 * Shows the player's owned items for one category as a list of banners with use buttons, or a
 * single "no items" text row when nothing is owned. openScene runs in a fixed order. It clears the
 * cached subcategory and card type, then loads the card model held in Cache along with its
 * thumbnail and master data. Next it calls the item-list API, loads item icons, builds the list
 * nodes and initializes the use popup. The selected category and subcategory are read lazily from
 * the shared Cache, and the filtered list is memoized. After a successful item use that memo is
 * cleared and the list is fetched and rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using Torrenia.Fc;

public class ItemList : MonoBehaviourBase
{
	[SerializeField]
	CreateNodeList _objCreateList;
	[SerializeField]
	SlideItem _objSlideItem;
	[SerializeField]
	ItemUseManager _itemUseManager;
	[SerializeField]
	ItemDearUsePopup _itemDearUsePopup;


	UserCardDetailModel _userCardDetailModel = new UserCardDetailModel();
	CardMasterModel _cardMasterModel = new CardMasterModel();
	ItemUserListModel _itemUserListModel = new ItemUserListModel();

	#region Property Define
	/// <summary>
	/// default(Category) is Category.Null, the enum's first member, so Null marks "not read yet".
	/// Once a real value is stored, the getter never reads Cache again for the life of this
	/// component.
	/// </summary>
	ItemModel.Category _SelectViewCategory;
	private ItemModel.Category _selectViewCategory
	{
		get
		{
			if (_SelectViewCategory == default(ItemModel.Category))
			{
				_SelectViewCategory = getCacheSelectCategory();
			}
			return _SelectViewCategory;
		}
	}

	/// <summary>
	/// Same lazy scheme as the category. Because openScene removes the cached subcategory before
	/// the list is first read, this normally resolves to SubCategory.None there.
	/// </summary>
	ItemModel.SubCategory _SelectViewSubCategory;
	private ItemModel.SubCategory _selectViewSubCategory
	{
		get
		{
			if (_SelectViewSubCategory == default(ItemModel.SubCategory))
			{
				_SelectViewSubCategory = getCacheSelectSubCategory();
			}
			return _SelectViewSubCategory;
		}
	}

	/// <summary>
	/// Memoized view list, where null means "rebuild on next read". It must first be read after
	/// setUserItemListModel has run, because the four category lists are created only inside
	/// ItemUserListModel.DeSerialize.
	/// </summary>
	List<ItemUserListDetailModel> _ViewItemUserListDetailModels;
	public List<ItemUserListDetailModel> _viewItemUserListDetailModels
	{
		get
		{
			if (_ViewItemUserListDetailModels == null)
			{
				_ViewItemUserListDetailModels = new List<ItemUserListDetailModel>();
				List<ItemUserListDetailModel> itemUserListDetailModels = new List<ItemUserListDetailModel>();
				// Only RECOV, EVO, FRIEND and LIMITBREAK map to a source list. Any other category
				// leaves the empty list, so the view becomes empty and the "no items" row is
				// shown.
				if (_selectViewCategory == ItemModel.Category.EVO)
				{
					itemUserListDetailModels = _itemUserListModel._evoList;
				}
				else if (_selectViewCategory == ItemModel.Category.RECOV)
				{
					itemUserListDetailModels = _itemUserListModel._recovList;
				}
				else if (_selectViewCategory == ItemModel.Category.FRIEND)
				{
					itemUserListDetailModels = _itemUserListModel._dearList;
				}
				else if (_selectViewCategory == ItemModel.Category.LIMITBREAK)
				{
					itemUserListDetailModels = _itemUserListModel._limitBreakList;
				}

				// SubCategory.None keeps every entry; any other value keeps only entries with that
				// subcategory. ToList gives the view its own list object, separate from the
				// model's.
				_ViewItemUserListDetailModels = _selectViewSubCategory == ItemModel.SubCategory.None ?
					 itemUserListDetailModels.ToList() : itemUserListDetailModels.Where(tmp => tmp._subCategory == _selectViewSubCategory).ToList();
			}
			return _ViewItemUserListDetailModels;
		}
	}
	#endregion //Property Define

	public override IEnumerator openScene()
	{
		// This runs before anything reads _selectViewSubCategory, so an earlier screen's
		// subcategory filter is not carried into this visit.
		removeCacheSelectSubCategory();
        CardCompositionCache.removeCardType();
        yield return StartCoroutine(setCardData());

		yield return StartCoroutine(getUserItemListApi());
		initPopup();
	}

	/// <summary> アニメーション </summary>
	public override IEnumerator openAnimation()
	{
		_objSlideItem.animetionInSide();
		yield return true;
	}

	/// <summary> 戻る </summary>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		// Removing the back-scene and card-model entries keeps a later visit from reusing them.
		// The method then waits as long as the slide-out animation reports.
		if(Cache.getInstance().get(DefsCache.BackScene.BACK_SCENE) != null)
		{
			Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);
		}
		if(Cache.getInstance().get(DefsCache.UseItem.USER_CARD_DETAIL_MODEL) != null)
		{
			Cache.getInstance().remove(DefsCache.UseItem.USER_CARD_DETAIL_MODEL);
		}
		yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
	}

	/// <summary>
	/// 『ユーザーがアイテム所持一覧取得API』
	/// ユーザーが所持している育成アイテムの一覧を取得
	/// </summary>
	IEnumerator getUserItemListApi()
	{
		// The response is deserialized into _itemUserListModel by the callback before the next
		// step asks it for item ids. Icons are then loaded for every owned id, not just the shown
		// category.
		yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_ITEM_LIST, setUserItemListModel));
		yield return StartCoroutine(CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, _itemUserListModel.getItemIdList(), true));

		//Node生成準備
		createNodeInfoListByItemUserList();
	}

    /// <summary>
    /// ユーザーがアイテム所持一覧の保存
    /// </summary>
    /// <param name="callback"></param>
    void setUserItemListModel(ApiResult callback)
    {
        _itemUserListModel.DeSerialize(callback._data);
    }

	/// <summary>
	/// カードデータの取得
	/// </summary>
	/// <returns></returns>
	IEnumerator setCardData()
	{
		// Without a cached card model, the freshly constructed UserCardDetailModel and its
		// _card_id are used for the thumbnail and master lookup.
		if(Cache.getInstance().get(DefsCache.UseItem.USER_CARD_DETAIL_MODEL) != null)
		{
			_userCardDetailModel = (UserCardDetailModel)Cache.getInstance().get(DefsCache.UseItem.USER_CARD_DETAIL_MODEL);
		}
		yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(
			AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, _userCardDetailModel._card_id, true));
		//マスタデータの取得
		_cardMasterModel.DeSerialize(CacheMasterDataManager.getCardMasterByPrimaryKey(_userCardDetailModel._card_id));
	}

	/// <summary>
	/// Popup初期化
	/// </summary>
	void initPopup()
	{
		// 育成アイテム実行ポップアップ
		_itemUseManager.init(_itemUserListModel, popupOpenExecutionItemResult, null);
	}

	/// <summary>
	/// アイテム使用絆ポップアップ初期化
	/// </summary>
	public void initItemDearUsePopup(object self)
	{
		// This is reached through the FRIEND node actions; the sender is the pressed banner
		// button, whose model carries the item id.
		var sender = self as ItemExecutionButtonView;
		var itemId = sender._model._itemId;
		// Fallback passed to the popup when no shown entry matches the id; only its category is
		// set, from the enum name such as "FRIEND". When several entries share the id, the last
		// one wins.
		var userListModel = new ItemUserListDetailModel(_selectViewCategory.ToString());
		foreach(var tmp in _viewItemUserListDetailModels)
		{
			if(tmp._itemId == itemId) userListModel = tmp;
		}
		_itemDearUsePopup.init(_userCardDetailModel, _cardMasterModel, userListModel);
	}

	/// <summary>
	/// リストNode情報の生成
	/// </summary>
	void createNodeInfoListByItemUserList()
	{
		NodeInfoList nodeInfoList = new NodeInfoList();
		bool hasItem = false;
		// hasItem is true only if some entry has _num above zero. An empty view or all-zero counts
		// fall through to the single text row.
		if(0 < _viewItemUserListDetailModels.Count)
		{
			foreach(var itemModel in _viewItemUserListDetailModels)
			{
				if(0 < itemModel._num)
				{
					hasItem = true;
					break;
				}
			}
		}
		if(hasItem)
		{
			List<string> eventNameList = new List<string>();
			// FRIEND banners get two event names and other categories get one, in the same order
			// as the actions added per banner below.
			if(_selectViewCategory == ItemModel.Category.FRIEND)
			{
				eventNameList.Add("clickOpenUseDearItemPopupButton");
				eventNameList.Add("initItemDearUsePopup");
			}
			else
			{
				eventNameList.Add("clickItemExecutionConfirmationButton");
			}

			foreach(var itemModel in _viewItemUserListDetailModels)
			{
				// Entries with a count of zero or less get no banner, even when other entries are
				// shown.
				if(itemModel._num <= 0) continue;
				//リスト生成情報を作る
				var createInner = new CreateItemThumbnailModel();
				createInner.DeSerialize(createInner.createJsonObjData(itemModel));

				// Two button models describe the same item: one for a single use with the owned
				// count, and one for multi-use capped by _useMax.
				var buttonModel = new ItemExecutionButtonModel(_selectViewCategory, itemModel._subCategory, itemModel._itemId);
				buttonModel.DeSerializeBySingle(eventNameList, itemModel._num);
				var multiModel = new ItemExecutionButtonModel(_selectViewCategory, itemModel._subCategory, itemModel._itemId);
				multiModel.DeSerializeByMulti(eventNameList, itemModel._num, itemModel._useMax);
				var createModel = new CreateItemBannerModel(createInner, buttonModel, multiModel);
				// The banner model is filled from the entry's own Serialize output, so it sees the
				// same keys that ItemUserListDetailModel writes.
				createModel.DeSerialize(itemModel.Serialize());

				// リスト生成用データの作成
				NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.ITEM_BANNER;
				nodeData._data = createModel;

				// ノード情報の作成
				NodeInfo nodeInfo = new NodeInfo();
				nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.ITEM_BANNER_VIEW;
				nodeInfo._nodeDataList.Add(nodeData);

				// Actions are appended once per banner, so with 3 FRIEND banners _actionList holds
				// 6 entries, alternating popup-open and initItemDearUsePopup.
				if(_selectViewCategory == ItemModel.Category.FRIEND)
				{
					nodeInfoList._actionList.Add(_itemUseManager.clickOpenUseDearItemPopupButton);
					nodeInfoList._actionList.Add(initItemDearUsePopup);
				}
				else
				{
					nodeInfoList._actionList.Add(_itemUseManager.clickItemExecutionConfirmationButton);
				}
				nodeInfoList._nodeInfoList.Add(nodeInfo);
			}
		}
		else
		{
			// ノード情報の作成
			NodeInfo nodeInfo = new NodeInfo();
			nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

			var createModel = new CreateTextModel();
			createModel.DeSerialize(createTextJsonObject("<color='#ffffff'>所持" + DefsStr.ConceptName.ITEM + "はありません</color>"));

			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._data = createModel;
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;

			nodeInfo._nodeDataList.Add(nodeData);

			nodeInfoList._nodeInfoList.Add(nodeInfo);
		}


		//前のリストを削除する必要があれば削除
		_objCreateList.deleteCreateList();
		// The old list is deleted on the line above first, so a rebuild after an item use replaces
		// the rows instead of adding to them.
		_objCreateList.create(nodeInfoList);
	}

	/// <summary>
	/// テキストリスト生成のための情報作成
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
	Dictionary<string, object> createTextJsonObject(string text)
	{
		// Keys "text" and "fontSize" are the ones CreateTextModel is fed here; the text is
		// rich-text colored white.
		var json = new System.Collections.Generic.Dictionary<string, object>();
		json.Add("text", text);
		json.Add("fontSize", Defs.DEFAULT_FONT_SIZE);

		return json;
	}

	/// <summary>
	/// 「育成アイテム実行する」時コールされる
	/// </summary>
	/// <param name="request"></param>
	void popupOpenExecutionItemResult(ApiResult request)
	{
		// Only a successful call with status OK triggers a refresh. Nulling the memo makes
		// createNodeInfoListByItemUserList re-filter the freshly fetched lists, so the updated
		// counts are shown.
		if(request._isSuccess && request._processStatus == ApiResult.PROCESS_STATUS.OK)
		{
			_ViewItemUserListDetailModels = null;
			StartCoroutine(getUserItemListApi());
		}
	}

	#region CacheFacade
	/// <summary>
	/// Convenience overload that stores SubCategory.None, meaning no subcategory filter.
	/// </summary>
	public static void setCacheSelectCategorys(ItemModel.Category category)
	{
		setCacheSelectCategorys(category, ItemModel.SubCategory.None);
	}
	public static void setCacheSelectCategorys(ItemModel.Category category, ItemModel.SubCategory subCategory)
	{
		Cache.getInstance().set(DefsCache.Item.LIST_CATEGORY, category);
		Cache.getInstance().set(DefsCache.Item.LIST_SUBCATEGORY, subCategory);
	}
	public static void setCacheSelectItemId(int id)
	{
		Cache.getInstance().set(DefsCache.UseItem.ID, id);
	}

	/// <summary>
	/// A missing entry yields None. A stored value is unboxed straight to Category, so it must have
	/// been set as that enum, as setCacheSelectCategorys does.
	/// </summary>
	ItemModel.Category getCacheSelectCategory()
	{
		object category = Cache.getInstance().get(DefsCache.Item.LIST_CATEGORY);
		if(category == null)
		{
			return ItemModel.Category.None;
		}
		return (ItemModel.Category)category;
	}

	public static ItemModel.SubCategory getCacheSelectSubCategory()
	{
		object subCategory = Cache.getInstance().get(DefsCache.Item.LIST_SUBCATEGORY);
		if(subCategory == null)
		{
			return ItemModel.SubCategory.None;
		}
		return (ItemModel.SubCategory)subCategory;
	}

	public static void removeCacheSelectSubCategory()
	{
		Cache.getInstance().remove(DefsCache.Item.LIST_SUBCATEGORY);
	}
	#endregion
}
