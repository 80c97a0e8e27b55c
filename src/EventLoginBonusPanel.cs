/*
 * Shows an event login bonus: set loads the background image and then fills the item manager with
 * the rewards, and startAnimation stamps the tile for the current bonus index. set has to run
 * first, since it stores the info that startAnimation reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*イベントログインボーナスのパネル*/
public class EventLoginBonusPanel : MonoBehaviour
{
    [SerializeField] Image _bg;
    [SerializeField] Animator _animator;
    [SerializeField] GameObject _rootObject;
    [SerializeField] EventLoginBonusItemManager _itemManager;

    // イベントログインボーナスの情報
    private EventLoginBonusInfo _loginBonusInfo;

    // 作成
    public IEnumerator set (EventLoginBonusInfo info)
    {
        _loginBonusInfo = info;
        // Tiles are created only after the background has finished loading.
        yield return StartCoroutine(loadBGImg(_loginBonusInfo._bonusBgImagePath)); 
        _itemManager.setItems(_loginBonusInfo._bonusIndex, _loginBonusInfo._bonusDetailList);
    }

    // active On
    public void activeOn()
    {
        _rootObject.SetActive(true);
    }

    // パネルのアニメーション開始
    public IEnumerator startAnimation()
    {
        yield return StartCoroutine(_itemManager.startGetStampAnimation(_loginBonusInfo._bonusIndex));
    }

    // 背景画像のロード
    private IEnumerator loadBGImg(string url)
    {
        yield return StartCoroutine(ResourceManager.loadTexture(url, null));
        // The sprite is read under the same url the texture was loaded with.
        _bg.sprite = ResourceManager.getSprite(url);
    }
}
