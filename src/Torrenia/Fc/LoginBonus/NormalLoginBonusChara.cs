using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// 通常ログインボーナスのキャラの制御クラス
    /// </summary>
    public class NormalLoginBonusChara : MonoBehaviour {

        /// <summary> キャラ画像 </summary>
        [SerializeField]
        private Image _charaImage;

        /// <summary> キャラ名 </summary>
        [SerializeField]
        private Text _charaNameText;

        /// <summary> キャラのセリフ </summary>
        [SerializeField]
        private Text _charaSerifText;

        /// <summary>
        /// セリフをセットする
        /// </summary>
        /// <param name="isStart">現在付与可能の時、true</param>
        public void setSerif(bool isStart) {
            // isStart picks the wording: true gives today's bonus line and false gives the next
            // bonus line.
            _charaSerifText.text = isStart ? "今日のログインボーナスはこれですよ♪" : "次のログインボーナスはこれです♪";
        }

        /// <summary>
        /// スプライトを変更する
        /// </summary>
        /// <param name="sprite">キャラのスプライト</param>
        public void changeSprite(Sprite sprite) {
            // The sprite is swapped in place, and a null sprite would leave the image empty.
            _charaImage.sprite = sprite;
        }
    }
}
