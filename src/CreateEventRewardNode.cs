/*
 * Shows one point-threshold reward: its thumbnail, the points needed, the reward name with its
 * count, and a completion mark.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Serialization;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc;

public class CreateEventRewardNode : NodeObject
{
    #region SerializeField
    [SerializeField]
    private Torrenia.Fc.Test.Thumbnail.Thumbnail _thumbnail;
    [SerializeField]
    private UnityEngine.UI.Image _completionImage;
    [SerializeField]
    private UnityEngine.UI.Text _acquisitionConditions;
    [SerializeField]
    private UnityEngine.UI.Text _itemName;




    #endregion

    #region Public Method
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        CreateEventRewardModel model = obj as CreateEventRewardModel;
        ItemInfo itemInfo = new ItemInfo(model._rewardType, model._rewardId);
        _thumbnail.UpdateContents(itemInfo, false, false);
        // For example, a 1500-point threshold reads "1500pt達成", and a reward count of 3 appends
        // "×3" to the name.
        _acquisitionConditions.text = model._experiencePoint+"pt達成";
        _itemName.text = model._rewardName+"×"+model._rewardNum;
        // The completion mark is shown only once the reward has been received.
        _completionImage.enabled = model._receivedFlg;
    }
    public override void createNone()
    {
    }
    #endregion

}
