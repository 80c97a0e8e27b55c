using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 有償・チケットガチャの詳細表示: the point gacha's view with the detail image (its period banner, and the card detail
/// for a wallet gacha: GachaDetailImageModel).
/// </summary>
public class GachaPattern2View : GachaPattern1View
{
    [SerializeField]
    private Torrenia.Fc.Gacha.GachaDetailImageView _imageView;

    public override void create(GachaDetailListDetailModel model, GachaDetailListCategoryUserPointModel userPointModel, List<UnityAction<object>> actionList)
    {
        base.create(model, userPointModel, actionList);
        var imageModel = new GachaDetailImageModel();
        imageModel.DeSerialize(_model);
        _imageView.setView(imageModel, imageModel._isCardDetail);
    }
}
