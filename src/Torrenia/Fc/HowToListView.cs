/*
 * Builds a paged, snapping list of how-to images loaded from an asset bundle, with one page icon
 * per image marking the current page. Initialize must be called first so the icons follow the
 * scroll view's current page. Prepar then stores the bundle URL and names and loads each sprite in
 * turn, creating an item and an icon only for those that load without error. Next, previous and
 * direct page changes go through the snap component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using UniRx;

namespace Torrenia.Fc
{
    public class HowToListView : MonoBehaviour
    {
        [SerializeField]
        private GameObject listItemRoot;
        [SerializeField]
        private GameObject listItemPrefab;
        [SerializeField]
        private GameObject pageIconRoot;
        [SerializeField]
        private GameObject pageIconPrefab;
        [SerializeField]
        private ScrollRectSnap scrollRectSnap;

        private string manualAssetBundleUrl;

        private string[] manualNames;

        private List<PageIconView> pageIcons = new List<PageIconView>();

        public IObservable<Unit> Initialize()
        {
            scrollRectSnap.ObserveEveryValueChanged(x => x.CurrentPage).Subscribe(UpdatePageIcon).AddTo(this);

            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Prepar(string manualAssetBundleUrl, string[] manualNames)
        {
            this.manualAssetBundleUrl = manualAssetBundleUrl;
            this.manualNames = manualNames;

            return PreparInternal().ToObservable();
        }

        public IEnumerator PreparInternal()
        {
            foreach (var manualName in manualNames)
            {
                // ToYieldInstruction(false) keeps a load error from throwing, so a failed sprite
                // is skipped by the HasError check and the loop continues.
                var manualLoadYield = AssetBundleLoader.Load<Sprite>(manualAssetBundleUrl, manualName).ToYieldInstruction(false);
                yield return manualLoadYield;

                if (!manualLoadYield.HasError)
                {
                    var item = listItemRoot.Instantiate<HowToListItem>(listItemPrefab);
                    listItemRoot.gameObject.SetLayer(item.gameObject);
                    item.SetImage(manualLoadYield.Result);
    
                    var icon = pageIconRoot.Instantiate<PageIconView>(pageIconPrefab);
                    pageIconRoot.gameObject.SetLayer(icon.gameObject);
                    icon.SetState(false);
                    pageIcons.Add(icon);
                }
            }

            scrollRectSnap.Enable = true;
            // Page count uses only the pages that were created.
            scrollRectSnap.SetPageCount(pageIcons.Count);
            SetCurrentPage(0, true);

            // Short pause before the observable completes; callers waiting on Prepar see it finish
            // 0.2 seconds after setup.
            yield return new WaitForSeconds(0.2f);
        }

        public void SetCurrentPage(int page, bool immediate = false)
        {
            scrollRectSnap.SetCurrentPage(page, immediate);
            // Updated directly as well, because the observer only reacts when CurrentPage changes,
            // and a jump to the page already shown would leave the icons stale.
            UpdatePageIcon(page);
        }

        public void NextPage()
        {
            scrollRectSnap.SnapToNext();

        }

        public void PrevPage()
        {
            scrollRectSnap.SnapToPrev();
        }

        private void UpdatePageIcon(int current)
        {
            for (int i = 0; i < pageIcons.Count; i++)
            {
                pageIcons[i].SetState(i == current);
            }
        }
    }
}
