/*
 * Splits the board into pages of squares inside a snapping scroll view. Depending on the total
 * square count, it creates one, two or three SquaresItem pages, each built from a slice of grid
 * indices. It then sets the page count and jumps to the requested page. Pages are prepared one
 * after another, each awaited before the next starts, and the remaining methods forward paging and
 * state queries to the ScrollRectSnap.
 */
using System;
using System.Collections;
using Extensions;
using Modules.PackedSprite;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGacha
{
    public class SquaresListView : MonoBehaviour
    {
        [SerializeField] GameObject listItemRoot;
        [SerializeField] GameObject listItemPrefab;
        [SerializeField] ScrollRectSnap scrollRectSnap;

        /// <summary>
        /// Total number of squares, set by Prepare before PrepareInternal reads it.
        /// </summary>
        int maxCount;

        BoardGameGachaModel gachaModel = new BoardGameGachaModel();
        
        /// <summary>
        /// isPosition is the page index to open on. A null model returns an observable that
        /// completes at once without building anything.
        /// </summary>
        public IObservable<Unit> Prepare(BoardGameGachaModel model, SpriteAtlas atlas, int count, int isPosition)
        {
            gachaModel = model;
            if (gachaModel != null)
            {
                maxCount = count;

                return Observable.FromCoroutine(() => PrepareInternal(atlas,isPosition)).AsUnitObservable();
            }
            return Observable.ReturnUnit();
        }

        IEnumerator PrepareInternal(SpriteAtlas atlas, int isPosition)
        {
            // Up to 21 squares fit on one page, so snapping is turned off and page 0 is shown.
            if (maxCount <= 21)
            {
                var item = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item.Prepare(gachaModel, atlas, 0, maxCount));

                scrollRectSnap.Enable = false;
                scrollRectSnap.SetPageCount(1);
                SetCurrentPage(0, true);
            }
            else if (maxCount > 21 && maxCount <= 39)
            {
                // 22 to 39 squares go on two pages: indices 0 to 18 on the first and 19 onward on
                // the second. For example, 30 squares split into 19 and 11.
                var item = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item.Prepare(gachaModel, atlas, 0, 19));


                var item2 = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item2.Prepare(gachaModel, atlas, 19, maxCount));

                scrollRectSnap.Enable = true;
                scrollRectSnap.SetPageCount(2);
                SetCurrentPage(isPosition, true);
            }
            else if(maxCount > 39 && maxCount <= 59)
            {
                // 40 to 59 squares go on pages of 19, 19 and the rest; for example, 45 squares
                // split into 19, 19 and 7.
                var item = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item.Prepare(gachaModel, atlas, 0, 19));

                var item2 = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item2.Prepare(gachaModel, atlas, 19, 38));

                var item3 = UnityUtility.Instantiate<SquaresItem>(listItemRoot, listItemPrefab, false);
                yield return StartCoroutine(item3.Prepare(gachaModel, atlas, 38, maxCount));

                scrollRectSnap.Enable = true;
                scrollRectSnap.SetPageCount(3);
                SetCurrentPage(isPosition, true);
            }
            else
            {
                scrollRectSnap.Enable = true;
                scrollRectSnap.SetPageCount(4);
            }

            yield return null;
            // A short pause after building, before the returned observable completes.
            yield return new WaitForSeconds(0.2f);
        }

        public void SetCurrentPage(int page, bool immediate = false)
        {
            scrollRectSnap.SetCurrentPage(page, immediate);
        }

        public void NextPage()
        {
            scrollRectSnap.SnapToNext();
        }

        public void PrevPage()
        {
            scrollRectSnap.SnapToPrev();
        }

        public bool SnapEnable()
        {
            return scrollRectSnap.Enable;
        }

        public int GetCurrentPage()
        {
            return scrollRectSnap.CurrentPage;
        }
    }
}
