using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// The count drawn on a login bonus thumbnail, one digit sprite per slot.
    /// </summary>
    public class LoginBonusFont : MonoBehaviour {

        /// <summary>数字の画像 (上の桁から)</summary>
        [SerializeField]
        private List<Image> _fontList;

        /// <summary>
        /// Each digit of c takes the sprite named categoryName followed by the digit; the slots
        /// past the last digit are hidden.
        /// </summary>
        public void set(Sprite[] spriteFontList, char[] c, string categoryName) {
            for (int i = 0; i < _fontList.Count; i++) {
                _fontList[i].gameObject.SetActive(i < c.Length);
                if (i < c.Length) {
                    string spriteName = categoryName + c[i];
                    _fontList[i].sprite = Array.Find(spriteFontList, sprite => sprite.name.Equals(spriteName));
                }
            }
        }
    }
}
