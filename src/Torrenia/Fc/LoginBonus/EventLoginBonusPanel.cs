/*
 * Builds the panel for a limited-time login bonus. set stores the info, waits for the background
 * texture to load, then hands the current index and detail list to the item manager.
 * startAnimation later plays the stamp animation for that same stored index. activeOn and
 * activeOff toggle only the root object, and clear drops every reference.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// 期間限定のログインボーナスのパネル
    /// </summary>
    public class EventLoginBonusPanel : MonoBehaviour{

        /// <summary>ログインボーナスの背景</summary>
        [SerializeField]
        private Image _bg;

        /// <summary>Animator</summary>
        [SerializeField]
        private Animator _animator;

        /// <summary> RootObject </summary>
        [SerializeField]
        private GameObject _rootObject;

        /// <summary> ボーナスアイテムマネージャ </summary>
        [SerializeField]
        private EventLoginBonusItemManager _itemManager;

        /// <summary> ボーナスの情報 </summary>
        private EventLoginBonusInfo _loginBonusInfo;

        /// <summary>
        /// 情報をセットする
        /// </summary>
        /// <param name="info">情報</param>
        public System.Collections.IEnumerator set(EventLoginBonusInfo info) {
            _loginBonusInfo = info;
            // Waits on the background load first, so by the time the items are set, _bg already
            // holds its sprite.
            yield return StartCoroutine(loadBGImg(_loginBonusInfo._bonusBgImagePath));
            _itemManager.setItems(_loginBonusInfo._bonusIndex, _loginBonusInfo._bonusDetailList);
        }

        /// <summary>
        /// アクティブにする
        /// </summary>
        public void activeOn() {
            _rootObject.SetActive(true);
        }

        /// <summary>
        /// 非アクティブにする
        /// </summary>
        public void activeOff() {
            _rootObject.SetActive(false);
        }

        /// <summary>
        /// スタンプ取得アニメーション
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startAnimation() {
            yield return StartCoroutine(_itemManager.startGetStampAnimation(_loginBonusInfo._bonusIndex));
        }

        /// <summary>
        /// クリアする
        /// </summary>
        public void clear() {
            // Only nulls the fields and destroys nothing; every other method dereferences them, so
            // none may be called afterward.
            _bg = null;
            _animator = null;
            _rootObject = null;
            _itemManager = null;
            _loginBonusInfo = null;
        }

        /// <summary>
        /// 背景画像の取得
        /// </summary>
        /// <param name="url">取得URL</param>
        /// <returns></returns>
        private System.Collections.IEnumerator loadBGImg(string url) {
            yield return StartCoroutine(ResourceManager.loadTexture(url, null));
            // Looked up by the same url only after loadTexture has finished, since loadTexture is
            // given no callback.
            _bg.sprite = ResourceManager.getSprite(url);
        }
    }
}
