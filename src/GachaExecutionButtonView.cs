/*
 * Draws one draw button from a GachaExecutionButtonModel. create fills in turn the title texts,
 * the item icon, the button sprite, the speech balloon, the finished state and the click handler,
 * and it hides the whole object when no model is given. The click handler is picked by method name
 * from the list the page passes in. clickEvent calls that handler with this view, so the handler
 * can read _model. updateAlpha fades the item icon and the button image together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ガチャを引くボタンの表示に関するクラス
/// </summary>
public class GachaExecutionButtonView : MonoBehaviour
{
    #region プロパティ

    /// <summary>
    /// モデルクラス
    /// </summary>
    public GachaExecutionButtonModel _model { get; private set; }

    [SerializeField]
    GameObject _gameObjButton;

    [SerializeField]
    GameObject _gameObjPopupUpper;

    [SerializeField]
    GameObject _gameObjPopupRight;

    [SerializeField]
    GameObject _gameObjClose;

    [SerializeField]
    GameObject _gameObjImageItem;

    [SerializeField]
    Text _textTitle;

    [SerializeField]
    Text _textBoxTitle;

    [SerializeField]
    Text _textNum;

    [SerializeField]
    Image _imageItem;

    [SerializeField]
    Button _button;

    #endregion

    #region メンバー定義

    /// <summary>
    /// Set by setAction, and stays unset when the list holds no handler with a matching method
    /// name.
    /// </summary>
    UnityEngine.Events.UnityAction<object> _action;

    #endregion

    /// <summary>
    /// Viewを作成する
    /// </summary>
    /// <param name="model"></param>
    public void create(GachaExecutionButtonModel model, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        if (model != null)
        {
            // _model has to be set before the helpers run, because setItemImage reads the item id
            // through _model.
            _model = model;

            setTitleText(model);

            setItemImage(model);

            setButtonImage(model);

            setPopupImage(model);

            setButtonDrawingEndView(model);

            setAction(model, actionList);

            // The name text carries the rich text color tag built by the model, and it is empty
            // for box draws.
            _textNum.text = model._gachaBtnName;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// タイトルを設定します
    /// </summary>
    /// <param name="model"></param>
    private void setTitleText(GachaExecutionButtonModel model)
    {
        _textTitle.text = model._gachaBtnTitle;
        _textBoxTitle.text = model._gachaBtnBoxTitle;
    }

    /// <summary>
    /// アイテム画像を設定します
    /// </summary>
    /// <param name="model"></param>
    private void setItemImage(GachaExecutionButtonModel model)
    {
        // Box draws and categories without an item hide the icon, and a sprite that is not found
        // hides it too, so the icon shows only when a sprite was found.
        if (_model._itemImageId == ItemModel.ItemId.None || model._isBox)
        {
            _gameObjImageItem.SetActive(false);
            return;
        }

        Sprite sprite = ItemAssetBundleManager.getSprite((int) _model._itemImageId, ItemAssetBundleManager.ThumbnailType.NotFrameSmall);

        if (sprite == null)
        {
            _gameObjImageItem.SetActive(false);
        }
        else
        {
            _imageItem.GetComponent<Image>().sprite = sprite;
        }
    }

    /// <summary>
    /// ボタンの画像を設定します
    /// </summary>
    /// <param name="model"></param>
    private void setButtonImage(GachaExecutionButtonModel model)
    {
        //ポイントガチャなら変更しない
        if (model._category == Torrenia.Fc.Constants.Gacha.Category.POINT)
        {
            return;
        }

        // POINT draws returned above and keep the sprite set in the prefab; other categories get
        // one from GachaResources by their wallet, set or box state.
        _gameObjButton.GetComponent<Image>().sprite = SingletonMonoBehaviour<GachaResources>.Instance.getSpriteGachaButton(model);
    }

    /// <summary>
    /// クリック時のイベント
    /// </summary>
    public void clickEvent()
    {
        // The view itself is passed as the argument, so one shared handler can tell which button
        // was pressed.
        _action(this);
    }

    /// <summary>
    /// 透明度を変える
    /// </summary>
    /// <param name="alpha"></param>
    public void updateAlpha(float alpha)
    {
        // Only the alpha channel changes; Color is a struct, so updateColor edits a copy and the
        // RGB of each image stays as it was.
        _imageItem.color = updateColor(_imageItem.color, alpha);
        _gameObjButton.GetComponent<Image>().color = updateColor(_gameObjButton.GetComponent<Image>().color, alpha);
     }

    /// <summary>
    /// 色の透明度を変更
    /// </summary>
    /// <param name="color"></param>
    /// <param name="alpha"></param>
    /// <returns></returns>
    private Color updateColor(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }

    /// <summary>
    /// 左上、右下に表示するフキダシの画像を設定
    /// </summary>
    private void setPopupImage(GachaExecutionButtonModel model)
    {
        // Only upper-left and lower-right buttons get a balloon: the upper-left one uses the
        // right-side object and the lower-right one uses the upper object. Other positions, or a
        // sprite that is not found, leave both objects as the prefab set them.
        Sprite sprite = ResourceManager.getSprite(model._gachaPopupUrl);

        if (sprite != null)
        {
            if (model._isUpperLeft)
            {
                _gameObjPopupRight.GetComponent<Image>().sprite = sprite;
                _gameObjPopupRight.SetActive(true);
            }
            else if (model._isLowerRight)
            {
                _gameObjPopupUpper.GetComponent<Image>().sprite = sprite;
                _gameObjPopupUpper.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 引換完了した時のボタンの設定
    /// </summary>
    /// <param name="model"></param>
    void setButtonDrawingEndView(GachaExecutionButtonModel model)
    {

        // A box draw is locked only when it cannot be reset, and it never gets the close overlay,
        // because it returns before the finish status check.
        if (model._isBox)
        {
            if (!model._isBoxReset){
                _button.interactable = false;
            }
            return;
        }

        // A finished draw is always locked, but the close overlay is shown only for categories
        // other than POINT and TICKET, such as WALLET.
        if(model._gachaStatus == Torrenia.Fc.Constants.Gacha.GachaButtonStatus.Finish)
        {
            if (model._isOffViewDrawingEnd)
            {
                _button.interactable = false;
            }
            else
            {
                _gameObjClose.SetActive(true);
                _button.interactable = false;
            }
        }
    }

    /// <summary>
    /// ボタンアクションの設定
    /// </summary>
    /// <param name="model"></param>
    void setAction(GachaExecutionButtonModel model, System.Collections.Generic.List<UnityEngine.Events.UnityAction<object>> actionList)
    {
        if(actionList == null)
        {
            return;
        }
        
        foreach(var item in actionList)
        {
            // For a box draw the reset handler takes over even when the normal confirmation
            // handler came earlier in the list.
            if(model._isBox && item.Method.Name == "onClickBoxResetConfirmationOpenPopup")
            {
                _action = item;
                // The break stops a box button's reset handler from being replaced by the
                // normal confirmation handler later in the list.
                break;
            }

            // For non-box draws, the last matching confirmation handler in the list is kept.
            if(item.Method.Name == "onClickConfirmationOpenPopup"){
                _action = item;
            }
        }
    }

}
