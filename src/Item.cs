/*
 * Runs the item menu scene. openScene slides the main menu in and builds a list of two buttons,
 * and openAnimation plays the navigation and slide-item in-animations. closeScene starts both
 * out-animations and waits as many seconds as the navigation's out-animation returns. Each button
 * stores its category in ItemList's cache and then pushes the ItemList scene, so that scene opens
 * filtered.
 */
using UnityEngine;

public class Item : MonoBehaviourBase
{
	[SerializeField]
	CreateNodeList _objCreateList;
	[SerializeField]
	Navigation _objNavigation;
	[SerializeField]
	SlideItem _objSlideItem;

	public override System.Collections.IEnumerator  openScene ()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, true);
		_objCreateList.create (dummyDataNodeObject());
		yield return true;
	}

	public override System.Collections.IEnumerator  openAnimation ()
	{
		_objNavigation.animetionInSide ();
		_objSlideItem.animetionInSide ();
		yield return true;
	}

	public override System.Collections.IEnumerator  closeScene (SceneManager.Scenes nextScene)
	{
		_objSlideItem.animetionOutSide ();
		// The value returned by animetionOutSide is used as a wait in seconds, so the scene change
		// holds until that animation finishes.
		yield return new WaitForSeconds (_objNavigation.animetionOutSide ());
	}

	void actionButtonaRecov(object self)
	{
		ItemList.setCacheSelectCategorys (ItemModel.Category.RECOV);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.ItemList);
	}

	void actionButtonaEvo(object self)
	{
		ItemList.setCacheSelectCategorys (ItemModel.Category.EVO);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene (SceneManager.Scenes.ItemList);

	}

	/// <summary>
	/// Builds one NodeInfo that holds two icon buttons, recovery first and then awakening. The
	/// delegates go into the list's _actionList.
	/// </summary>
	NodeInfoList dummyDataNodeObject()
	{
		NodeInfoList nodeInfoList = new NodeInfoList();
		var nodeInfos = new System.Collections.Generic.List<NodeInfo>();
		var actionList = new System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>>();
		actionList.Add(actionButtonaRecov);
		actionList.Add(actionButtonaEvo);

		// Each entry's "action" holds a string equal to the name of its handler method.
		var actionButtonaRecovList = new System.Collections.Generic.List<string>() {"actionButtonaRecov"};
		var actionButtonaEvoList = new System.Collections.Generic.List<string>() {"actionButtonaEvo"};

		var testNodeList = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>();
		//回復アイテム
		testNodeList.Add(new System.Collections.Generic.Dictionary<string, object>(){
				{"image", "none"},
				{"scene", SceneManager.Scenes.None},
				{"text", "回復アイテム"},
				{"action", actionButtonaRecovList}
			});
		//覚醒アイテム
		testNodeList.Add(new System.Collections.Generic.Dictionary<string, object>(){
				{"image", "none"},
				{"scene", SceneManager.Scenes.None},
				{"text", "覚醒アイテム"},
				{"action", actionButtonaEvoList}
			});

		// Every button becomes a NodeData that uses the same button prefab, and all of them are
		// added to this single view node.
		var node = new NodeInfo();
		node._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.LEFT_ICON_BUTTON01_VIEW;
		foreach(var testNode in testNodeList)
		{
			var nodeType = new CreateIconButtonModel();
			nodeType.DeSerialize(testNode);
			var nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = DefsClient.NodeDataPrefabPaths.LEFT_ICON_BUTTON01;
			nodeData._data = nodeType;
			node._nodeDataList.Add(nodeData);
		}

		nodeInfoList._nodeInfoList.Add(node);
		nodeInfoList._actionList = actionList;
		return nodeInfoList;
	}
}
