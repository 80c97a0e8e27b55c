using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The exchange popup for one item: the item, how many to exchange, the material balances after
/// it, or which materials are short when not even one exchange is possible. The exchange button
/// hands over to the confirm popup; getParam gives the request for the chosen count.
/// </summary>
public class ExchangeConfirmationMultiView : MonoBehaviour
{
    [SerializeField]
    private ExchangeItemInformation _itemInformation;
    [SerializeField]
    private SelectNumberExchangeItem _selectNumber;
    [SerializeField]
    private AfterExchangeInformation _afterExchangeInformation;
    [SerializeField]
    private InsufficientInformation _insufficientInformation;
    [SerializeField]
    private Button _exchangeButton;
    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private Animator _animator;

    private ExchangeItemModel _model;
    private int _exchangeCount;

    public void set(ExchangeItemModel model, UnityAction openConfirmAction, UnityAction closeAction)
    {
        _model = model;
        bool isExchangeable = _model.isExchangeable();
        _exchangeCount = isExchangeable ? 1 : 0;

        _itemInformation.set(_model);
        _selectNumber.setValue(_model, changeExchangeCount);
        _afterExchangeInformation.set(_model, _exchangeCount);
        _insufficientInformation.gameObject.SetActive(!isExchangeable);
        if (!isExchangeable)
        {
            _insufficientInformation.set(_model);
        }

        // The events are replaced rather than added to, so setting another item does not stack
        // listeners.
        _exchangeButton.interactable = isExchangeable;
        _exchangeButton.onClick = new Button.ButtonClickedEvent();
        _exchangeButton.onClick.AddListener(openConfirmAction);
        _closeButton.onClick = new Button.ButtonClickedEvent();
        _closeButton.onClick.AddListener(closeAction);
    }

    private void changeExchangeCount(int count)
    {
        _exchangeCount = count;
        _afterExchangeInformation.updateView(_exchangeCount);
    }

    /// <summary>
    /// 交換APIのパラメータ
    /// </summary>
    public Dictionary<string, object> getParam()
    {
        return new Dictionary<string, object>()
        {
            { "id", _model._id },
            { "num", _exchangeCount },
        };
    }

    public void openAnimation()
    {
        // Opens only from the closed or default state, so a repeated call does not restart it.
        var animatorState = _animator.GetCurrentAnimatorStateInfo(0);
        if (animatorState.IsName("AnimationClose") || animatorState.IsName("Default"))
        {
            _animator.CrossFade("AnimationOpen", 0);
        }
    }

    public void closeAnimation()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("AnimationOpen"))
        {
            _animator.CrossFade("AnimationClose", 0);
        }
    }
}
