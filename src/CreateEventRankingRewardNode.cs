/*
 * Shows one ranking reward: a thumbnail built from the reward's ItemType and id, and its name
 * followed by the count.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Serialization;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc;

public class CreateEventRankingRewardNode : NodeObject
{
    #region SerializeField
    [SerializeField]
    private GameObject _thumbnail;
    [SerializeField]
    private UnityEngine.UI.Text _itemName;
    #endregion

    #region Public Method
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        //必要な情報だけを抽出して、それを他へ渡す。
        CreateEventRankingRewardModel.RewardModel model = obj as CreateEventRankingRewardModel.RewardModel;

        ItemInfo itemInfo = new ItemInfo(model._rewardType, model._rewardId);
        _thumbnail.GetComponent<Torrenia.Fc.Test.Thumbnail.Thumbnail>().UpdateContents(itemInfo, false, false);
        // For example, a reward count of 5 shows as the reward name followed by "×5".
        _itemName.text = model._rewardName+ "×"+model._rewardNum;
    }
    public override void createNone()
    {
    }

    #endregion
}
