/*
 * Fills a fixed list of LoginItem tiles from the bonus info and plays tile animations for the
 * current or next bonus index. createPanel has to run before the other methods, since it stores
 * the info and loads the icon atlas that getThumbnailSprite searches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*通常ログインボーナスのパネル*/
public class NormalLoginBonusPanel : MonoBehaviour
{
    [SerializeField] public List<LoginItem> _loginItemList;

    // ログインボーナスの情報
    private NormalLoginBonusInfo _loginBonusInfo;

    // 必要リソース格納場所
    private Sprite[] _itemSprite;

    // 作成
    public void createPanel(NormalLoginBonusInfo loginBonusInfo, bool isNextPanel)
    {
        _loginBonusInfo = loginBonusInfo;
        _itemSprite = Resources.LoadAll<Sprite>("Atlas/ItemIconAtlas");
        // A next panel stamps tiles up to the next index instead of the current one.
        var stampCount = (!isNextPanel) ? _loginBonusInfo._bonusIndex : _loginBonusInfo._bonusNextIndex;
        foreach (var value in _loginBonusInfo._bonusDetailList)
        {
            // Dictionary keys are 1-based positions; key 1 fills _loginItemList[0], so the list
            // needs an entry for every key.
            var index = value.Key - 1;
            _loginItemList[index].set(getThumbnailSprite(value.Value),value.Value,value.Key,stampCount);
        }
    }

    // パネルのアニメーションの開始
    public IEnumerator startPanelAnimation()
    {
        yield return true;
    }
    // パネルのアニメーションの終了
    public IEnumerator endPanelAnimation()
    {
        yield return true;
    }
    // 画面に並んだ際のアニメーション
    public IEnumerator startNowAvailableAnimation()
    {
        // The same 1-based index as the stamp animation selects today's tile.
        yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusIndex - 1].startNextLoginBonus());
    }

    // スタンプ獲得アニメーション
    public IEnumerator startGetStampAnimation()
    {
        yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusIndex - 1].startGetStampAnimation());
    }

    // スタンプが押されて次に進むアニメーション
    public IEnumerator startNextStampAnimation()
    {
        // _bonusNextIndex selects the tile to highlight as the next bonus.
        yield return StartCoroutine(_loginItemList[_loginBonusInfo._bonusNextIndex - 1].startNextLoginBonus());
    }

    // サムネイルの取得
    public Sprite getThumbnailSprite(BonusDetail detail)
    {
        Sprite target = null;
        //カードキャラの場合はバンドルで呼ぶ
        if (detail._IsSendTypeCard)
        {
            target = CardAssetBundleManager.getCardThumbnailSprite(detail.getCardId());
        }
        //一般アイテムの場合はリソースで呼ぶ
        else
        {
            // Icons are looked up by the send id padded to four digits, e.g. 7 becomes "0007",
            // giving null when no sprite matches.
            target = System.Array.Find(_itemSprite, sprite => sprite.name.Equals(detail._sendId.ToString().PadLeft(4, '0')));
        }
        return target;
    }
}
