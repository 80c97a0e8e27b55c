/*
 * One item cell in the exchange shop list, built from an ExchangeItemModel passed to create.
 * create stores the model and calls updateView, which fills the texts, thumbnail, stock and up to
 * two material slots and hooks the buttons to clickEvent. create then picks callbacks out of the
 * supplied action list by matching their method names against the model's click and long-press
 * name lists. A click runs every chosen click callback with this node as the argument, and a long
 * press on the thumbnail does the same with the long-press callbacks. Update rewrites the
 * remaining-time text every frame.
 */
using Torrenia.Fc.ExchangeShop;
using Extensions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ExchangeItemNode : NodeObject
{
    [SerializeField]
    private ButtonEx _button;

	[SerializeField]
	private Image _touchFilter;

    /// <summary>thumbnailのイメージ</summary>
    [SerializeField]
    Image _thumbnail;

    [SerializeField]
    Text _name;

    [SerializeField]
    Text _explanation;

    [SerializeField]
    Text _stock;

    [SerializeField]
    Text _limitTime;

    [SerializeField]
    List<ExchangeItemMaterial> _materialList;

    [SerializeField]
    ButtonEx _thumbnailButton;
  
    private ExchangeItemModel _model;
    /// <summary>
    /// Read-only view of the model set by create; the setter stores nothing.
    /// </summary>
    public ExchangeItemModel _Model
    {
        get
        { 
            return _model;
        }
        private set { }
    }

    /// <summary>
    /// Filled by create after updateView has already hooked the buttons; they are only read when a
    /// click or long press fires.
    /// </summary>
    private List<UnityAction<object>> _clickActionList = new List<UnityAction<object>>();
    private List<UnityAction<object>> _longPressActionList = new List<UnityAction<object>>();

    void Update()
    {
        // 残り時間は更新して表示
        if (_model != null)
        {
            // Re-read every frame so the countdown text keeps moving without any other call.
            _limitTime.text = _model._LimitTime;
        }
    }

    public void updateView()
    {
        // サーバーから受信したデバイスごとの画像を読み込む
        _thumbnail.sprite = Torrenia.Fc.CommonObject.Instance._ExchangeShopAssetBundleManager.getExchangeItemSprite(_model._sendId);

        _name.text = _model._name;
        _explanation.text = _model._explanation;

        // The Image on the thumbnail button is used as an overlay: opaque black for sold out,
        // fully transparent otherwise.
        Image image = this._thumbnailButton.GetComponent<Image>();
        // A negative limit count means the item has no stock limit.
        if (_model._limitCount >= 0)
        {
            _stock.text = _model._limitCountToString;
            // At zero stock the touch filter is shown and no click listener goes on the thumbnail
            // button.
            if (_model._limitCount == 0)
            {
                _touchFilter.enabled = true;
                image.color = new UnityEngine.Color(0, 0, 0, 1);

            }
            else
            {
                _touchFilter.enabled = false;
                image.color = new UnityEngine.Color(1, 1, 1, 0);

                _thumbnailButton.onClick.AddListener(clickEvent);
            }
        }
        else
        {
            _stock.text = "制限なし";
            _touchFilter.enabled = false;
            image.color = new UnityEngine.Color(1, 1, 1, 0);
            _thumbnailButton.onClick.AddListener(clickEvent);
        }

        // Fills at most two material slots, so _materialList needs an entry for each material up
        // to two; slots beyond the model's material count are left as they are.
        int tmpcount = 0;
        foreach (ExchangeItemMaterialModel model in _model._materialModelList)
        {
            _materialList[tmpcount].set(model);
            tmpcount++;

            if (tmpcount >= 2)
            {
                break;
            }
        }

        // The main button gets clickEvent whatever the stock, unlike the thumbnail button.
        _button.onClick.AddListener(clickEvent);
        

        // おすすめ動画URL設定されている場合、長押し処理設定
        if (_model._recommendUrl != string.Empty && _model._recommendUrl != null)
        {
            _thumbnailButton._delegateLongPressEnd = LongPressThumbnail;
        }
        // おすすめ動画なければ、サムネイルボタンを非表示
        else
        {
            _thumbnailButton.SetActive(false);
        }
    }

    public override void create(object obj, List<UnityAction<object>> actionList)
    {      
        // The cast throws InvalidCastException if obj is not an ExchangeItemModel.
        _model = (ExchangeItemModel)obj;

        updateView();

        // For each name, the first action whose method name equals it is kept. A name with no
        // match adds nothing, and a name listed twice adds its action twice.
        if (_model._actionClickNameList != null && actionList != null)
        {
            foreach (string tmpName in _model._actionClickNameList)
            {
                foreach (UnityAction<object> tmpAction in actionList)
                {
                    if (tmpName == tmpAction.Method.Name.ToString())
                    {
                        _clickActionList.Add(tmpAction);
                        break;
                    }
                }
            }
        }


        if (_model._actionLongPressNameList != null && actionList != null)
        {
            foreach (string tmpName in _model._actionLongPressNameList)
            {
                foreach (UnityAction<object> tmpAction in actionList)
                {
                    if (tmpName == tmpAction.Method.Name.ToString())
                    {
                        _longPressActionList.Add(tmpAction);
                        break;
                    }
                }
            }
        }
    }

    public override void createNone()
    {
    }

    private void clickEvent()
    {
        // Passed as object so each callback receives this node and can read _Model from it.
        object tmpThis = this;

        foreach (UnityAction<object> action in _clickActionList)
        {
            action(tmpThis);
        }
    }

    /// <summary>thumbnailの長押し情報を取得</summary>
    private void LongPressThumbnail()
    {
        object tmpThis = this;

        foreach (UnityAction<object> action in _longPressActionList)
        {
            action(tmpThis);
        }

        // Debug log written on every long press.
        Lg.d("長押ししてますよ？");
    }
}
