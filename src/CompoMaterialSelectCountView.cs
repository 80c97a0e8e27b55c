/*
 * Shows the material selection count as count / max; init sets the max and shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カード合成素材選択クラス
/// </summary>
public class CompoMaterialSelectCountView : MonoBehaviour
{
    [SerializeField] private Text _textMaterialSelectCount;
    private int _maxCount;

    /// <summary>
    /// 初期化処理.
    /// </summary>
    /// <param name="maxCount">最大選択数.</param>
    public void init(int maxCount)
    {
        this._maxCount = maxCount;
        this.setData(0);
    }

    /// <summary>
    /// データを設定.
    /// </summary>
    /// <param name="count">選択数.</param>
    public void setData(int count)
    {
        this._textMaterialSelectCount.text = this.updateMaterialSelectCountText(count);
    }

    public string updateMaterialSelectCountText(int count)
    {
        string str = count + " / " + this._maxCount;
        // Any count above 0 is wrapped in a color rich-text tag, e.g. max 10 and count 3 give
        // "<color='#f63699'>3</color> / 10" while 0 stays "0 / 10"; with a max of 0, a count of 0
        // is colored too.
        if( this._maxCount <= count)
        {
            str = "<color='#f63699'>" + count + "</color> / " + this._maxCount;
        }
        else if( 0 < count)
        {
            str = "<color='#f63699'>" + count + "</color> / " + this._maxCount;
        }

        return str;
    }
}
