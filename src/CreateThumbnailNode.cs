/*
 * Draws one card thumbnail from a CreateThumbnailNodeModel and routes taps on it. create, or
 * createMatchingDeckNode, stores the model and then sets the node up in a fixed order: lock mark,
 * subclass layout and protection, selection check, limit-break mark, new and in-use marks, card
 * and frame sprites, and status text. It builds a CreateThumbnailNodeController last. Clicks and
 * long presses on the button are passed to that controller with the current protection flag, and
 * the flag decides which action list runs. Subclasses change the layout by overriding drawType,
 * changeProtection, setImage, changeFrame and changeStatusText.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreateThumbnailNode : NodeObject
{
    /// <summary>
    /// Check mark for selection; setSelect, changeSelect and clearSelect each update it together
    /// with _isSelect.
    /// </summary>
    [SerializeField]
    private Image _chackImage;
    [SerializeField]
    private ButtonEx _objButton;
    [SerializeField]
    protected Image _thumbnail;
    [SerializeField]
    protected Image _frame;
    [SerializeField]
    protected Image _limitBreak;
    [SerializeField]
    protected Image _keyLock;
    [SerializeField]
    protected GameObject _objStatus;
    [SerializeField]
    private Text _status;
    [SerializeField]
    protected Image _protection;
    [SerializeField]
    protected Image _newImage;
    [SerializeField]
    protected Image _nowSelectImage;
    [SerializeField]
    protected Image _nowChoiceImage;

    private bool _isLock = false;
    private bool _isProtection = false;
    protected bool _isSecret = false;

    public bool _isSelect { get; private set; }

    public CreateThumbnailNodeModel _model { get; private set; }
    public CreateThumbnailNodeController _controller { get; private set; }
    /// <summary>
    /// Setting the lock also shows or hides the key mark, so through this property the flag and the
    /// image change together.
    /// </summary>
    public bool _SetIsLock
    {
        get { return _isLock; }
        set
        {
            _isLock = value;
            _keyLock.enabled = _isLock;
        }
    }
    /// <summary>
    /// Protection shows by tinting the overlay white and hides by making it fully transparent;
    /// clickEvent and longPressEvent pass this flag on so the controller picks the protected action
    /// lists.
    /// </summary>
    public bool _SetProtection
    {
        get { return _isProtection; }
        set
        {
            _isProtection = value;
            _protection.color = _isProtection ? Color.white : Color.clear;
        }
    }
    /// <summary>
    /// Reading gives the card's cost, but writing a limit turns protection on when the cost is
    /// above it: cost 12 with limit 10 protects, cost 10 does not. The setter uses _controller, so
    /// it works only after create or createMatchingDeckNode.
    /// </summary>
    public int _IsCostOverProtection
    {
        get { return _model.getThumbnailStatus(ThumbnailStatus.Cost); }
        set
        {
            _SetProtection = _controller.isCostOverProtection(value);
        }
    }
    private bool _ActiveNewImage
    {
        get { return _newImage.enabled; }
        set
        {
            _newImage.enabled = value;
        }
    }
    private bool _ActiveNowSelectImage
    {
        get { return _nowSelectImage.enabled; }
        set
        {
            _nowSelectImage.enabled = value;
        }
    }
    private bool _ActiveNowChoiceImage
    {
        get { return _nowChoiceImage.enabled; }
        set
        {
            _nowChoiceImage.enabled = value;
        }
    }

    // カードの設定
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        // obj must be a CreateThumbnailNodeModel; the as cast gives null for any other type.
        CreateThumbnailNodeModel model = obj as CreateThumbnailNodeModel;
        _model = model;
        _SetIsLock = _model.getThumbnailFlg(ThumbnailFlg.LockFlg);

        // drawType and changeProtection run after the lock flag is applied, so a subclass can
        // still hide the key mark or set protection from the model.
        this.drawType();
        this.changeProtection();
        // Each setup starts unselected.
        this.setSelect();
        this.setLimitBreakCount();
        this._ActiveNewImage = model.getThumbnailFlg(ThumbnailFlg.NewFlg);

        this._ActiveNowSelectImage = _model.getThumbnailFlg(ThumbnailFlg.UseFlg);

        this.setImage();
        this.changeStatusText();

        // With no action list the button is switched off; the controller is still built, and all
        // its action lists stay empty.
        if( actionList != null )
        {
            _objButton.onClick.AddListener( clickEvent );
            _objButton._delegateLongPressEnd = longPressEvent;
        }
        else
            _objButton.enabled = false;

        // The controller is built last, so the setup steps above run without it.
        _controller = new CreateThumbnailNodeController(this, _model, actionList);
    }

    public void createMatchingDeckNode(object obj, List<UnityAction<object>> actionList)
    {
        CreateThumbnailNodeModel model = obj as CreateThumbnailNodeModel;
        _model = model;
        _SetIsLock = _model.getThumbnailFlg(ThumbnailFlg.LockFlg);

        this.drawType();
        this.changeProtection();
        this.setSelect();
        this.setLimitBreakCount();
        this._ActiveNewImage = model.getThumbnailFlg(ThumbnailFlg.NewFlg);

        this._ActiveNowSelectImage = _model.getThumbnailFlg(ThumbnailFlg.UseFlg);

        this.setImage();
        this.changeStatusText();

        if (actionList != null)
        {
            // Clears earlier onClick listeners first, so this setup leaves a single clickEvent
            // listener from this class.
            _objButton.onClick.RemoveAllListeners();
            _objButton.onClick.AddListener(clickEvent);
            _objButton._delegateLongPressEnd = longPressEvent;
        }
        else
            _objButton.enabled = false;

        _controller = new CreateThumbnailNodeController(this, _model, actionList);
    }

    public override void createNone()
    {
    }

    protected virtual void drawType()
    {
    }

    protected virtual void changeProtection()
    {
    }

    protected virtual void setImage()
    {
        _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
        this.changeFrame();
    }

    protected virtual void changeFrame()
    {
        // フレームの画像を差し替える
        Sprite[] loadThumbnailSprite = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        // Non-Dx elements use the sprite named after the element type plus the bucketed rarity: a
        // raw rarity of 35 becomes 40 through getRarity, so the search is for "<type>_40". Dx
        // material elements use "Deluxe". Array.Find yields null when no sprite has that name.
        if (!CardElement.isCompositionDxMaterialElement(_model.getThumbnailStatus(ThumbnailStatus.Element)))
        {
            _frame.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(CardElement.getElementTypeToString(_model.getThumbnailStatus(ThumbnailStatus.Element)) + "_" + _model.getRarity()));
        }
        else
        {
            _frame.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals("Deluxe"));
        }
    }

    protected virtual void changeStatusText()
    {
		// The default sort type is UserCardId, for which the controller returns an empty string,
		// so the base node shows no status text.
		this.changeStatusText(ThumbnailSortType.UserCardId);
    }

    public int getStatus(ThumbnailSortType type)
    {
        return _model.getSortStatus(type);
    }

    public string getStatusText(ThumbnailTextType type)
    {
        return _model.getSortStatusText(type);
    }

    public void changeStatusText(ThumbnailSortType type)
    {
        _status.text = CreateThumbnailNodeController.getStatusText(_model, type);
    }

    // 選択時にチェック画像を変更する
    private void setSelect(bool isSelect = false)
    {
        _isSelect = isSelect;
        _chackImage.enabled = _isSelect;
    }

    // 現在選択肢のカードの場合
    public void setNowSelect(bool isSelect = false)
    {
        _ActiveNowSelectImage = isSelect;
    }

    // デッキ編成で現在選んでいるかどうか
    public void setNowChoiceImage(bool isChoice = false)
    {
        _ActiveNowChoiceImage = isChoice;
    }

    private void setLimitBreakCount()
    {
        // 限界突破
        Sprite[] loadThumbnailSprite = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        // The sprite name comes from the current and maximum limit-break counts.
        _limitBreak.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.getLimitBreak(_model.getThumbnailStatus(ThumbnailStatus.LimitBreakCount), _model.getThumbnailStatus(ThumbnailStatus.LimitBreakCountMax))));
        if (_model.getThumbnailStatus(ThumbnailStatus.Element) == 11 || 
                    _model.getThumbnailStatus(ThumbnailStatus.Element) == 12 || 
                        _model.getThumbnailStatus(ThumbnailStatus.Element) == 10 || 
                        _model.getThumbnailStatus(ThumbnailStatus.Element) == 0)
        {
            // The mark is disabled for these elements and enabled again for any other card.
            _limitBreak.enabled = false;
        }
        else
        {
            _limitBreak.enabled = true;
        }
    }

    /// <summary>
    /// Flips the selection and returns the new state.
    /// </summary>
    public bool changeSelect()
    {
        _isSelect = !_isSelect;
        _chackImage.enabled = _isSelect;
        return _isSelect;
    }

    public bool clearSelect()
    {
        _isSelect = false;
        _chackImage.enabled = false;
        return true;
    }

    private void clickEvent()
    {
        // Passes the current protection flag so the controller runs either the protected or the
        // normal click actions.
        _controller.clickEvent(_isProtection);
    }

    private void longPressEvent()
    {
        _controller.longPressEvent(_isProtection);
    }
}
