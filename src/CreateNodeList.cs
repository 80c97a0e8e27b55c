using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a list from a NodeInfoList: one view prefab per NodeInfo under this object, and inside it
/// one node prefab per NodeData, which its NodeObject fills from the data and the action list.
/// </summary>
public class CreateNodeList : MonoBehaviour
{
	/// <summary>
	/// The view objects (one per NodeInfo) made so far.
	/// </summary>
	public List<GameObject> _objNodeList = new List<GameObject>();

	/// <summary>
	/// The node objects (one per NodeData) made so far, across every create call.
	/// </summary>
	public List<GameObject> _CreateObjectList { get; private set; } = new List<GameObject>();

	/// <summary>
	/// Adds to what is already shown; returns the node objects made by this call. Data left null
	/// makes the node show its empty state.
	/// </summary>
	public List<GameObject> create(NodeInfoList info)
	{
		List<GameObject> createList = new List<GameObject>();
		foreach (NodeInfo nodeInfo in info._nodeInfoList)
		{
			GameObject view = Instantiate(Resources.Load(nodeInfo._viewPrefabName)) as GameObject;
			view.transform.SetParent(transform, false);
			_objNodeList.Add(view);

			foreach (NodeInfo.NodeData nodeData in nodeInfo._nodeDataList)
			{
				GameObject node = Instantiate(Resources.Load(nodeData._prfabName)) as GameObject;
				node.transform.SetParent(view.transform, false);
				NodeObject nodeObject = node.GetComponent<NodeObject>();
				if (nodeData._data != null)
				{
					nodeObject.create(nodeData._data, info._actionList);
				}
				else
				{
					nodeObject.createNone();
				}
				createList.Add(node);
			}
		}
		_CreateObjectList.AddRange(createList);
		return createList;
	}

	/// <summary>
	/// Destroys every view made so far, with its nodes, and forgets them.
	/// </summary>
	public void deleteCreateList()
	{
		foreach (GameObject view in _objNodeList)
		{
			Destroy(view);
		}
		_objNodeList.Clear();
		_CreateObjectList.Clear();
	}
}
