/*
 * One of a pair of toggle buttons. changeButton flips the button's interactable state first and
 * then picks the sprite and text colour from the new state, so the order of those steps matters.
 * An interactable button shows the "off" sprite and blue text; a non-interactable one shows the
 * "on" sprite and white text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardEvolutionSwitchingButtonView : MonoBehaviour
{
    /// <summary>表示切り替えボタン</summary>
    [SerializeField]
    private Button _button;
    /// <summary>背景の画像コンポーネント</summary>
    [SerializeField]
    private Image _image;
    /// <summary>ボタンに表記するテキスト</summary>
    [SerializeField]
    private Text _text;

    /// <summary>全て表示へのボタンか否か</summary>
    public bool _isAll = true;

    /// <summary>インタラクティブ設定</summary>
    public bool _isInteractable { get { return _button.IsInteractable(); } }
    /// <summary>次に押下した時のインタラクティブ設定</summary>
    public bool _isNextInteractable { get { return _isInteractable ? false : true; } }

    /// <summary>ボタン背景用の画像</summary>
    private Sprite _sprite
    {
        get
        {
            // ボタンの種別にあわせて画像のPath変更
            string type = _isAll ? "left" : "right";
            // Example: _isAll true while interactable gives "SortCommon/sort_left_off"; once no
            // longer interactable it gives "SortCommon/sort_left_on".
            string path = _isInteractable ? "SortCommon/sort_" + type + "_off" : "SortCommon/sort_" + type + "_on";

            // 取得
            return Resources.Load<Sprite>(path);
        }
    }

    /// <summary>ボタン文字の色</summary>
    private Color _color
    {
        get
        {
            // RGB 33/176/244 on a 0–1 scale is the text colour for the pressable state.
            return _isInteractable ? new Color(33f / 255f, 176f / 255f, 244f / 255f) : Color.white;
        }
    }

    /// <summary>ボタンの表記を変更する</summary>
    public void changeButton()
    {
        // inacteravleに次のフラグを設定
        _button.interactable = _isNextInteractable;

        // 画像の変更
        _image.sprite = _sprite;

        // テキストの色変更
        _text.color = _color;
    }
}
