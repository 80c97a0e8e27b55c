/*
 * Shows one reward item: a thumbnail built on first use inside a root, the item's name, and a
 * completion marker that appears when the reward was already received.
 */
using Extensions;
using System;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc
{
    /// <summary>
    /// 各熟練度の報酬アイテムのView
    /// </summary>
    public class RewardItemView : MonoBehaviour
    {
        [SerializeField]
        RectTransform thumbnailRoot;

        [SerializeField]
        GameObject thumbnailPrefab;

        [SerializeField]
        Text description;

        [SerializeField]
        GameObject completeObject;

        Test.Thumbnail.Thumbnail thumbnail;

        /// <summary>
        /// 報酬アイテムを設定する
        /// </summary>
        /// <param name="info"></param>
        public void SetRewardItem(RewardItemInfo info, bool acquired)
        {
            // The thumbnail is created and sized to thumbnailRoot only once. Later calls only
            // refresh its contents, so a later change in the root's size is not applied.
            if (thumbnail == null)
            {
                thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(thumbnailRoot.gameObject, thumbnailPrefab, false);
                thumbnail.RectTransform.SetSize(thumbnailRoot.GetSize());
            }

            description.text = info.ItemName;

            var itemInfo = new ItemInfo(info.Type, info.ItemId);
            thumbnail.UpdateContents(itemInfo, false, false);
            // The limit-break display is switched off on every call, whatever the item.
            thumbnail.ExpansionController.ChangeLimitBreakActive(false);

            UnityUtility.SetActive(completeObject, acquired);
        }
    }
}
