/*
 * Maps integer card element codes to the Element enum and to display names, and sorts codes into
 * groups: the three base elements, everything else, the three enhancement materials and the two
 * equipment types. Integer lookups go through getElementType, which turns undefined codes into
 * Exp.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.Card
{
    /// <summary>
    /// カード属性に関して。
    /// </summary>
    public class ElementInfo
    {
        public enum Element : int
        {
            Exp = 0,            // 経験値用
            Fighter = 1,        // ファイター
            Speeder = 2,        // スピーダー
            AllRounder = 3,     // オールラウンダー

            DeluxeHp = 10,      // HP増加用
            DeluxeAttack = 11,  // 攻撃力増加用
            DeluxeDefense = 12, // 防御力増加用

            EquipmentExp = 50,  // 装備経験値用
            /// <summary>
            /// No explicit value, so it is 51, one past EquipmentExp; adding a member between the
            /// two would change it.
            /// </summary>
            Equipment			// グラシュ
            , All			= 99,
            /// <summary>
            /// All and None are defined values but have no entry in the name table.
            /// </summary>
            None = 100,
        }

        static readonly Dictionary<Element, string> _elementNameList;

        static ElementInfo()
        {
            _elementNameList = new Dictionary<Element, string>();
            _elementNameList.Add(Element.Exp, "経験値用");
            _elementNameList.Add(Element.Fighter, "ファイター");
            _elementNameList.Add(Element.Speeder, "スピーダー");
            _elementNameList.Add(Element.AllRounder, "オールラウンダー");
            _elementNameList.Add(Element.DeluxeHp, "HP増加用");
            _elementNameList.Add(Element.DeluxeAttack, "攻撃力増加用");
            _elementNameList.Add(Element.DeluxeDefense, "防御力増加用");
            _elementNameList.Add(Element.EquipmentExp, "装備経験値用");
            _elementNameList.Add(Element.Equipment, "グラシュ");
        }

        // 整数値から属性を取得
        public static Element getElementType(int type)
        {
            // IsDefined with an int checks the numeric value, so 4 maps to Exp.
            if (System.Enum.IsDefined(typeof(Element), type))
            {
                return (Element)type;
            }
            return Element.Exp;
        }

        // 整数値を文字列に変換
        public static string getElementTypeToString(int type)
        {
            // Undefined codes fall back to Exp's name. 99 and 100 pass getElementType but have no
            // name entry, so the indexer throws KeyNotFoundException.
            return _elementNameList[getElementType(type)];
        }

        // エレメント型を文字列に変換
        public static string getElementTypeToString(Element type)
        {
            // This overload returns an empty string for elements without a name.
            return (_elementNameList.ContainsKey(type)) ? _elementNameList[type] : string.Empty;
        }
		
        // 文字列 から属性型に変換
        public static Element getStringToElementType(string type)
        {
            // Accepts member names in any case and numeric strings. Unknown names throw
            // ArgumentException, and a numeric string yields its value even if no member matches.
            return (Element)System.Enum.Parse(typeof(Element), type, true);//iモードがなくなったので大文字も小文字も区別しないようにした
        }
		

        // 属性が基本属性（F・S・AR）かどうかの判定 ※獲得経験値計算等で使用
        public static bool isCompositionBaseElement(int type)
        {
            return (type == (int)Element.Fighter || type == (int)Element.Speeder || type == (int)Element.AllRounder) ? true : false;
        }
        // 属性がそれ以外の属性かどうか
        public static bool isOtherCardElement(int type)
        {
            // The exact negation of isCompositionBaseElement, so undefined codes also count as
            // "other".
            return (type != (int)Element.Fighter && type != (int)Element.Speeder && type != (int)Element.AllRounder) ? true : false;
        }

        // 属性が加工素材（HP、P攻、P防）かどうかの判定
        public static bool isCompositionDxMaterialElement(int type)
        {
            return (type == (int)Element.DeluxeHp || type == (int)Element.DeluxeAttack || type == (int)Element.DeluxeDefense) ? true : false;
        }

        // 属性が グラシュ かどうかの判定
        public static bool isEquipmentElement(int type)
        {
            return (type == (int)Element.Equipment) ? true : false;
        }

        // 属性が 装備経験値 かどうかの判定
        public static bool isEquipmentExpElement(int type)
        {
            return (type == (int)Element.EquipmentExp) ? true : false;
        }
    }
}
