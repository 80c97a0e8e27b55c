/*
 * Shows the log of one raid battle. It reads the battle id the history screen left in the cache,
 * requests that battle's log from the server, builds one node per log entry, loads each entry's
 * card thumbnail and then creates the list. The main menu slides in while the request runs, and
 * openScene waits for the whole build to finish.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc;
using UnityEngine;

public class TacticalSituation : MonoBehaviourBase {
	[SerializeField] private CreateNodeList _objViewList;
	[SerializeField] private RectTransform _viewWidth;
	[SerializeField] private Navigation _objNavigation;
	[SerializeField] private SlideItem _objSlideItem;

	public override IEnumerator openScene() {
		// The build starts first and the menu slides in while it runs; yielding the Coroutine
		// waits until the list exists.
		var async = StartCoroutine(createSituation());
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
		yield return (async);
	}

	public override IEnumerator openAnimation() {
		_objNavigation.animetionInSide(true);
		_objSlideItem.animetionInSide();
		yield return true;
	}

	public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
		_objSlideItem.animetionOutSide();
		yield return new WaitForSeconds(_objNavigation.animetionOutSide());
	}

	private void selectLow(object self) {
	}

	/// <summary>
	/// 戦況報告表示
	/// </summary>
	private IEnumerator createSituation() {
		Dictionary<string, object> param = new Dictionary<string, object>();
		// The unboxing cast needs the cache to hold a boxed int under this key, as
		// RivalHistory.selectHistory stores it.
		param.Add("id", (int)Cache.getInstance().get(DefsCache.Temporary.TACTICAL));
		ApiResult result = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_RAID_BATTLE_LOG, res => result = res, param));
		List<Dictionary<string, object>> situationList = new List<Dictionary<string, object>>();
		situationList = JsonObject.GetListJsonDicForKey(result._data, "raid_battle_log");
		NodeInfoList nodeInfoList = new NodeInfoList();

		List<int> cardThumbunale = new List<int>();
		NodeInfo nodeInfo = new NodeInfo();
		nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.TACTICAL_SITUATION_NODE_VIEW;
		foreach (Dictionary<string, object> dic in situationList) {
			CreateTacticalSituationNodeModel nodeModel = new CreateTacticalSituationNodeModel();
			nodeModel.DeSerialize(dic);
			NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TACTICAL_SITUATION_NODE;
			nodeData._data = nodeModel;
			nodeInfo._nodeDataList.Add(nodeData);
			// Thumbnails are keyed by each entry's card id, and all of them are loaded before the
			// list is created.
			cardThumbunale.Add(nodeModel._card_id);
		}
		yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardThumbunale));

		nodeInfoList._nodeInfoList.Add(nodeInfo);
		_objViewList.create(nodeInfoList);
	}
}
