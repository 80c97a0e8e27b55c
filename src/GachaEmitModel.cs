/*
 * Base for one gacha result: it holds level, new flag, element, rarity, color and card type, and
 * lets subclasses supply the names used to load the result's sprites.
 */
using System.Collections.Generic;
using Torrenia.Fc.Equipment;

public class GachaEmitModel : Model
{
    /// <summary>レベル</summary>
    public int _level { get; protected set; }

    /// <summary>New</summary>
    public bool _newFlg { get; protected set; }

    /// <summary>属性</summary>
    public int _element { get; protected set; }

    /// <summary>レアリティ</summary>
    public int _rarity { get; protected set; }

    /// <summary>演出カラー</summary>
    protected GachaRarity _color;
    
    /// <summary>
    /// _color is written only by the DeSerialize overrides of the subclasses.
    /// </summary>
    public GachaRarity _Color { get { return _color; } }

    /// <summary>キャラクター|装備品</summary>
    public Defs.CardType _type;

    /// <summary>
    /// キャラクターの場合のリソースファイル接頭辞
    /// 装備品クラスで上書きされる
    /// </summary>
    public virtual string ResoucesPrefix { get { return string.Empty; } }
    /// <summary>神楽：atlas属性名称部分</summary>
    public virtual string GetElementText(){return string.Empty;}

    /// <summary>神楽：atlas背景部分</summary>
    public virtual string GetBgName(){return string.Empty;}

    /// <summary>
    /// Only the exact code "E" gives an equipment model; any other string, null included, gives a
    /// card model.
    /// </summary>
    public static GachaEmitModel CreateInstance(string type) {
        if (type == "E") {
            return new GachaEquipmentModel();
        } else {
            return new GachaCardModel();
        }
    }

    public override void DeSerialize(Dictionary<string, object> item){ }
    public override Dictionary<string, object> Serialize() { return null; }
}
