/*
 * Builds an image button for a notice detail grid. create copies the id and category, selects the
 * named actions, loads the sprite from the model's image URL, sizes it with
 * CreateNoticeImageSpecificSize, and sets the cell size shared by the parent GridLayoutGroup. A
 * click runs the selected actions with this component as the argument. The node must already sit
 * under a GridLayoutGroup when create runs, because the parent and its grid are read at the start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Torrenia.Fc;

public class CreateNoticeDetailImageButton : NodeObject
{
    #region EDITOR
    //ボタンにしたいところを入れる
    [SerializeField]
    Button _button;

    [SerializeField]
    GameObject _nodeObject;
    #endregion

    public int _detailId { get; private set; }
    public string _category { get; private set; }
    List<UnityAction<object>> _actionList = new List<UnityAction<object>>();
    /// <summary>
    /// Parent object and its grid, both found in create from transform.parent.
    /// </summary>
    private GridLayoutGroup parentgrid;
    private GameObject parent;
    //このノードの画像に必要なセルサイズ
    private Vector2 _cellSize;
    //横の余白
    private static int padding_x = 20;
    //縦の余白
    private static int padding_y = 20;
    public override void create(object obj, System.Collections.Generic.List<UnityAction<object>> actionList)
    {
        //文字列
        CreateNoticeDetailButtonModel model = obj as CreateNoticeDetailButtonModel;

        _detailId = model._detailId;

        _category = model._category;

        //親の取得
        parent = transform.parent.gameObject;
        //取得
        parentgrid = parent.GetComponent<GridLayoutGroup>();

        //モデルのキー情報から、リスト上のユニットアクションを取得する
        if (model._actionNameList != null)
        {
            foreach (var actionName in model._actionNameList)
            {
                foreach (var action in actionList)
                {
                    //同じメソッド名があったらリストに追加する。
                    if (actionName == action.Method.Name.ToString())
                    {
                        _actionList.Add(action);
                        break;
                    }
                }
            }
        }


        //画像の取得
        Lg.d(model._ImageUrl);
        // Cells become the sized image plus 20 on each axis, so a 300x150 result gives 320x170.
        // cellSize is shared by the grid, so it is set to the largest size among the created nodes.
        Sprite image = ResourceManager.getSprite(model._ImageUrl);

        //取得
        CreateNoticeImageSpecificSize sizemodel = new CreateNoticeImageSpecificSize(model._Type, model._Length, image);
        //横のサイズで一番大きいもの+余白 縦のサイズで一番大きいもの+余白
        _cellSize = new Vector2(sizemodel.width + padding_x, sizemodel.height + padding_y);
        // The scan starts from this node's own size and also meets this node, since it is a child
        // of the same parent. If earlier nodes gave 320x170 and this one gives 200x250,
        // Vector2.Max yields 320x250. Siblings not yet created still hold a zero _cellSize, so
        // they never lower the result.
        Vector2 cellSize = _cellSize;
        foreach (Transform child in parent.transform)
        {
            CreateNoticeDetailImageButton sibling = child.GetComponent<CreateNoticeDetailImageButton>();
            if (sibling != null)
            {
                cellSize = Vector2.Max(cellSize, sibling._cellSize);
            }
        }
        parentgrid.cellSize = cellSize;
        //画像のセット
        _button.image.sprite = image;


        Button.ButtonClickedEvent clickEvent = new Button.ButtonClickedEvent();
        clickEvent.AddListener(this.clickEvent);
        _button.onClick = clickEvent;


    }
    public override void createNone()
    {
        _nodeObject.SetActive(false);
    }

    void clickEvent()
    {
        foreach (var action in _actionList)
        {
            action(this);
        }
    }
}
