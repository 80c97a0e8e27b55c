/*
 * Keeps the items picked for sale and cuts them into popup rows of five.
 */
using System.Collections.Generic;
using UnityEngine;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    public class CardSalePopupModel
    {
        /// <summary>
        /// Read by GetThumbnailBaseListInfos on each call.
        /// </summary>
        public Test.Thumbnail.ThumbnailBaseInfo[] thumbnailBaseInfos;

        public void SetThumbnailBaseInfos(Test.Thumbnail.ThumbnailBaseInfo[] infos)
        {
            // A null array is ignored, keeping the previous selection.
            if (infos == null)
                return;
            thumbnailBaseInfos = infos;
        }

        public ThumbnailBaseListInfo[] GetThumbnailBaseListInfos()
        {
            List<ThumbnailBaseListInfo> thumbnailBaseListInfos = new List<ThumbnailBaseListInfo>();
            int count = 0;
            // Needs an array stored first, since the loop reads its Length. 12 items give rows of
            // 5, 5 and 2; an empty array gives no rows.
            while(count < thumbnailBaseInfos.Length)
            {
                //タブの要素数が5で割り切れない場合がある場合はListで作成
                List<Test.Thumbnail.ThumbnailBaseInfo> tmp = new List<Test.Thumbnail.ThumbnailBaseInfo>();
                for (int i = 0; i < 5; i++)
                {
                    if (count >= thumbnailBaseInfos.Length)
                    {
                        break;
                    }
                    tmp.Add(thumbnailBaseInfos[count]);
                    count++;
                }
                ThumbnailBaseListInfo _tmp = new ThumbnailBaseListInfo();
                _tmp.setInfo(tmp.ToArray());
                thumbnailBaseListInfos.Add(_tmp);
            }
            return thumbnailBaseListInfos.ToArray();
        }
    }

}
