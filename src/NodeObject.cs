using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/**
 * ノードのUI系オブジェクト
 * ノードのオブジェクトが<see cref="INodeObject"/>を継承した場合は自身で初期化
 * ノードのオブジェクト派生は<see cref="INode"/>を継承し、自身で処理を行うようにする
 */
public abstract class NodeObject : MonoBehaviour , INodeObject 
{
	/**
	 * ノードの作成要求
	 * @param object     ノードデータ
	 * @param callBackList 部分描写できるボタンのアクションリスト
	 */
	public abstract void  create(object data,List<UnityAction<object>> callBackList);

	/// <summary>
	/// Counterpart to create for the case where there is no data to show; each subclass supplies
	/// its own empty state.
	/// </summary>
	public abstract void  createNone();

	/**
	 * ボタンのアクションリストから特定のアクションに絞り込む
	 * @param nameList   対象のUnityActionの関数の名前リスト
	 * @param actionList ボタンのアクションリスト
	 * @return 選択したボタンのアクションリスト
	 */
	protected List<UnityAction<object>> getUnityActionList(List<String> nameList,List<UnityAction<object>> actionList)
	{
		List<UnityAction<object>> list = new List<UnityAction<object>>();
		
		// A null nameList yields an empty list; a null actionList is never checked.
		if(nameList != null)
		{
			foreach(String name in nameList)
			{
				foreach(UnityAction<object> action in actionList)
				{
					if(name == action.Method.Name.ToString())
					{
						list.Add(action);
						// Stop at the first match, so each requested name adds at most one action
						// and the result follows nameList order.
						break;
					}
				}
			}
		}
		
		return list;
	}
}
