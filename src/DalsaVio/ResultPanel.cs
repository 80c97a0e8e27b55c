/*
 * Battle result screen. The caller fills in the background, character sprite, talk text and win or
 * lose banner through the setters, and the button's press asks BattleMasterMgr to move to the next
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio
{
	/// <summary>
	/// リザルトパネルの処理
	/// </summary>
	public class ResultPanel : BattleGUIBase {
        #region variables
        /// <summary> キャラクター画像 </summary>
        [SerializeField]
        private Image _charaImage;
        /// <summary> 背景画像 </summary>
        [SerializeField]
        private Image _backgroundImage;
        /// <summary> コメントテキスト </summary>
        [SerializeField]
        private Text _talkText;
        /// <summary> 勝利の文字 </summary>
        [SerializeField]
        private GameObject _winObj;
        /// <summary> 敗北の文字 </summary>
        [SerializeField]
        private GameObject _loseObj;
        /// <summary> 次の画面に遷移するボタンのオブジェクト </summary>
        [SerializeField]
        private Button _buttonObj;

        #endregion
        #region method
        #region public
        /// <summary>
        /// オープン時の処理
        /// </summary>
        public override void OnOpen()
        {
            base.OnOpen();
            // Shows the button on open but does not restore interactable; enableButtonObj does
            // both after a press has disabled it.
            _buttonObj.gameObject.SetActive(true);
        }

        #region setter

        /// <summary>
        /// 背景をセットするメソッド
        /// </summary>
        public void setBackgroundImage(Sprite sp) {
            _backgroundImage.sprite = sp;
        }

        /// <summary>
        /// キャラクター画像をセットするメソッド
        /// </summary>
        public void setCharacterImage(Sprite sp) {
            _charaImage.sprite = sp;
        }

        /// <summary>
        /// テキストをセットするメソッド
        /// </summary>
        public void setTalkText(string str) {
            _talkText.text = str;
        }

        /// <summary>
        /// 勝利か敗北か
        /// </summary>
        public void setWinOrLose(bool isWin) {
            // Exactly one of the two banners is visible after this call.
            _winObj.SetActive(isWin);
            _loseObj.SetActive(!isWin);
        }

        public void enableButtonObj() {
            _buttonObj.gameObject.SetActive(true);
            _buttonObj.interactable = true;
        }

        #endregion
        #region button

        /// <summary>
        /// ボタンを押された時の処理
        /// </summary>
        public void pressButton() {
            // Disabled before the scene change, so a second press cannot request it again.
            _buttonObj.interactable = false;
            BattleMasterMgr.Instance.changeNextScene();
        }

        #endregion
        #endregion
        #endregion
    }
}
