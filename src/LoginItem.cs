/*
 * Drives one login-bonus tile: set lays out its canvases, thumbnail, stamp and digit sprites for
 * the reward count. The two animation coroutines then play the stamp and next-bonus states on the
 * attached Animator, so set must run before either of them, since it fetches that Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*ログインアイテムのクラス*/
[RequireComponent(typeof(Animator))]
public class LoginItem : MonoBehaviour
{
    [SerializeField] Image _thumbnailImg;
    [SerializeField] Image _stampImg;
    [SerializeField] List<Canvas> _canvasList;
    [SerializeField] List<GameObject> _fontList;

    // アニメーター
    private Animator _animator;

    // 設定する
    public void set(Sprite sprite, BonusDetail detail, int count, int index)
    {
        _animator = GetComponent<Animator>();
        foreach (var value in _canvasList)
        {
            var rectTransform = value.gameObject.GetComponent<RectTransform>();
            // Each canvas is re-parented to this tile, centred, and given zero size delta.
            rectTransform.SetParent(gameObject.transform, false);
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = new Vector2(0, 0);
            rectTransform.localPosition = new Vector3(0, 0, 0);      

        }
        _thumbnailImg.sprite = sprite;
        // Callers pass the tile position as count and the stamp count as index, so only positions
        // below the stamp count are stamped; e.g. with stamp count 3, tiles 1 and 2 show the stamp
        // and tile 3 waits for startGetStampAnimation.
        _stampImg.enabled = (index <= count) ? false : true;

        // A count of 1 shows no digits at all.
        if (1 < detail._num)
        {
            var imagePath = string.Empty;
            //数字を一つずつ分割する
            char[] cNum = detail._num.ToString().ToCharArray();
            switch (detail._mainCategory)
            {
                case ItemModel.Category.RECOV:
                    // Recovery items use the stamina font for the AP subcategory and the battle
                    // point font otherwise; every other category uses the generic font.
                    imagePath = (detail._subCategory == ItemModel.SubCategory.AP) ? "Stamina_Font_" : "BattlePoint_Font_";
                    break;
                default:
                    imagePath = "OtherItems_Font_";
                    break;
            }
            var novelBgAtlas = Resources.LoadAll<Sprite>("Atlas/ItemIconAtlas");
            var i = 0;
            //分割した数字分テキストを表示する
            foreach (char chart in cNum)
            {
                // Each digit picks the sprite named prefix plus digit, e.g. 25 of a generic item
                // sets "OtherItems_Font_2" and "OtherItems_Font_5" on _fontList[0] and [1];
                // _fontList needs at least as many entries as the count has digits.
                int tmpNum = int.Parse(chart.ToString());
                _fontList[i].SetActive(true);
                _fontList[i].GetComponent<Image>().sprite = System.Array.Find(novelBgAtlas, tmpSprite => tmpSprite.name.Equals(imagePath + tmpNum.ToString()));
                i++;
            }
        }    
    }

    // スタンプ獲得アニメーション
    public IEnumerator startGetStampAnimation()
    {
        SoundManager.Instance.playSE(DefsSound.SE.se_020);
        _stampImg.enabled = true;
        _animator.CrossFade("GetStampAnimation", 0);
        // The do-while yields at least one frame before its first check, then waits until layer
        // 0's normalized time reaches 1.
        do
        {
            yield return null;
        } while (isPlayAnimation());
    }

    // 次のログインボーナスアニメーション
    public IEnumerator startNextLoginBonus()
    {
        SoundManager.Instance.playSE(DefsSound.SE.se_022);
        _animator.CrossFade("NextLoginBonus", 0);
        yield return true;
    }

    // アニメーションの動作確認
    public bool isPlayAnimation()
    {
        return (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) ? true : false;
    }
}
