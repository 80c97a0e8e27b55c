/*
 * Runs a two-tab screen over a player's raid battles: one tab lists battle history fetched from
 * the server, the other lists raid rewards. Each tab button swaps the tab sprites and text
 * colours, clears the other tab's list and marks it for rebuilding, then starts a coroutine. That
 * coroutine requests the API, turns each returned row into a node model, loads the card thumbnails
 * and only then builds the node list. A cache key remembers which tab was open so openScene can
 * restore it, and tapping a row stores its raid battle id in the cache before pushing the detail
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RivalHistory : MonoBehaviourBase {
	[SerializeField] private CreateNodeList _tacticalSituationList;
	[SerializeField] private RectTransform _tacticalSituationListWidth;
	[SerializeField] private Navigation _objNavigation;
	[SerializeField] private GameObject _tacticalSituationObj;
	[SerializeField] private SlideItem _objSlideItem;
	[SerializeField] private CreateNodeList _remunerationList;
	[SerializeField] private RectTransform _remunerationListWidth;
	[SerializeField] private GameObject _remunerationListObj;
	[SerializeField] private GameObject _isNotTacticalTextObj;
	[SerializeField] private GameObject _isNotRemunerationTextObj;
	[SerializeField] private GameObject _bulkButtonObj;
	[SerializeField] private Image _rivalHistoryButton;
	[SerializeField] private Image _remunerationButton;
	[SerializeField] private Text _rivalHistoryButtonText;
	[SerializeField] private Text _remunerationButtonText;
	
	private Sprite _imageOn;
    private Sprite _imageOff;
	private Text _textOn;
	/// <summary>
	/// True means the history list must be fetched and built on the next press of its tab; it is
	/// set false once the build starts and back to true when the reward tab clears the list.
	/// </summary>
	private bool _tacticalSituationListFlg = true;
	/// <summary>
	/// Same rule as the history flag, applied to the reward list.
	/// </summary>
	private bool _remunerationListFlg = true;
	/// <summary>
	/// Stays true until at least one history row arrives; if it is still true after the rows are
	/// read, the empty-history message is shown.
	/// </summary>
	private bool _isNotTacticalTextFlg = true;
	private bool _isNotRemunerationTextFlg = true;

	private void Start() {
		// Both tab sprites come from the main menu atlas and are found by sprite name; the history
		// tab starts out selected.
		Sprite[] iconSpriteArray = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.MAIN_MENU_PATH);
		_imageOn = Array.Find(iconSpriteArray, x => x.name.Equals(DefsClient.MainMenuSpriteNames.BTN_TAB_ON));
		_imageOff = Array.Find(iconSpriteArray, x => x.name.Equals(DefsClient.MainMenuSpriteNames.BTN_TAB_OFF));

		_rivalHistoryButton.sprite = _imageOn;
		_remunerationButton.sprite = _imageOff;
		_rivalHistoryButtonText.color = Defs.FONT_COLOR_BLUE;
		_remunerationButtonText.color = Color.white;
	}

	public override IEnumerator openScene() {
		// Records HISTORY as the transition type in the shared cache before either tab is built.
		Cache.getInstance().set(DefsCache.SelectQuest.TRANSITION_TYPE, BattleResultWindow.TransitionType.HISTORY);
		// Only 1 under this key selects the reward tab; 0 or a missing key opens the history tab,
		// and createBattleHistory removes the key when it runs.
		object objFlg = Cache.getInstance().get(DefsCache.RivalHistory.IS_REMUNERATION);
		if (objFlg != null && (int)objFlg == (int)DefsRivalBattle.Remuneration.Remuneration) {
			remunerationListButton();
		} else {
			battleHistoryListButoon();
		}
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
		yield return true;
	}

	public override IEnumerator openAnimation() {
		_objNavigation.animetionInSide(true);
		_objSlideItem.animetionInSide();
		yield return true;
	}

	public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
		_objSlideItem.animetionOutSide();
		// Waits for as long as the navigation's out animation reports, so the scene stays until
		// the slide has ended.
		yield return new WaitForSeconds(_objNavigation.animetionOutSide());
	}

	/************************************************

	戦況報告履歴

	************************************************/
	
	private void selectHistory(object self) {
		CreateRivalHistoryNode historyNode = self as CreateRivalHistoryNode;
		// TacticalSituation reads this id back from the cache and casts it to int to request the
		// battle log.
		Cache.getInstance().set(DefsCache.Temporary.TACTICAL, historyNode._raidBattleId);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.TacticalSituation);
	}

	/// <summary>
	/// 戦況報告履歴を表示
	/// </summary>
	private IEnumerator createBattleHistory() {
		// Removing the key makes the next openScene choose the history tab.
		Cache.getInstance().remove(DefsCache.RivalHistory.IS_REMUNERATION);
		ApiResult result = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RAID_BATTLE_HISTORY, res => result = res));
		List<Dictionary<string, object>> tacticalSituationList = new List<Dictionary<string, object>>();
		tacticalSituationList = JsonObject.GetListJsonDicForKey(result._data, "raib_battle_history_list");
		CacheMasterDataManager.setCardRelatedMasterDataList(result._data);
		NodeInfoList nodeInfoList = new NodeInfoList();
		List<string> clickAction = new List<string>();
		clickAction.Add("selectHistory");

		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.RIVAl_HISTORY_NODE_VIEW;
		List<int> cardThumbnail = new List<int>();

		foreach (Dictionary<string, object> dic in tacticalSituationList) {
			_isNotTacticalTextFlg = false;
			CreateRivalHistoryNodeModel nodeModel = new CreateRivalHistoryNodeModel();
			// Each row gets the click action name before it is deserialized, so the node model
			// carries it.
			dic.Add("action", clickAction);
			nodeModel.DeSerialize(dic);
			cardThumbnail.Add(nodeModel._thumbnailImage);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			// The discovery flag picks the prefab: rows with the flag set use the rival node, and
			// all other rows use the cheer node.
			if (nodeModel._discovery_flg) {
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.RIVAL_HISTORY_NODE;
			} else {
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.CHEER_HISTORY_NODE;
			}
			nodeData._data = nodeModel;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		// Thumbnails for every row's image are loaded first, so the list is not created until this
		// load finishes.
		yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardThumbnail));

		nodeInfoList._nodeInfoList.Add(nodeInfo);
		nodeInfoList._actionList.Add(selectHistory);
		_tacticalSituationList.create(nodeInfoList);
		if (_isNotTacticalTextFlg) {
			_isNotTacticalTextObj.SetActive(true);
		}
	}

	/// <summary>
	/// 戦況報告履歴ボタン
	/// </summary>
	public void battleHistoryListButoon() {
		// 0 makes the history tab open on reopen; createBattleHistory removes the
		// key again when it runs.
		Cache.getInstance().set(DefsCache.RivalHistory.IS_REMUNERATION, (int)DefsRivalBattle.Remuneration.Not);
		_isNotRemunerationTextObj.SetActive(false);
		_remunerationListObj.SetActive(false);
		// Clearing the reward list and setting its flag forces a fresh request the next time the
		// reward tab is pressed.
		_remunerationList.deleteCreateList();
		_remunerationListFlg = true;
		_tacticalSituationObj.SetActive(true);
		_rivalHistoryButton.sprite = _imageOn;
		_remunerationButton.sprite = _imageOff;
		_rivalHistoryButtonText.color = Defs.FONT_COLOR_BLUE;
		_remunerationButtonText.color = Color.white;
		// Only the first press after a clear fetches; repeated presses on the open tab keep the
		// existing list.
		if (_tacticalSituationListFlg) {
			StartCoroutine(createBattleHistory());
			_tacticalSituationListFlg = false;
		}
	}


	/************************************************

	戦況報酬

	************************************************/

	/// <summary>
	/// 戦況報酬を表示
	////</summary>
	private IEnumerator createRemuneration() {
		// The key is set again here, which keeps the reward tab as the one openScene restores.
		Cache.getInstance().set(DefsCache.RivalHistory.IS_REMUNERATION, (int)DefsRivalBattle.Remuneration.Remuneration);
		ApiResult result = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RECEIVE_RAID_PRESENT_LIST, res => result = res));
		List<Dictionary<string, object>> remunerationList = new List<Dictionary<string, object>>();
		remunerationList = JsonObject.GetListJsonDicForKey(result._data, "raib_present_list");
		CacheMasterDataManager.setCardRelatedMasterDataList(result._data);
		NodeInfoList nodeInfoList = new NodeInfoList();
		List<string> clickAction = new List<string>();
		clickAction.Add("selectRemuneration");

		List<int> cardThumbunale = new List<int>();
		// ListPrefab
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.REMUNERATION_NODE_VIEW;
		
		foreach (Dictionary<string, object> dic in remunerationList) {
			_isNotRemunerationTextFlg = false;
			CreateRivalHistoryNodeModel nodeModel = new CreateRivalHistoryNodeModel();
			dic.Add("action", clickAction);
			nodeModel.DeSerialize(dic);
			cardThumbunale.Add(nodeModel._thumbnailImage);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			// Same choice as in the history list: discovery rows use the reward node prefab, and
			// all others use the cheer reward prefab.
			if (nodeModel._discovery_flg) {
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.REMUNERATION_NODE;
			} else {
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.CHEER_REWARD_NODE;
			}
			nodeData._data = nodeModel;
			nodeInfo._nodeDataList.Add(nodeData);
		}
		yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardThumbunale));

		nodeInfoList._nodeInfoList.Add(nodeInfo);
		nodeInfoList._actionList.Add(selectRemuneration);
		_remunerationList.create(nodeInfoList);
		if (_isNotRemunerationTextFlg) {
			_isNotRemunerationTextObj.SetActive(true);
		}
	}
		
	/// <summary>
	/// 遷移するボタン
	/// </summary>
	private void selectRemuneration(object self) {
		CreateRemunerationNode remunerationNode = self as CreateRemunerationNode;
		// The raid result scene is pushed only after the chosen battle id is stored under this
		// cache key.
		Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, remunerationNode._raidBattleId);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RaidResult);
	}

	/// <summary>
	/// 戦況報酬開始
	/// </summary>
	private IEnumerator startRemunerationList() {
		// Starts the fetch without waiting for it, so this coroutine ends after one frame while
		// the reward list is still loading.
		StartCoroutine(createRemuneration());
		yield return true;
	}

	/// <summary>
	/// 戦況報酬ボタン
	/// </summary>
	public void remunerationListButton() {
		Cache.getInstance().set(DefsCache.RivalHistory.IS_REMUNERATION, (int)DefsRivalBattle.Remuneration.Remuneration);
		_isNotTacticalTextObj.SetActive(false);
		_tacticalSituationObj.SetActive(false);
		// Clearing the history list and resetting its flag forces a fresh fetch when the history
		// tab is pressed again.
		_tacticalSituationList.deleteCreateList();
		_tacticalSituationListFlg = true;
		_remunerationListObj.SetActive(true);
		_rivalHistoryButton.sprite = _imageOff;
		_remunerationButton.sprite = _imageOn;
		_rivalHistoryButtonText.color = Color.white;
		_remunerationButtonText.color = Defs.FONT_COLOR_BLUE;
		if (_remunerationListFlg) {
			StartCoroutine(startRemunerationList());
			_remunerationListFlg = false;
		}
	}
}
