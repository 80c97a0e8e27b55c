/*
 * Copies a TutorialFilterModel onto the UI: it toggles this object, sets the text and sprite,
 * applies the model's alpha while keeping the image's colour, and writes the page count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアルフィルタービュー.
/// </summary>
public class TutorialFilterView : MonoBehaviour
{
    /// <summary>説明テキスト.</summary>
    [SerializeField]
    private Text _textExplain;

    /// <summary>ページテキスト.</summary>
    [SerializeField]
    private Text _textPage;

    /// <summary>説明イメージ.</summary>
    [SerializeField]
    private Image _imageExplain;

    /// <summary>
    /// データをセットする.
    /// </summary>
    /// <param name="model">モデル.</param>
    public void setData(TutorialFilterModel model)
    {
        gameObject.SetActive(model._setActive);
        _textExplain.text = model._text;
        _imageExplain.sprite = model._sprite;
        _imageExplain.color = new Color(_imageExplain.color.r, _imageExplain.color.g, _imageExplain.color.b, model._imageExplainAlpha);
        // Page 2 of 5 shows as "2/5".
        _textPage.text = model._nowPage.ToString() + "/" + model._maxPage.ToString();
    }
}
