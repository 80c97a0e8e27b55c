using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    /// <summary>
    /// Pages a horizontal ScrollRect: each page is as wide as the scroll, and the content moves to the
    /// current page, at once or a little each frame. Enable tells whether the user's drag is snapped.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectSnap : MonoBehaviour
    {
        [SerializeField]
        private float snapSpeed = 10f;

        private ScrollRect scrollRect;
        private int pageCount;
        private bool snapping;

        public bool Enable { get; set; }

        public int CurrentPage { get; private set; }

        private float PageWidth
        {
            get { return GetComponent<RectTransform>().rect.width; }
        }

        private RectTransform Content
        {
            get { return (scrollRect ?? (scrollRect = GetComponent<ScrollRect>())).content; }
        }

        public void SetPageCount(int count)
        {
            pageCount = count;
            CurrentPage = Mathf.Clamp(CurrentPage, 0, Mathf.Max(pageCount - 1, 0));
        }

        /// <summary>
        /// Makes page the current one (kept within the pages) and moves the content to it.
        /// </summary>
        public void SetCurrentPage(int page, bool immediate)
        {
            CurrentPage = Mathf.Clamp(page, 0, Mathf.Max(pageCount - 1, 0));
            snapping = !immediate;
            if (immediate)
            {
                Content.anchoredPosition = new Vector2(-CurrentPage * PageWidth, Content.anchoredPosition.y);
            }
        }

        public void SnapToNext()
        {
            SetCurrentPage(CurrentPage + 1, false);
        }

        public void SnapToPrev()
        {
            SetCurrentPage(CurrentPage - 1, false);
        }

        private void Update()
        {
            if (!snapping)
            {
                return;
            }
            var position = Content.anchoredPosition;
            var target = -CurrentPage * PageWidth;
            position.x = Mathf.Lerp(position.x, target, snapSpeed * Time.deltaTime);
            if (Mathf.Abs(position.x - target) < 1f)
            {
                position.x = target;
                snapping = false;
            }
            Content.anchoredPosition = position;
        }
    }
}
