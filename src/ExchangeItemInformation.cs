/*
 * Shows one exchange item's thumbnail, name and explanation, plus up to two of its material
 * entries. All of this is refreshed from the model each time set is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Torrenia.Fc;

public class ExchangeItemInformation : MonoBehaviour
{
    // サムネイル
    [SerializeField]
    private Image _thumbnail;
    // 名前
    [SerializeField]
    private Text _name;
    // 説明
    [SerializeField]
    private Text _explanation;
    // 素材一覧
    [SerializeField]
    private List<ExchangeItemMaterial> _materialList;

    // モデル
    private ExchangeItemModel _model;

    /// <summary>
    /// セットする
    /// </summary>
    /// <param name="model"></param>
    public void set(ExchangeItemModel model)
    {
        // セット
        _model = model;

        // ビュー変更
        changeView();
    }

    /**
     * ビューを変更する
     */
    private void changeView()
    {
        // サムネイル
        _thumbnail.sprite = CommonObject.Instance._ExchangeShopAssetBundleManager.getExchangeItemSprite(_model._sendId);
        // 名前
        _name.text = _model._name;
        // 説明文整形
        string[] checkText = _model._explanationDetail.Split(new string[] { "\\n" }, StringSplitOptions.None);
        // The explanation holds literal backslash-n pairs. Splitting on them and appending a real
        // newline after each piece turns A\nB into two lines, with a trailing newline at the end.
        string changeText = string.Empty;
        foreach (string tmpString in checkText) {
            // 文章を結合する
            changeText += tmpString + "\n";
        }

        // 説明文
        _explanation.text = changeText;

        int successCount = 0;
        // リスト数分分
        foreach (ExchangeItemMaterialModel tmpModel in _model._materialModelList)
        {
            // 素材を表示する
            _materialList[successCount].set(tmpModel);
            successCount++;
            // At most two materials are shown. Slots past the model list's length are left
            // unchanged.
            if (successCount >= 2)
            {
                break;
            }
        }
    }
}
