/*
 * Sets up the material screen's button bar. init shows or hides the material-change and sort
 * controls by process type. The selection-count method toggles the clear button and switches the
 * execute button between an enabled look and a grayed look. init leaves the bar in the
 * zero-selection state, so callers pass the current count afterwards to enable execution.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード合成素材選択クラス
/// </summary>
public class CompoMaterialButtonsView : MonoBehaviour
{
    [SerializeField] private GameObject _gameObjButtonsMaterialChange;
    [SerializeField] private GameObject _gameObjButtonSort;
    [SerializeField] private Button _buttonSelectNormalCard;
    [SerializeField] private Button _buttonSelectExpCard;
    [SerializeField] private GameObject _buttonClear;
    [SerializeField] private Button _buttonExeComposition;
    [SerializeField] private Image _buttonExecutionImage;
    [SerializeField] private Text _buttonExecutionText;
    
    /// <summary>
    /// 初期化処理.
    /// </summary>
    /// <param name="cardType">画面タイプ.</param>
    public void init(Defs.CardType cardType = Defs.CardType.Character, Defs.CompoProcessType compoProcessType = Defs.CompoProcessType.None)
    {
        // Limit break and PowerUpDx hide both the material-change and sort controls; any other
        // type shows both, for every card type.
        if (Defs.CompoProcessType.LimitBreak == compoProcessType || Defs.CompoProcessType.PowerUpDx == compoProcessType)
        {
            this._gameObjButtonsMaterialChange.SetActive(false);
            this._gameObjButtonSort.SetActive(false);
        }
        else
        {
            this._gameObjButtonsMaterialChange.SetActive(Defs.CardType.Character == cardType ? true : true);
            this._gameObjButtonSort.SetActive(true);
        }
        this.interactableButtonsBySelectListCount();
    }
    /// <summary>
    /// 「通常カード選択」ボタンの選択制御.
    /// </summary>
    /// <param name="b">true:許可, false:不許可.</param>
    public void interactableButtonSelectNormalCard(bool b)
    {
    }
    /// <summary>
    /// 「EXPカード選択」ボタンの選択制御.
    /// </summary>
    /// <param name="b">true:許可, false:不許可.</param>
    public void interactableButtonSelectExpCard(bool b)
    {
    }
    /// <summary>
    /// 選択リストに格納された選手・グラシュの選択数を判定し、
    /// 選択数が0の場合：「解除」ボタンを非表示、「合成実行」ボタンを不許可にする。
    /// 選択数が1以上の場合：「解除」ボタンを表示、「合成実行」ボタンを許可にする。
    /// </summary>
    public void interactableButtonsBySelectListCount(int selectCount = 0)
    {
        // All sprites of the common atlas are loaded on every call and the button sprite is picked
        // by name; if no sprite has that name, Array.Find gives null.
        Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
        // Zero or negative counts give the disabled state, which is also the default.
        if (0 < selectCount)
        {
            // The active state and interactable are checked first, so each is written only when it
            // changes.
            if(!this._buttonClear.activeSelf)
            {
                this._buttonClear.SetActive(true);
            }

            if(!this._buttonExeComposition.interactable)
            {
                this._buttonExeComposition.interactable = true;
            }

            this._buttonExecutionImage.sprite = Array.Find(sprites, sprite => sprite.name.Equals("btn_on"));
            this._buttonExecutionText.color = Color.white;
        }
        else
        {
            if (this._buttonClear.activeSelf)
            {
                this._buttonClear.SetActive(false);
            }

            if (this._buttonExeComposition.interactable)
            {
                this._buttonExeComposition.interactable = false;
            }

            this._buttonExecutionImage.sprite = Array.Find(sprites, sprite => sprite.name.Equals("btn_m_gray"));
            // 100/255 on each channel is about 0.39, a mid gray.
            this._buttonExecutionText.color = new Color(100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f);
        }
    }
}
