/*
 * Shows a notice image from a CreateNoticeImageNodeModel and resizes the parent GridLayoutGroup's
 * cells to the size CreateNoticeImageSpecificSize computes from the model's sprite, direction and
 * length. The node must sit under a GridLayoutGroup when create runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Torrenia.Fc;

//通知情報の画像をセット
public class CreateNoticeImageNode : NodeObject
{
    #region EDITOR
    [SerializeField]
    Image _objImage;
    #endregion

    GridLayoutGroup _gridparent;

    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        //処理
        CreateNoticeImageNodeModel model = obj as CreateNoticeImageNodeModel;

        //親の取得
        GameObject parent = transform.parent.gameObject;
        //取得
        _gridparent = parent.GetComponent<GridLayoutGroup>();


        if (model._image != null)
        {
            //画像から長さを返してもらうように変更
            CreateNoticeImageSpecificSize sizemodel = new CreateNoticeImageSpecificSize(model._Type, model._Length, model._image);

            _gridparent.cellSize = new Vector2(sizemodel.width, sizemodel.height);
            _objImage.sprite = model._image;
        }
        else
        {
            // With no sprite the image is cleared and the grid's cell size keeps its previous
            // value.
            _objImage.sprite = null;
        }
    }
    public override void createNone()
    {
    }


}
