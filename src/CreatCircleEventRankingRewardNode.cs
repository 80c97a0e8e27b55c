/*
 * Fills a ranking reward row. The reward's type and id become an ItemInfo for the thumbnail
 * component, and the label joins the name and the count: name N with RewardNum 3 gives "N×3".
 * createNone leaves the row as it is.
 */
using UnityEngine;
using Torrenia.Fc;
using Torrenia.Fc.CircleEvent;
using UnityEngine.UI;
/// <summary>
/// ランキング報酬用Node
/// </summary>
public class CreatCircleEventRankingRewardNode : NodeObject
{
	[SerializeField]
	GameObject _thumbnail = null;
	[SerializeField]
	Text	_itemName = null;
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CreatCircleEventRankingRewardNode ()
	{
	}

	/// <summary>
	/// NodeObjectの初期化
	/// </summary>
	public override void create(object obj, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		CircleEventRankingRewardModel.RewardInfo model = obj as CircleEventRankingRewardModel.RewardInfo;
		ItemInfo item = new ItemInfo(model.RewardType,model.RewardId);
		_thumbnail.GetComponent<Torrenia.Fc.Test.Thumbnail.Thumbnail>().UpdateContents(item, false, false);

		_itemName.text = model.RewardName + "×" + model.RewardNum;
	}

	public override void createNone ()
	{
		
	}
}
