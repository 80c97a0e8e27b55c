/*
 * Holds the cells of one normal login bonus panel. createPanel fills each cell from the detail
 * list using either the current or the next bonus index, and the animation methods pick the cell
 * for that index. Bonus days are 1-based while the list is 0-based, so day n is cell n-1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// 通常ログインのパネル管理クラス
    /// ログインアイテムを管理する
    /// </summary>
    public class NormalLoginBonusPanel : MonoBehaviour {

        /// <summary> ログインボーナスアイテムのリスト </summary>
        [SerializeField]
        public List<LoginItem> _loginItemList;

        /// <summary>ログインボーナス情報</summary>
        private NormalLoginBonusInfo _loginBonusInfo;

        /// <summary>
        /// パネルを作成する
        /// </summary>
        /// <param name="loginBonusInfo">ログインボーナスの情報</param>
        /// <param name="isNextPanel"> 次のPanelか　</param>
        public void createPanel(NormalLoginBonusInfo loginBonusInfo, bool isNextPanel) {
            this._loginBonusInfo = loginBonusInfo;
            // A next panel uses _bonusNextIndex as its current day, so stamps appear on the days
            // before that one.
            int index = isNextPanel ? (_loginBonusInfo._bonusNextIndex) : (_loginBonusInfo._bonusIndex);

            foreach (var item in _loginBonusInfo._bonusDetailList) {
                // Keys must run from 1 to the list's size: key 1 fills _loginItemList[0], and a
                // key of 0 or above Count throws.
                int itemNum = item.Key - 1;
                _loginItemList[itemNum].set(item.Value, item.Key, index);
            }
        }

        /// <summary>
        /// パネルスタートアニメーション
        /// </summary>
        /// <returns></returns>
        public IEnumerator startPanelAnimation() {
            // Yields once and ends; the manager's createPanel waits on it.
            yield return true;
        }

        /// <summary>
        /// パネルエンドアニメーション
        /// </summary>
        /// <returns></returns>
        public IEnumerator endPanelAnimation() {
            yield return true;
        }

        /// <summary>
        /// 可能アニメーション開始
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startNowAvailableAnimation() {
            // Animates the cell for the current day; for example, a _bonusIndex of 3 uses cell 2.
            yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusIndex - 1].startNextLoginBonus());
        }

        /// <summary>
        /// スタンプUI時アニメーション
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startGetStampAnimation() {
            yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusIndex - 1].startGetStampAnimation());
        }

        /// <summary>
        /// 可能アニメーション開始
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator startNextStampAnimation() {
            // Uses _bonusNextIndex, so the cell animated is the next day's.
            yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusNextIndex - 1].startNextLoginBonus());
        }

        /// <summary>
        /// Resourcesからサムネイルを取ってくる
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        public Sprite getThumbnailSprite(BonusDetail detail) {
            Sprite sprite = null;
            // Chooses the asset source by send type; any type other than chara or equipment is
            // treated as an item id.
            if (detail._sendType == BonusDetail.SENDTYPE_CHARA) {
                sprite = CardAssetBundleManager.getCardThumbnailSprite(detail.getCardId());
            } else if (detail._sendType == BonusDetail.SENDTYPE_EQUIP) {
                sprite = EquipmentAssetBundleManager.getCardThumbnailSprite(detail.getEquipmentId());
            } else {
                sprite = ItemAssetBundleManager.getSprite(detail.getItemId(), ItemAssetBundleManager.ThumbnailType.Default);
            }

            return sprite;
        }
    }
}
