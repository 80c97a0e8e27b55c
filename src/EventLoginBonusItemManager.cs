/*
 * Builds the tiles of an event login bonus from a prefab, putting the first seven under the first
 * parent and any later ones under the second, and later plays the stamp animation on one tile.
 * Thumbnails come from the card asset bundle for card rewards and from the item icon atlas
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*イベントログインボーナスのアイテム管理クラス*/
public class EventLoginBonusItemManager :  MonoBehaviour
{
    /*この+1が来週以降のアイテムが格納されている親オブジェクト*/

    [SerializeField] List<GameObject> _weekItemParentList = null;
    [SerializeField] GameObject _itemPrefab;

    // 生成したアイテムを格納しておくリスト
    private List<LoginItem> _itemList = new List<LoginItem>();

    // 1週間分のボーナス数
    private readonly int _oneWeekCount = 7;

    // アイテムを設定する
    public void setItems(int index, Dictionary<int, BonusDetail> list)
    {
        // The second parent is shown only for more than seven rewards; e.g. 10 rewards show it and
        // place items 8 to 10 in it.
        _weekItemParentList[1].SetActive((_oneWeekCount < list.Count)? true : false);
        // Positions start at 1 and follow the dictionary's enumeration order, not its keys.
        var itemIndex = 1;
        foreach (var value in list)
        {
            _itemList.Add(createItem(value.Value, index, itemIndex));
            itemIndex++;
        }
    }

    // スタンプ取得アニメーション開始
    public IEnumerator startGetStampAnimation(int index)
    {
        // index is 1-based, matching the positions given out in setItems.
        yield return StartCoroutine(_itemList[index - 1].startGetStampAnimation());
    }

    // 生成したインスタンスに渡すデータの作成
    private LoginItem createItem(BonusDetail detail, int stampCount, int itemIndex)
    {
        var obj = Instantiate(_itemPrefab) as GameObject;
        obj.GetComponent<RectTransform>().SetParent((_oneWeekCount < itemIndex)? _weekItemParentList[1].transform : _weekItemParentList[0].transform, false);
        obj.transform.localScale = Vector3.one;
        var item = obj.GetComponent<LoginItem>();
        item.set(getThumbnailSprite(detail), detail, itemIndex, stampCount);
        return item;
    }

    // サムネイルの取得
    public Sprite getThumbnailSprite(BonusDetail detail)
    {
        var itemSprite = Resources.LoadAll<Sprite>("Atlas/ItemIconAtlas");
        Sprite target = null;

        // カードキャラの場合はバンドルで呼ぶ
        if(detail._IsSendTypeCard)
        {
            target = CardAssetBundleManager.getCardThumbnailSprite(detail.getCardId());
        }
        // 一般アイテムの場合はリソースで呼ぶ
        else
        {
            // Item icons are named by the send id padded to four digits, e.g. id 12 looks up
            // "0012"; the result is null when no sprite has that name.
            target = System.Array.Find(itemSprite, sprite => sprite.name.Equals(detail._sendId.ToString().PadLeft(4, '0')));
        }
        return target;
    }
}
