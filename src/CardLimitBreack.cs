/*
 * Scene that lists the user's cards that can be limit broken, so one can be picked as the base.
 * openScene fetches the card list, caches the related master data, loads the cards into a
 * UserCardModelManager and builds one thumbnail node per eligible card. A short tap stores the
 * manager and the chosen card in Cache under the SELECT_USER_CARD keys and pushes the material
 * scene, which reads those same keys. A dictionary keyed by user card id links each thumbnail back
 * to its model.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardLimitBreack : MonoBehaviourBase {

	[SerializeField] private CreateNodeList _baseCardList;
	[SerializeField] private CardDetailWindow _detailWindow;
	[SerializeField] private PopupManager _popUpManager;

	private UserCardModelManager _userCardModelManager;
	private Dictionary<int, UserCardAditiveModel> _userCardAditiveModelListByPrimaryKey;

	public void changeSceneDebug(){
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackMaterial);
	}

	public override IEnumerator openScene ()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true,true);
		ApiResult callback = null;
		// The lambda captures the result so the code after the yield can read callback._data once
		// the request finishes.
		yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, (ApiResult result) => {callback = result;}));
		CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);

		_userCardModelManager = new UserCardModelManager();
		_userCardModelManager.DeSerialize(callback._data);

		// The map is recreated on each open before CreateNodeInfoList fills it, because
		// Dictionary.Add throws on a key that is already present.
		_userCardAditiveModelListByPrimaryKey = new Dictionary<int, UserCardAditiveModel>();
		_baseCardList.create(CreateNodeInfoList());
	}
	
	public override IEnumerator openAnimation ()
	{
		yield return true;
	}
	
	public override IEnumerator closeScene (SceneManager.Scenes nextScene)
	{
		yield return true;
	}			
	
	public void OnOpenDetailWindow(){
		_detailWindow.gameObject.SetActive(true);
	}

	public void OnCloseDetailWindow(){
		_detailWindow.gameObject.SetActive(false);
	}

	public void OnLongPressedIcon(object button){
		OnOpenDetailWindow();
	}
	
	public void OnShortPressIcon(object self){
		var thumbnail = self as CreateThumbnailNode;
		var userCardAditiveModel = new UserCardAditiveModel();

		// An id that is not in the map leaves a new, empty UserCardAditiveModel as the selection.
		if(_userCardAditiveModelListByPrimaryKey.ContainsKey(thumbnail._model.getThumbnailId(ThumbnailId.UserCardId))){
			userCardAditiveModel = _userCardAditiveModelListByPrimaryKey[thumbnail._model.getThumbnailId(ThumbnailId.UserCardId)];
		}

		// Both cache entries are set before pushScene so that the material scene's openScene finds
		// them.
		Cache.getInstance().set(DefsCache.Card.SELECT_USER_CARD_MANAGER, _userCardModelManager);
		Cache.getInstance().set(DefsCache.Card.SELECT_USER_CARD, userCardAditiveModel);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackMaterial);
	}
	
	public void OnClickSortButton(object self){
		_popUpManager.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
	}

	private NodeInfoList CreateNodeInfoList(){
		NodeInfoList list = new NodeInfoList();
		
		// The action names go into each node's data, and the matching delegates are added to
		// list._actionList at the end; the long-press name points at OnClickSortButton.
		List<string> clickActionList = new List<string>(){ "OnShortPressIcon" };
		List<string> longPressActionList = new List<string>(){ "OnClickSortButton" };
		List<UserCardAditiveModel> userCardAditiveList = _userCardModelManager._userCardAditiveList;
		
		// All thumbnails share this single NodeInfo, which uses the thumbnail view prefab.
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;
		
		foreach(UserCardAditiveModel userCardAditiveModel in userCardAditiveList){
			// Only cards whose isCardLimitBreack is true are shown and registered in the lookup
			// map.
			if(! userCardAditiveModel.isCardLimitBreack()){ continue; }
			
			_userCardAditiveModelListByPrimaryKey.Add(userCardAditiveModel._userCardModel._user_card_id, userCardAditiveModel);
			Dictionary<string, object> cardList = userCardAditiveModel._userCardModel.Serialize();
			Dictionary<string, object> data = new Dictionary<string, object>{
				{ DefsJsonKey.Thumbnail.USER_CARD_LIST, cardList },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION, clickActionList },
				{ DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION, longPressActionList },
				{ DefsJsonKey.Thumbnail.ThumbnailMaster.CARD_MASTER, CacheMasterDataManager.getCardMasterByPrimaryKey(JsonObject.GetIntegerForKey(cardList, DefsJsonKey.Thumbnail.CARD_ID))}
			};
		 	
			CreateThumbnailNodeModel model = new CreateThumbnailNodeModel();
		 	model.DeSerialize(data);
		 	
		 	NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
		 	nodeData._prfabName = DefsClient.NodeDataPrefabPaths.THUMBNAIL_NODE;
		 	nodeData._data	 = model;
		 	nodeInfo._nodeDataList.Add(nodeData);
		}
		
		list._nodeInfoList.Add (nodeInfo);
		
		list._actionList.Add (OnClickSortButton);
		list._actionList.Add (OnShortPressIcon);
		
		return list;
	}
}
