using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Serialization;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc;

public class CreateEventRankingRewardHeaderNode : NodeObject
{
    #region SerializeField
    [SerializeField]
    private UnityEngine.UI.Text _valueText;
    #endregion

    #region Public Method
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        //必要な情報だけを抽出して、それを他へ渡す。
        CreateEventRankingRewardModel model = obj as CreateEventRankingRewardModel;
        // A tier of one rank shows just that rank, such as "1位"; other tiers
        // show a range such as "11〜50位".
        if (model._minRank == model._maxRank)
        {
            _valueText.text = model._minRank.ToString()+"位";
        }
        else
        {
            _valueText.text = model._minRank.ToString() + "〜" + model._maxRank.ToString() + "位";
        }
    }
    public override void createNone()
    {
    }
    #endregion

}
