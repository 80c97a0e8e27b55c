/*
 * Scene for choosing material cards for the selected base card and running the limit break.
 * openScene reads the manager and the base card that the base-list scene put in Cache, requests
 * that card's detail, lists the eligible materials and refreshes the summary view. Each tap
 * toggles a card in the manager's selected list, capped so that the current limit-break count plus
 * the number selected never goes above the master's _limitMaxCnt. Executing sends the base id and
 * the material ids to the API and then pushes the animation scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardLimitBreackMaterial : MonoBehaviourBase {

	[SerializeField] private CreateNodeList _materialList;
	[SerializeField] private CardDetailWindow _detailWindow;
	[SerializeField] private PopupManager _popUpManager;
	[SerializeField] private CardLimitBreakBaseView _baseView;
	
	private UserCardModelManager	_userCardModelManager;
	private UserCardAditiveModel	_selectedCard;

	public void changeSceneDebug(){
		// Slides the menu out and goes straight to the animation scene without any API call.
		SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true,true);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackAnim);
	}

	public override IEnumerator openScene ()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true,true);

		// These casts throw InvalidCastException if the entries hold other types; a missing entry
		// gives null, and reading _selectedCard._userCardModel below would then fail.
		_userCardModelManager = (UserCardModelManager)Cache.getInstance().get(DefsCache.Card.SELECT_USER_CARD_MANAGER);
		_selectedCard = (UserCardAditiveModel)Cache.getInstance().get(DefsCache.Card.SELECT_USER_CARD);
		
		var param = new Dictionary<string, object>{
			{Api.AddParamKey.GET_USER_CARD_DETAIL_ID, _selectedCard._userCardModel._user_card_id}
		};
		// The callback is null, so the detail response is not read in this class.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_DETAIL, 
		                                                                                   null, param));

		_materialList.gameObject.SetActive(true);				
		_materialList.create(CreateNodeInfoList());
		// Fills the summary view with whatever is currently in the manager's selected list.
		UpDateCompositionParam();
		yield return true;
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
		var userCardId = thumbnail._model.getThumbnailId(ThumbnailId.UserCardId);
		// For example, a limit-break count of 1 with 2 cards selected gives 3; with a maximum of 4
		// one more card can be added, and at 4 further taps add nothing.
		var alreadyIncreaseLv = _selectedCard._userCardModel._limitBreakCnt + _userCardModelManager._selectedUserCardAditiveList.Count;

		// Tapping a card that is already selected always deselects it, even when the cap has been
		// reached.
		if(_userCardModelManager.IsSearchSelectedUserCardAditive(userCardId) ){
			_userCardModelManager.RemoveSelectedUserAditiveCard(userCardId);
			thumbnail.changeSelect();
		}else if(alreadyIncreaseLv < _selectedCard._cardMasterModel._limitMaxCnt){
			_userCardModelManager.SetSelectUserAditiveCard(userCardId);
			thumbnail.changeSelect();
		}

		// The summary is refreshed after every tap, including taps that change nothing.
		UpDateCompositionParam();
	}
	
	public void OnClickSortButton(object self){
		_popUpManager.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
	}
	
	private void UpDateCompositionParam(){
		var materialList = _userCardModelManager._selectedUserCardAditiveList;
		int useGold = 0;

		// Gold is the sum of each material's master cost; for example, two materials costing 500
		// each give 1000.
		foreach(var mat in materialList){
			useGold += mat._cardMasterModel._cost;
		}

		// The number of selected materials is passed as the number of levels to add.
		_baseView.SetData(_selectedCard, useGold, _userCardModelManager._selectedUserCardAditiveList.Count);
	}

	public void OnClickGoToTraining()
	{
		StartCoroutine(ExeLimitBreak());
	}

	private IEnumerator ExeLimitBreak()
	{
		// The base user card id goes under "base" and the list of material user card ids under
		// "mtrl".
		var param = new Dictionary<string,object>(){{"base", _selectedCard._userCardModel._user_card_id}};
		var compoMaterialList = new List<int>();
		foreach(var mat in _userCardModelManager._selectedUserCardAditiveList){
			compoMaterialList.Add(mat._userCardModel._user_card_id);
		}
		param.Add("mtrl", compoMaterialList);
		// Waits for the API call to finish before moving to the animation scene.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_CARD_LIMIT_BREAK, null, param));
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardLimitBreackAnim);
	}

	private NodeInfoList CreateNodeInfoList(){
		NodeInfoList list = new NodeInfoList();
		
		List<string> clickActionList = new List<string>(){ "OnShortPressIcon" };
		List<string> longPressActionList = new List<string>(){ "OnClickSortButton" };
		List<UserCardAditiveModel> userCardAditiveList = _userCardModelManager._userCardAditiveList;
		
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.THUMBNAIL_VIEW;
		
		foreach(UserCardAditiveModel userCardAditiveModel in userCardAditiveList){
			// The manager decides which cards are eligible, relative to the chosen base card.
			if(! _userCardModelManager.isCardLimitBreackMaterial(_selectedCard, userCardAditiveModel)){ continue; }
			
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
