/*
 * Fills one day's cell in a normal login bonus. set centres the canvases, builds a 100x100
 * thumbnail for the bonus item, shows the stamp for days already passed and adds digit sprites
 * when more than one is given. The animation methods then drive the Animator that set cached, so
 * set must run before them.
 */
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Torrenia.Fc.LoginBonus {
    /// <summary>
    /// 通常用ログインボーナスアイテム
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class LoginItem : MonoBehaviour {

        /// <summary>サムネイルアイテムのプレハブ</summary>
        [SerializeField]
        private GameObject _thumbnailprefab;

        /// <summary>プレハブの親オブジェクト</summary>
        [SerializeField]
        private GameObject _thumbnailroot;

        /// <summary>フォントのプレハブ:</summary>
        [SerializeField]
        private GameObject _fontprefab;

        /// <summary>スタンプ画像</summary>
        [SerializeField]
        private Image _stampImg;

        /// <summary>キャンバスのリスト</summary>
        [SerializeField]
        private List<GameObject> _canvasList;

        /// <summary>Animator</summary>
        private Animator _animator;

        /// <summary>
        /// パネルのセットを行う
        /// </summary>
        public void set(BonusDetail detail, int count, int index) {
            _animator = GetComponent<Animator>();

            // Each listed canvas is re-parented under this cell with worldPositionStays false and
            // pinned to the centre with zero size delta and zero local position, so it sits
            // exactly on the cell.
            foreach (GameObject canvasObj in _canvasList) {

                RectTransform canvasRect = canvasObj.gameObject.GetComponent<RectTransform>();
                canvasRect.SetParent(gameObject.transform, false);
                canvasRect.anchorMin = new Vector2(0.5f, 0.5f);
                canvasRect.anchorMax = new Vector2(0.5f, 0.5f);
                canvasRect.pivot = new Vector2(0.5f, 0.5f);
                canvasRect.sizeDelta = new Vector2(0.0f, 0.0f);
                canvasRect.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }

            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            //プレハブをinstantiateする
            Test.Thumbnail.Thumbnail thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(_thumbnailroot, _thumbnailprefab, false);
            thumbnail.SetSize(100f, 100F);

            //サムネイルをつくる
            var itemInfo = new ItemInfo(detail._sendType, detail._sendId);
            thumbnail.UpdateContents(itemInfo, false, false);

            // count is this cell's day number and index is the current day: with index 3, days 1
            // and 2 show the stamp and days 3 onward do not.
            _stampImg.enabled = (index <= count) ? false : true;

            //プレゼント数が１より大きかったら
            if (detail._num > 1) {
                string categoryName = ItemModel.getItemIconFontPath(detail._mainCategory, detail._subCategory);
                // Each decimal digit becomes one char, so 25 gives '2' and '5'; these go to
                // LoginBonusFont.set along with the font atlas and the category's font path.
                char[] c = detail._num.ToString().ToCharArray();

                //フォントの配列
                Sprite[] _spriteFontList = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.ITEM_ICON_FONT_PATH);

                //プレハブをinstantiateする
                LoginBonusFont bonusFont = UnityUtility.Instantiate<LoginBonusFont>(thumbnail.gameObject, _fontprefab, false);
                // The font object is a child of the thumbnail, so it moves with it.
                bonusFont.set(_spriteFontList, c, categoryName);
            }
        }

        /// <summary>
        /// スタンプ取得アニメーション
        /// </summary>
        public IEnumerator startGetStampAnimation() {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_020);
            _stampImg.enabled = true;
            _animator.CrossFade("GetStampAnimation", 0f);
            // The do-while yields one frame before checking, so the state started by CrossFade is
            // the one being timed.
            do {
                yield return null;
            } while (isPlayAnimation());
        }

        /// <summary>
        /// 次のログインボーナスアニメーション
        /// </summary>
        public IEnumerator startNextLoginBonus() {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_022);
            _animator.CrossFade("NextLoginBonus", 0f);
            // Returns after one frame without waiting for the NextLoginBonus state to finish.
            yield return true;
        }

        /// <summary>
        /// アニメーション再生中かどうか
        /// </summary>
        /// <returns></returns>
        public bool isPlayAnimation() {
            return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
        }
    }
}
