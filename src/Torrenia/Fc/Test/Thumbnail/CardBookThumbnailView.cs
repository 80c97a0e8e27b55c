/*
 * Draws one thumbnail greyed out unless the user has obtained that card or equipment.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace Torrenia.Fc.Test.Thumbnail
{
    public class CardBookThumbnailView : Thumbnail
    {
        public void setCardThumbnailImage(ThumbnailBaseInfo baseInfo)
        {
            // The flag comes from the user card for cards and from the user equipment for every
            // other type.
            bool flag;
            if (baseInfo._Type == ItemType.Card)
            {
                flag = baseInfo._Card._UserCard._GetFlg;
            }
            else
            {
                flag = baseInfo._Equipment._UserEquipment._GetFlg;
            }


            if (flag)
            {
                UpdateContents(baseInfo, false);
            }
            else
            {
                UpdateContents(baseInfo, true);
            }
        }
    }
}
