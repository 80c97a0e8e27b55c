/*
 * Lays out an event's day rewards as item views in rows of seven and plays the stamp animation on
 * one of them. setItems rebuilds _itemList from a day-to-detail dictionary, numbering items from 1
 * in enumeration order, and shows the second row only when there are more than seven days.
 * startGetStampAnimation addresses items by that 1-based number, and getThumbnailSprite picks the
 * sprite loader from the detail's send type.
 */
using UnityEngine;
using Extensions;
using System;
using System.Collections.Generic;
using System.Collections;

namespace Torrenia.Fc.LoginBonus
{
    public class EventLoginBonusItemManager : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject>        _weekItemParentList;
        [SerializeField]
        private GameObject              _itemPrefab;

        private List<LoginItem>         _itemList = new List<LoginItem>();
        //１段に表示する数のデフォルト
        private readonly int            _oneWeekCount = 7;        
       

        /// <summary>
        /// Starts the get stamp animation.
        /// </summary>
        /// <returns>The get stamp animation.</returns>
        /// <param name="index">Index.</param>
        public IEnumerator startGetStampAnimation(int index)
        {
            // The index is 1-based, so index 3 plays on _itemList[2]. It must be between 1 and the
            // number of items set, or the list indexer throws.
            yield return StartCoroutine(_itemList[index - 1].startGetStampAnimation());
        }

        /// <summary>
        /// Sets the items.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="list">List.</param>
        public void setItems(int index ,Dictionary<int , BonusDetail> list)
        {
            //フラグ立っているならうしろを表示
            _weekItemParentList[1].SetActive (_oneWeekCount < list.Count);

            // Numbering starts at 1. With 10 days, items 1 to 7 go in the first row and items 8 to
            // 10 in the second, which is shown because 7 < 10.
            int itemIndex = 1;

            //一旦クリア
            _itemList.Clear();

            //前のアイテムも消しておく
            if (_weekItemParentList[0].transform.childCount != 0)
            {
                // Destroy takes effect at the end of the frame, so the old children still exist
                // while the new items are created.
                foreach (Transform child in _weekItemParentList[0].transform)
                {
                    //destroy
                    GameObject.Destroy(child.gameObject);
                }
            }
            foreach (Transform child in _weekItemParentList[1].transform)
            {
                //destroy
                GameObject.Destroy(child.gameObject);
            }

            // Every item gets the same index argument as its stamp count, which LoginItem.set
            // receives along with the item's own number.
            foreach (KeyValuePair<int , BonusDetail> information in list)
            {
                //アイテム生成
                _itemList.Add(createItem(information.Value , index , itemIndex));
                itemIndex++;
            }
        }

        /// <summary>
        /// Createts the item.
        /// </summary>
        /// <returns>The item.</returns>
        /// <param name="detail">Detail.</param>
        /// <param name="stampCount">Stamp count.</param>
        /// <param name="itemIndex">Item index.</param>
        private LoginItem createItem(BonusDetail detail , int stampCount , int itemIndex)
        {
            //親変更
            var parentObj = _oneWeekCount < itemIndex ? _weekItemParentList[1] : _weekItemParentList[0];

            //生成
		    var item = UnityUtility.Instantiate<LoginItem>(parentObj , _itemPrefab , false);
		
		    //セット
            item.set(detail , itemIndex , stampCount);

            return item;
        }

        /// <summary>
		/// Gets the thumbnail sprite.
		/// </summary>
		/// <returns>The thumbnail sprite.</returns>
		/// <param name="detail">Detail.</param>
		public UnityEngine.Sprite getThumbnailSprite(BonusDetail detail)
		{
			UnityEngine.Sprite response = null;
			// Character and equipment rewards use their own loaders. Anything else, including an
			// unknown send type, goes to the item loader with getItemId, which is 0 unless the
			// type is the item code.
			if (detail._sendType == BonusDetail.SENDTYPE_CHARA)
			{
				response = CardAssetBundleManager.getCardThumbnailSprite(detail.getCardId());
			}
			else if (detail._sendType == BonusDetail.SENDTYPE_EQUIP)
			{
				response = EquipmentAssetBundleManager.getCardThumbnailSprite(detail.getEquipmentId());
			}
			else
			{
				response = ItemAssetBundleManager.getSprite(detail.getItemId() , ItemAssetBundleManager.ThumbnailType.Default);
			}
			return response;
		}
    }
}
