/*
 * Wires the two recovery buttons of the confirmation popup. The diamond button always gets the
 * given callback. The item button works only when an item callback is supplied; otherwise it shows
 * a filter overlay and drops its listeners. The item button's sprite is also switched by
 * subcategory.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemConfirmationButtonController : MonoBehaviour
{
    /// <summary>
    /// ダイヤ消費して回復するボタン
    /// </summary>
    [SerializeField]
    private Button _diaButton;

    /// <summary>
    /// アイテム消費して回復するボタン
    /// </summary>
    [SerializeField]
    private GameObject _itemButtonObject;

    /// <summary>
    /// アイテムボタンの無効化を知らせるオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _itemFilterObject;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="subCategory">アイテムのサブカテゴ</param>
    /// <param name="diaCallback">ダイヤ消費ボタンのコールバック</param>
    /// <param name="itemCallback">アイテム消費ボタンのコールバック</param>
    public void Init(ItemModel.SubCategory subCategory, Action diaCallback ,Action itemCallback = null)
    {
        // ダイヤ消費ボタン
        _diaButton.onClick.AddListener(() => { diaCallback(); });

        // Listeners are added rather than replaced, so each extra Init call adds one more
        // invocation per click on the diamond button and, when it gets a callback, the item
        // button.
        if (itemCallback != null)
        {
            // アイテム判定してったら
            _itemFilterObject.SetActive(false);
            _itemButtonObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                itemCallback();
            });
        }
        else
        {
            // アイテム所持ないから
            _itemFilterObject.SetActive(true);
            // Removing all listeners leaves the item button inert. Passing a null itemCallback is
            // how ItemPopUp disables item use.
            _itemButtonObject.GetComponent<Button>().onClick.RemoveAllListeners();
        }


        // AP picks the stamina sprite, and BP, None or any other value picks the BP sprite.
        string spriteName = subCategory == ItemModel.SubCategory.AP ?
            "Atlas/ItemPopup/btn_use_item_stamina" :
            "Atlas/ItemPopup/btn_use_item_BP";

        // 種類でボタンの画像が変わるためResourcesフォルダから別々の画像を読み込む
        _itemButtonObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(spriteName);
    }
}
