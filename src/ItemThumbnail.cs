/*
 * UI component for an item thumbnail with two setters: one shows or hides the protection overlay
 * object, the other sets the ratio label text. Both write straight to serialized references, so
 * those must be assigned on the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテムサムネイルComponent
/// </summary>
public class ItemThumbnail : MonoBehaviour {

    #region Serialize

    /// <summary>
    /// 保護 UnityEngine.GameObject
    /// </summary>
    [SerializeField] private GameObject _protection;
    /// <summary>
    /// 割合 UnityEngine.UI.Text
    /// </summary>
    [SerializeField] private Text _text;

    #endregion Serialize

    #region Public Method

    public void setActiveProtection (bool flg) {
        this._protection.SetActive(flg);
    }

    public void setText (string text) {
        this._text.text = text;
    }


    #endregion Public Method
}
