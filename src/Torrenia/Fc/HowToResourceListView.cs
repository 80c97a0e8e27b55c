/*
 * Paged list of how-to images with a row of page dots. Initialize watches the ScrollRectSnap's
 * CurrentPage every frame and lights the matching dot. Prepar stores the URL list and loads each
 * image in turn, creating a list item and a dot for each loaded texture, then sets the page count
 * and jumps to the first page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc
{
    public class HowToResourceListView : MonoBehaviour
    {
        [SerializeField]
        private GameObject listItemRoot = null;

        [SerializeField]
        private GameObject listItemPrefab = null;

        [SerializeField]
        private GameObject pageIconRoot = null;

        [SerializeField]
        private GameObject pageIconPrefab = null;

        [SerializeField]
        private ScrollRectSnap scrollRectSnap = null;

        private List<string> manualResourcesUrl = null;

        private List<PageIconView> pageIcons = new List<PageIconView>();

        public IObservable<Unit> Initialize()
        {
            // ObserveEveryValueChanged polls CurrentPage on each Update and emits only when it
            // changes; AddTo(this) ends the subscription when this object is destroyed.
            scrollRectSnap.ObserveEveryValueChanged(x => x.CurrentPage, FrameCountType.Update)
                .Subscribe(x => UpdatePageIcon(x))
                .AddTo(this);
            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Prepar(List<string> manualResourcesUrl)
        {
            this.manualResourcesUrl = manualResourcesUrl;
            return PreparInternal().ToObservable();
        }

        public IEnumerator PreparInternal()
        {
            // Loads run one after another, so items and dots appear in URL order.
            foreach (string url in manualResourcesUrl)
            {
                Texture2D image = null;
                yield return ResourceManager.loadTexture(url, (texture) =>
                {
                    image = texture;
                });

                // Images that fail to load get no item and no dot, and are left out of the page
                // count below.
                if (image != null)
                {
                    // The sprite covers the whole texture, with its pivot at Vector2.zero, the
                    // lower-left corner.
                    var sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), Vector2.zero);
                    var item = listItemRoot.Instantiate<HowToListItem>(listItemPrefab, false);
                    listItemRoot.SetLayer(item.gameObject, true);
                    item.SetImage(sprite);
                    sprite = null;
                    image = null;

                    var icon = pageIconRoot.Instantiate<PageIconView>(pageIconPrefab, false);
                    pageIconRoot.SetLayer(icon.gameObject, true);
                    icon.SetState(false);
                    pageIcons.Add(icon);
                }
            }

            scrollRectSnap.Enable = true;
            // One page per loaded image, matching the number of dots.
            scrollRectSnap.SetPageCount(pageIcons.Count);
            SetCurrentPage(0, true);
            // A short pause after the pages are set, before the observable returned by Prepar
            // completes.
            yield return new WaitForSeconds(0.2f);
        }

        public void SetCurrentPage(int page, bool immediate = false)
        {
            scrollRectSnap.SetCurrentPage(page, immediate);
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

        /// <summary>
        /// Lights only the dot at index current: with three dots and current 1, dots 0 and 2 turn
        /// off, and an index outside the range turns every dot off.
        /// </summary>
        private void UpdatePageIcon(int current)
        {
            for (int i = 0; i < pageIcons.Count; ++i)
            {
                pageIcons[i].SetState(i == current);
            }
        }
    }
}
