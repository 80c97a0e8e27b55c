/*
 * One tappable thumbnail: draws a card, equipment or item through its ThumbnailView and reports
 * taps and long presses with the info it shows.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Test.Thumbnail
{
    public class Thumbnail : MonoBehaviour
    {
        [SerializeField]
        private ThumbnailView view;
        [SerializeField]
        private ButtonEx button;
        [SerializeField]
        private ThumbnailExpansionController expansionController;
        [SerializeField]
        private ThumbnailOtherExpansionController otherExpansionController;

        private RectTransform rectTransform;

        /// <summary>
        /// The info last shown; null after an ItemInfo is shown.
        /// </summary>
        private ThumbnailBaseInfo info;

        public ThumbnailView View { get { return view; } }

        public ThumbnailExpansionController ExpansionController { get { return expansionController; } }

        public ThumbnailOtherExpansionController OtherExpansionController { get { return otherExpansionController; } }

        public RectTransform RectTransform { get { return rectTransform ?? (rectTransform = UnityUtility.GetComponent<RectTransform>(gameObject)); } }

        public void SetSize(float width, float height)
        {
            RectTransform.SetSize(new Vector2(width, height));
        }

        public void UpdateContents(ThumbnailBaseInfo info, bool isSecret = false, bool isHideFrame = false)
        {
            this.info = info;
            view.SetThumbnail(info._Type, info._Id, isSecret, isHideFrame).Subscribe().AddTo(this);
        }

        public void UpdateContents(ItemInfo info, bool isSecret, bool isHideFrame)
        {
            this.info = null;
            view.SetThumbnail(info.Type, info.ItemId, isSecret, isHideFrame).Subscribe().AddTo(this);
        }

        /// <summary>
        /// Each tap gives the info shown at that time, so a reused thumbnail reports its new content.
        /// </summary>
        public IObservable<ThumbnailBaseInfo> OnSetClickAction()
        {
            return button._OnClick.Select(_ => info);
        }

        /// <summary>
        /// Replaces any earlier long-press action of the button.
        /// </summary>
        public IObservable<ThumbnailBaseInfo> OnSetLongPressAction()
        {
            var subject = new Subject<ThumbnailBaseInfo>();
            button._delegateLongPressEnd = () => subject.OnNext(info);
            return subject;
        }
    }
}
