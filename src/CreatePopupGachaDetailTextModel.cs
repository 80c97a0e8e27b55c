using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テンプレートの色等の情報に当てはめるための渡すデータ
/// </summary>
public class CreatePopupGachaDetailTextModel
{    
    /// <summary>
    /// 属性の背景
    /// </summary>
    public Sprite _sprite { get; private set; }
    /// <summary>
    /// サブテキスト
    /// </summary>
    public string _text { get; private set; }
    /// <summary>
    /// 属性
    /// </summary>
    public CardElement.Element _element { get; private set; }
    /// <summary>
    /// 文字列の配置場所
    /// </summary>
    public TextAnchor _alignment { get; private set; }
    /// <summary>
    /// 文字の大きさ
    /// </summary>
    public int _fontSize { get; private set; }


    /// <summary>
    /// 何もセットしない場合、文章なしの属性無しでセット
    /// 属性が無いという情報に、ポップアップガチャが横長だから作成します
    /// </summary>
    /// <param name="text">文章</param>
    /// <param name="element">属性 属性無しなら属性背景は設定されない</param>
    /// <param name="alignment">行の開始場所 始点</param>
    public void create(string text = "", CardElement.Element element = CardElement.Element.None, TextAnchor alignment = TextAnchor.MiddleLeft)
    {
        //属性の値
        _sprite = SingletonMonoBehaviour<GachaResources>.Instance.getSpriteElement(element);
        //内容
        _text = text;
        //元の要素は属性
        _element = element;
        //テキスト配置場所
        _alignment = alignment;
        //仮で20
        _fontSize = 20;
    }
}
