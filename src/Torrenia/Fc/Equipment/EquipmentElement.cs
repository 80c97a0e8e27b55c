/*
 * Maps integer attribute ids to the Element enum and to display names, and sorts ids into
 * equipment attributes or other ones. Ids 1 to 3 are equipment attributes; 0 and every other value
 * count as other.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.Equipment
{
    public class EquipmentElement
    {
        // 装備属性のリスト
        private static readonly Dictionary<int, string> _elementNameList = new Dictionary<int, string>()
    {
        { (int)Element.Exp, "Exp" },
        { (int)Element.MIZUKI, "MIZUKI" },
        { (int)Element.SMALLGROVE, "smallgrove" },
        { (int)Element.INVADE, "INVADE" }
    };

        /// <summary>
        /// getElementType returns None (100) for any id outside 0–3.
        /// </summary>
        public enum Element
        {
            Exp = 0,
            MIZUKI = 1,
            SMALLGROVE = 2,
            INVADE = 3,

            None = 100
        }

        /// <summary>
        /// 属性名をもう取得する
        /// </summary>
        /// <param name="type">入力属性タイプ</param>
        /// <returns>属性名</returns>
        public static string getElement(int type)
        {
            // Unknown ids give an empty string instead of a KeyNotFoundException.
            if (!_elementNameList.ContainsKey(type))
            {
                return string.Empty;
            }

            return _elementNameList[type];
        }

        /// <summary>
        /// 属性タイプーを取得する
        /// </summary>
        /// <param name="type">入力属性タイプ</param>
        /// <returns>属性タイプ</returns>
        public static Element getElementType(int type)
        {
            // For example, 2 gives SMALLGROVE and 7 gives None.
            switch (type)
            {
                case 0:
                    return Element.Exp;
                case 1:
                    return Element.MIZUKI;
                case 2:
                    return Element.SMALLGROVE;
                case 3:
                    return Element.INVADE;
                default:
                    return Element.None;
            }
        }

        /// <summary>
        /// 属性タイプーを取得する
        /// </summary>
        /// <param name="type">入力属性タイプ</param>
        /// <returns>属性タイプ</returns>
        public static string getElementTypeToString(int type)
        {
            // Returns the enum member name, which can differ in case from getElement's names
            // (compare id 2).
            return getElementType(type).ToString();
        }

        /// <summary>
        /// 装備属性かを判定する
        /// </summary>
        /// <param name="type">属性Id</param>
        /// <returns>装備属性ならTrue、そうじゃなければfalse</returns>
        public static bool isEquipmentElement(int type)
        {
            // Returns false for 0 (Exp), 100 and any unknown id.
            return ((type == (int)Element.MIZUKI) || (type == (int)Element.SMALLGROVE) || (type == (int)Element.INVADE));
        }

        /// <summary>
        /// 他装備属性かを判定する
        /// </summary>
        /// <param name="type">属性Id</param>
        /// <returns>他装備属性ならTrue、そうじゃなければfalse</returns>
        public static bool isOtherEquipmentElement(int type)
        {
            // The exact negation of isEquipmentElement, so it is true for 0 and for unknown ids.
            return !((type == (int)Element.MIZUKI) || (type == (int)Element.SMALLGROVE) || (type == (int)Element.INVADE));
        }
    }
}
