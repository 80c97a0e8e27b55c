using UnityEngine;
using Torrenia.Fc;
using Torrenia.Fc.CircleEvent;
using UnityEngine.UI;
/// <summary>
/// 報酬表示用ヘッダーNode
/// </summary>
public class CreatCircleEventRewardHeaderNode : NodeObject
{
	[SerializeField]
	private Text _valueText = null;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CreatCircleEventRewardHeaderNode ()
	{
		
	}

	/// <summary>
	/// NodeObjectの初期化
	/// </summary>
	public override void create(object obj, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// obj must be a CircleEventRankingRewardModel, otherwise model is null and the rank check
		// throws.
		CircleEventRankingRewardModel model = obj as CircleEventRankingRewardModel;

		// A range of one rank shows only that rank, e.g. "1位"; every other range
		// shows both ends, e.g. 4 and 10 give "4〜10位".
		if (model.MinRank == model.MaxRank)
		{
			_valueText.text = model.MinRank.ToString() + "位";
		}else{
			_valueText.text = model.MinRank.ToString() + "〜" + model.MaxRank.ToString() + "位";
		}

	}

	public override void createNone ()
	{
		
	}
}
