/*
 * Lets the player pick how many of an item to exchange using three digit controls. There are two
 * sets of controls, one shown when the model reports the item exchangeable and one when it does
 * not. The count starts at 1 for exchangeable items and at 0 otherwise. After each change the new
 * count is passed to the action given in setValue, so the caller can update its after-exchange
 * display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectNumberExchangeItem : MonoBehaviour
{
    // 選択できる時の数字オブジェクト
    [SerializeField]
    private GameObject _onNumberObject;
    // 選択できない時の数字オブジェクト
    [SerializeField]
    private GameObject _offNumberObject;
    // 選択できる時の数字一覧
    [SerializeField]
    private List<ExchangeSliderNumber> _onNumberList;
    // 選択できない時の数字一覧
    [SerializeField]
    private List<ExchangeSliderNumber> _offNumberList;

    // 交換交換後情報用アクション
    private UnityAction<int> _afterExchangeInformationAction;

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
    public void setValue(ExchangeItemModel model, UnityAction<int> action)
    {
        /// アクションセット
        _afterExchangeInformationAction = action;
        // モデルセット
        _model = model;
        // 数字を非表示にする
        _onNumberObject.SetActive(false);
        // Both digit groups are hidden first, so only the one matching isExchangeable stays
        // visible.
        _offNumberObject.SetActive(false);

        // 交換できるかどうか
        if (_model.isExchangeable()) {
            // 交換する数を初期化
            _exchangeCount = 1;
            // 選択できる時のみ表示
            _onNumberObject.SetActive(true);

            // 桁数
            int firstNumber = 1;
            // 10の一桁から3桁まで
            for (int i = 0; 3 > i; i++)
            {
                // Three digits cover counts from 0 to 999, with steps of 1, 10 and 100.
                _onNumberList[i].set(firstNumber, changeExchangeCount, setNumberTextList);
                // 10倍（一桁ずらし)
                firstNumber *= 10;
            }
        } else {
            // 初回一つも交換できない
            _exchangeCount = 0;

            // 選択できない時のみ表示
            _offNumberObject.SetActive(true);

            // 桁数
            int firstNumber = 1;
            // 10の一桁から3桁まで
            for (int i = 0; 3 > i; i++)
            {
                // The off group is wired the same way but starts from a count of 0.
                _offNumberList[i].set(firstNumber, changeExchangeCount, setNumberTextList);
                // 10倍（一桁ずらし)
                firstNumber *= 10;
            }
        }

        // 数字を調整
        setNumberTextList();
    }

    /**
     * 数字をセットする
     */
    private void setNumberTextList()
    {
        // 桁数
        int digit = 1;
        // 2桁でデザイン
        if (_model.isExchangeable()) {
            // Digit i is (count % 10^(i+1)) / 10^i. For a count of 347 the loop writes 7, 4 and 3.
            for (int i = 0; 3 > i; i++)
            {
                // 1の位を取得
                _onNumberList[i].setValueText(_exchangeCount % (10 * digit) / digit);
                // 10倍
                digit *= 10;
            }
        } else {
            for (int i = 0; 3 > i; i++)
            {
                // 1の位を取得
                _offNumberList[i].setValueText(_exchangeCount % (10 * digit) / digit);
                // 10倍
                digit *= 10;
            }
        }
    }

    /**
     * 交換する数を変更する
     */
    private void changeExchangeCount(int value)
    {
        int changeValue = _exchangeCount + value;
        // Clamped like ExchangeItemSlider, except that the floor is 1 only when the item is
        // exchangeable and 0 otherwise. For example, count 0 with -1 stays 0 for a
        // non-exchangeable item.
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
                // 交換できるなら1即不可
                if (_model.isExchangeable()) {
                    _exchangeCount = 1;
                } else {
                    // The caller's action is then notified with the resulting count after every
                    // change, whether or not it was clamped.
                    _exchangeCount = 0;
                }
            }
        }

        // 交換する数を表示する
        _afterExchangeInformationAction(_exchangeCount);
    }
}
