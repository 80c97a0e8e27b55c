/*
 * Holds the count of items to exchange and shows it as text and as four per-digit controls. It
 * also updates AfterExchangeInformation with the current count. setValue resets the count to 1 and
 * wires each digit control to this component's callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExchangeItemSlider : MonoBehaviour
{
    // 交換数テキスト
    [SerializeField]
    private Text _exchangeCountText;
    // ナンバーリスト
    [SerializeField]
    private List<ExchangeSliderNumber> _numberList;
    // 交換後情報
    [SerializeField]
    private AfterExchangeInformation _afterExchangeInformation;

    /// <summary>
    /// モデル
    /// </summary>
    private ExchangeItemModel _model;
    // 交換する数
    private int _exchangeCount = 1;
    public int _ExchangeCount { get { return _exchangeCount; } }

    /**
     * セットする
     */
    public void setValue(ExchangeItemModel model)
    {
        // モデルセット
        _model = model;
        // 初回は一つで
        _exchangeCount = 1;
        // 交換後情報を表示する
        _afterExchangeInformation.set(model, _exchangeCount);

        // 桁数
        int firstNumber = 1;
        // 10の一桁から4桁まで
        for (int i = 0; 4 > i; i++)
        {
            // Each of the four digit controls receives its step of 1, 10, 100 or 1000, together
            // with changeExchangeCount and setNumberTextList.
            _numberList[i].set(firstNumber, changeExchangeCount, setNumberTextList);
            // 10倍（一桁ずらし)
            firstNumber *= 10;
        }

        // 数字量セット
        setNumberTextList();
    }

    /**
     * 数字をセットする
     */
    private void setNumberTextList()
    {
        // 桁数
        int digit = 1;
        // 10の一桁から4桁まで
        for (int i = 0; 4 > i; i++)
        {
            // 1の位を取得
            _numberList[i].setValueText(_exchangeCount % (10 * digit) / digit);
            // 10倍
            digit *= 10;
        }

        // 文字化
        _exchangeCountText.text = _exchangeCount.ToString();
        // 交換後情報変更
        _afterExchangeInformation.updateView(_exchangeCount);
    }

    /**
     * 交換する数を変更する
     */
    private void changeExchangeCount(int value)
    {
        int changeValue = _exchangeCount + value;
        // Keeps the count between 1 and the model's maximum. With a maximum of 25 and a count of
        // 20, +10 gives 25 and -100 gives 1. This method does not refresh the display itself.
        if ((_model.getMaxExchangeCount() >= changeValue) && (changeValue > 0))
        {
            // 値を交換する
            _exchangeCount += value;
        }
        else
        {
            if (changeValue > _model.getMaxExchangeCount())
            {
                // 最大値にする
                _exchangeCount = _model.getMaxExchangeCount();
            }

            if (0 >= changeValue)
            {
                // 1つ以下にはしない
                _exchangeCount = 1;
            }
        }
    }
}
