/*
 * One entry in the acquired-items list, showing the item's thumbnail and its count.
 * `DropItemsView` keeps one entry per item ID and calls `SetParams` again whenever the totals
 * change.
 */
using Extensions;
using UnityEngine;

namespace Torrenia.Fc.Communication
{
    /// <summary>
    /// 獲得アイテムView
    /// </summary>
    public class DropItemView : MonoBehaviour
    {
        [SerializeField] private UnityEngine.UI.Text valueText;
        [SerializeField] private RectTransform thumbnailRoot;
        [SerializeField] private GameObject thumbnailPrefab;

        private DropItemInfo dropItemInfo;
        private ThumbnailView thumbnailView;
        
        /// <summary>
        /// アイテムID
        /// </summary>
        public int ItemId => this.dropItemInfo.Item.ItemId;

        /// <summary>
        /// パラメータ設定
        /// </summary>
        /// <param name="info">獲得アイテム情報</param>
        public void SetParams(DropItemInfo info)
        {
            this.dropItemInfo = info;
            // The thumbnail is built only on the first `SetParams`. Later calls update the count
            // but keep the first thumbnail, which relies on the caller reusing this view only for
            // the same item ID.
            if (null == this.thumbnailView)
            {
                this.thumbnailView = Extensions.UnityUtility.Instantiate<ThumbnailView>(this.thumbnailRoot.gameObject, thumbnailPrefab, false);
                // The new thumbnail takes on the root's rect settings, so it fills the slot laid
                // out in the prefab.
                this.thumbnailView.RectTransform.Copy(this.thumbnailRoot);
                this.thumbnailView.SetThumbnail(this.GetThumbnailType(this.dropItemInfo), this.dropItemInfo.Item.ItemId);
            }
            valueText.text = this.dropItemInfo.Num.ToString();
        }

        /// <summary>
        /// サムネイルタイプ
        /// </summary>
        /// <param name="info">獲得アイテム情報</param>
        /// <returns>サムネイルタイプ</returns>
        private ThumbnailType GetThumbnailType(DropItemInfo info)
        {
            // Unknown item types fall back to a Card thumbnail. `DropItemEffect` falls back to
            // Item instead.
            switch (info.Item.Type)
            {
                case ItemType.Card:
                    return ThumbnailType.Card;
                case ItemType.Item:
                    return ThumbnailType.Item;
                default:
                    return ThumbnailType.Card;
            }
        }
    }
}
