/*
 * Draws one row of the confirmation popup's grid. Initialize creates one thumbnail under each
 * parent in parentList. Each UpdateContents call fills the first slots with the row's items and
 * hides the rest.
 */
using System;
using UnityEngine;
using System.Collections;
using UniRx;
using System.Collections.Generic;
using Modules.UI;
using Extensions;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    public class CardSalePopupScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
    {
        [SerializeField]
        List<UnityEngine.GameObject> parentList;
        [SerializeField]
        GameObject thumbnailPrefab;
        CardSalePopupModel model;
        ThumbnailBaseListInfo listInfo;

        /// <summary>
        /// Holds one entry per parent, in parentList order. A row longer than this list would index
        /// past its end, so it needs at least the five slots CardSalePopupModel puts in a row.
        /// </summary>
        private List<Torrenia.Fc.Test.Thumbnail.Thumbnail> thumbnailViewList = new List<Test.Thumbnail.Thumbnail>();

        protected override void UpdateContents(ThumbnailBaseListInfo content)
        {
            listInfo = content;
            UpdateViews();
        }

        /// <summary>
        /// A null model is ignored and the previous one kept.
        /// </summary>
        public void SetModel(CardSalePopupModel model)
        {
            if (model == null)
                return;
            this.model = model;
        }

        public override IObservable<Unit> Initialize()
        {
            
            // Runs CreateThumbnail as an observable so the scroll view can wait for the slots to
            // exist.
            return Observable.FromCoroutine(() => CreateThumbnail());
        }

        private void UpdateViews()
        {
            if(listInfo != null)
            {
                for (int i = 0; i < listInfo._getInfoList.Length; i++)
                {
                    thumbnailViewList[i].UpdateContents(listInfo._getInfoList[i], false);
                }
                // A row of 2 with five slots shows slots 0 and 1 and hides 2 to 4; hidden slots
                // keep their old contents.
                for (int i = 0; i < thumbnailViewList.Count; i++)
                {
                    if (i < listInfo._getInfoList.Length)
                    {
                        if (!(thumbnailViewList[i].gameObject.activeSelf))
                        {
                            UnityUtility.SetActive(thumbnailViewList[i], true);
                        }
                    }
                    else
                    {
                        UnityUtility.SetActive(thumbnailViewList[i], false);
                    }
                }
            }

        }

        private System.Collections.IEnumerator CreateThumbnail()
        {
            foreach (var item in parentList)
            {
                var thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(item, thumbnailPrefab, false);
                thumbnailViewList.Add(thumbnail);
            }

            yield return null;
        }
    }
}
