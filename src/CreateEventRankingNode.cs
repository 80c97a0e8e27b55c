/*
 * Fills one event ranking row from a CreateEventRankingModel: rank, points, level and name texts,
 * plus a card thumbnail for the ranker's leader card.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Serialization;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc;

public class CreateEventRankingNode : NodeObject
{
    #region SerializeField
    [SerializeField]
    private UnityEngine.UI.Text _rankingText;
    [SerializeField]
    private UnityEngine.UI.Text _pointText;
    [SerializeField]
    private UnityEngine.UI.Text _nameText;
    [SerializeField]
    private UnityEngine.UI.Text _levelText;
    [SerializeField]
    private Torrenia.Fc.Test.Thumbnail.Thumbnail _leaderThumbnail;
    #endregion

    #region Public Method
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        CreateEventRankingModel model = obj as CreateEventRankingModel;

        // For example, ranking 3, point 1200 and level 25 show as "3位", "1200pt" and "Lv25".
        _rankingText.text = model._ranking.ToString()+"位";
        _pointText.text = model._point.ToString()+"pt";
        _levelText.text = "Lv"+model._level;
        _nameText.text = model._nickName;
        // The leader is shown as a Card-type thumbnail keyed by the leader card id.
        ItemInfo itemInfo = new ItemInfo(ItemType.Card, model._leaderCardId);
        _leaderThumbnail.UpdateContents(itemInfo, false, false);

    }
    public override void createNone()
    {
    }
    #endregion

}
