using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// ユーザー検索ノード
/// </summary>
public class CreateFriendUserSearchNode : NodeObject
{
	/// <summary>
	/// The search row has no fields of its own here. create leaves the prefab as it is, and an
	/// empty slot is hidden.
	/// </summary>
	[UnityEngine.SerializeField] private GameObject _nodeObject;

	/// <summary>
	/// ノードをセットアップする
	/// </summary>
	/// <param name="obj">モデル</param>
	/// <param name="actionList">アクションリスト</param>
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
	}

	/// <summary>
	/// ノードをセットアップする（空
	/// </summary>
	public override void createNone()
	{
		_nodeObject.SetActive(false);
	}
}
