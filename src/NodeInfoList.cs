/*
 * Holds the data handed to thumbnail nodes: NodeInfoList pairs a list of actions that each take an
 * object with a list of NodeInfo layouts, and each layout names a view prefab and holds per-node
 * prefab names with their attached data.
 */
using System.Collections.Generic;
using UnityEngine;


/**
  各サムネイルに渡すデータを作成します。
  このクラスは必要なデータを作成した際に読み込みが必要です。
  NodeInfoList _nodeList = new NodeInfoList();
  _nodeInfoList._actionList.add(assignmentActionOnNode);          ノードタップ時の動作を定義する
  _nodeInfoList._nodeInfoList.add(this.assignmentBaseInfo());     表示する際の情報を定義し追加する（装備サムネイル）
  _nodeInfoList._nodeInfoList.add(nodeInfo);                      表示する際の情報を定義し追加する（装備サムネイル外）
**/
public class NodeInfoList: System.Object
{
  /// <summary>
  /// Actions of type UnityAction&lt;object&gt;, so each one receives a single object argument.
  /// </summary>
  public List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>> ();
  public List<NodeInfo> _nodeInfoList= new List<NodeInfo>();

}

/**
  レイアウト情報です。
  カードと装備などを配置するレイアウトを制作します。
  なので、表示するステータスサイズの異なるものを、
  同じスクロールビューに書き込む際は一つの情報量を増やしていかなければならないと思います
**/
public class NodeInfo : System.Object{

  public class NodeData : System.Object{
    public string _prfabName;
    public System.Object _data;
  }

  public string _viewPrefabName;
  public List<NodeData> _nodeDataList = new List<NodeData>();
}
