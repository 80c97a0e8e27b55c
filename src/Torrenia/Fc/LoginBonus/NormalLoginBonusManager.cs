/*
 * Drives the normal login bonus screen: it keeps at most one panel in _nowPanel, creates it under
 * _root from the prefab, and sets the character's line and image. The expected order is
 * createNormalLoginBonusPanel, then startNowAvailableAnimation or startGetStampAnimation, then
 * startNextStampAnimation, since each later step works on _nowPanel. Creating a new panel first
 * deletes the old one.
 */
using System.Collections;
using UnityEngine;
using Extensions;

namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// 通常ログインボーナスの管理クラス
    /// </summary>
    public class NormalLoginBonusManager : MonoBehaviour {

        /// <summary> ログインボーナスのキャラ </summary>
        [SerializeField]
        private NormalLoginBonusChara _loginBonusChara;

        /// <summary> PanelのPrefab </summary>
        [SerializeField]
        private GameObject _panelPrefab;

        /// <summary> 親オブジェクト </summary>
        [SerializeField]
        private GameObject _root;

        /// <summary> 現在作られているパネル </summary>
        private NormalLoginBonusPanel _nowPanel;

        /// <summary>
        /// 通常ログインボーナスのパネルの生成
        /// </summary>
        /// <param name="loginBonusInfo">ログインボーナス設定情報</param>
        public IEnumerator createNormalLoginBonusPanel(NormalLoginBonusInfo loginBonusInfo) {
            // With no dialog list nothing is created or changed, and _nowPanel stays as it was,
            // possibly null for the later animation calls.
            if (loginBonusInfo._dialogList == null) { yield break; }
            changeCharaSerif(true);
            changeCharaImage();
            yield return StartCoroutine(createPanel(loginBonusInfo, false));
        }

        /// <summary>
        /// ログインボーナスの付与時の先生のセリフを変える
        /// </summary>
        /// <param name="isStart">現在付与可能の時、true</param>
        public void changeCharaSerif(bool isStart) {
            _loginBonusChara.setSerif(isStart);
        }

        /// <summary>
        /// ログイン画像をランダムに変える
        /// </summary>
        public void changeCharaImage() {
            Sprite sprite = CommonObject.Instance._NaviAssetBundleManager.getNavigationSprite(NaviAssetBundleManager.NAVI_LOGIN);
            // When no navigation sprite is returned, the character keeps its current image.
            if (sprite != null) {
                _loginBonusChara.changeSprite(sprite);
            }
        }

        /// <summary>
        /// 可能アニメーション開始
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startNowAvailableAnimation() {
            yield return StartCoroutine(_nowPanel.startNowAvailableAnimation());
        }

        /// <summary>
        /// スタンプ押すアニメーション
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startGetStampAnimation() {
            yield return StartCoroutine(_nowPanel.startGetStampAnimation());
        }


        /// <summary>
        /// 可能アニメーション開始
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startNextStampAnimation(NormalLoginBonusInfo loginBonusInfo) {
            changeCharaSerif(false);
            // When _isNextPanel is set, the old panel is replaced by one built for _bonusNextIndex
            // before its cell animates; otherwise the next cell on the current panel animates.
            if (loginBonusInfo._isNextPanel) {
                yield return StartCoroutine(createPanel(loginBonusInfo, true));
                yield return StartCoroutine(_nowPanel.startNextStampAnimation());
            } else {
                yield return StartCoroutine(_nowPanel.startNextStampAnimation());
            }
        }

        /// <summary>
        /// 通常ログインボーナスパネルの生成
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator createPanel(NormalLoginBonusInfo loginBonusInfo, bool isNextPanel) {
            if (_nowPanel != null) {
                deletePanel();
            }

            _nowPanel = createPanelBase(loginBonusInfo, isNextPanel);
            yield return StartCoroutine(_nowPanel.startPanelAnimation());
        }

        /// <summary>
        /// Panelを生成する基礎部分
        /// </summary>
        /// <param name="loginBonusInfo">ログインボーナス情報</param>
        /// <param name="isNextPanel">次のPanelか</param>
        /// <returns></returns>
        NormalLoginBonusPanel createPanelBase(NormalLoginBonusInfo loginBonusInfo, bool isNextPanel) {
            // The prefab must carry a NormalLoginBonusPanel, or GetComponent returns null and the
            // createPanel call fails.
            NormalLoginBonusPanel panel = UnityUtility.Instantiate(_root, _panelPrefab, false).GetComponent<NormalLoginBonusPanel>();
            panel.createPanel(loginBonusInfo, isNextPanel);
            return panel;
        }

        /// <summary>
        /// パネルを削除する
        /// </summary>
        void deletePanel() {
            // The end coroutine runs on this manager, not on the panel, so destroying the panel
            // does not stop it; Destroy itself takes effect at the end of the frame.
            StartCoroutine(_nowPanel.endPanelAnimation());
            Destroy(_nowPanel.gameObject);
            _nowPanel = null;
        }
    }
}
