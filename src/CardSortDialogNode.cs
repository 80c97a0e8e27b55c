/*
 * Sort dialog entry that turns a button's integer index into a CardSortType and passes it to the
 * first callback received through create.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class CardSortDialogNode : NodeObject
{
	#region  private変数
	/// <summary>
	/// ソートタイプ
	/// </summary>
	CardSortType _sortType;
	
	//ソートボタンアクション
	private List<UnityEngine.Events.UnityAction<object>> _callBackList;

	#endregion

	#region  public メソッド
	
	// UnitListDataの生成時の処理
	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> callBackList)
	{
		// コールバックリストを取得
		this._callBackList = callBackList;
	}

	/// <summary>
	/// createNone leaves this node unchanged.
	/// </summary>
	public override void createNone ()
	{
	}

	#endregion

	#region 内部処理

	// ソートボタンを押した時の処理
	public void OnClickSortButton (int type)
	{
		// Indexes 0 to 5 and 7 map to TOTAL, SPEED, ATTACK, LEVEL, ATTRIBUTE, RARE and GETTIME; 6,
		// 8 and any other value do nothing. create must have run first with a non-empty list,
		// since _callBackList [0] is read.
		switch (type) {
		case 0:
			_callBackList [0].Invoke (CardSortType.TOTAL);
			break;
		case 1:
			_callBackList [0].Invoke (CardSortType.SPEED);
			break;
		case 2:
			_callBackList [0].Invoke (CardSortType.ATTACK);
			break;
		case 3:
			_callBackList [0].Invoke (CardSortType.LEVEL);
			break;
		case 4:
			_callBackList [0].Invoke (CardSortType.ATTRIBUTE);
			break;
		case 5:
			_callBackList [0].Invoke (CardSortType.RARE);
			break;
		case 6:
			break;
		case 7:
			_callBackList [0].Invoke (CardSortType.GETTIME);
			break;
		case 8:
			break;
		}
	}

	#endregion
}
