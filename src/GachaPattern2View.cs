using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 有償・チケットガチャの詳細表示: the point gacha's view with both costs (paid and free stones, or the ticket).
/// </summary>
public class GachaPattern2View : GachaPattern1View
{
    [SerializeField]
    private Text _useItemText2;

    public override void create(GachaDetailListDetailModel model, GachaDetailListCategoryUserPointModel userPointModel, List<UnityAction<object>> actionList)
    {
        base.create(model, userPointModel, actionList);
        _useItemText2.text = _gachaCommon.getTextUseItemNum2(_model, userPointModel);
    }
}
