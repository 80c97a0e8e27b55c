/*
 * One row of a virtual scroll list of shop buttons. Initialize must run first: it instantiates one
 * ShopButtonView under each parent in parentList. Each time the scroll assigns a
 * ShopButtonInfoList, the row fills its buttons in order and hides the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions;
using Modules.UI;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Shop
{
    public class ShopButtonListItemView : VirtualScrollItem<ShopButtonInfoList>
    {
        [SerializeField] private List<GameObject> parentList;
        [SerializeField] private GameObject prefab;
        
        private ShopButtonInfoList infoList;
        private List<ShopButtonView> buttonList = new List<ShopButtonView>();

        protected override void UpdateContents(ShopButtonInfoList content)
        {
            this.infoList = content;

            UpdateViews();
        }

        public override IObservable<Unit> Initialize()
        {
            return Observable.FromCoroutine(() => CreateButtons());
        }

        private void UpdateViews()
        {
            if (this.infoList != null)
            {
                // Info.Length must not exceed buttonList.Count, or this indexing throws.
                for (var i = 0; i < this.infoList.Info.Length; i++)
                {
                    buttonList[i].SetButtonInfo(this.infoList.Info[i]);
                }

                // Example: with two buttons and one info, button 0 is activated if it was hidden
                // and button 1 is deactivated, so a recycled row shows no stale entry.
                for (var i = 0; i < buttonList.Count; i++)
                {
                    if (i < this.infoList.Info.Length)
                    {
                        if (!buttonList[i].gameObject.activeSelf)
                            buttonList[i].SetActive(true);
                    }
                    else
                    {
                        buttonList[i].SetActive(false);
                    }
                }
            }
        }

        private IEnumerator CreateButtons()
        {
            foreach (var parent in parentList)
            {
                var button = parent.Instantiate<ShopButtonView>(prefab, false);
                buttonList.Add(button);
            }

            // Yields one frame, so the observable from Initialize completes only after every
            // button exists.
            yield return null;
        }
    }
}
