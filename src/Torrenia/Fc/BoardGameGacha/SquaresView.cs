/*
 * Drives the board screen's paging. Prepare counts the squares, hides the arrows when all squares
 * fit on one page, works out which page holds the IsPosition square and hands that page to
 * SquaresListView. Once isPrepare is set, Update shows or hides the next and previous arrows each
 * frame to match the current page. Initialize must run first so the arrows page the list.
 */
using System.Collections;
using System.Linq;
using Extensions;
using Modules.PackedSprite;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGacha
{
    public class SquaresView : MonoBehaviour
    {
        [SerializeField] SquaresListView squaresListView;
        [SerializeField] ButtonExtension nextButton;
        [SerializeField] ButtonExtension prevButton;

        int maxCount = 0;

        BoardGameGachaModel gachaModel = new BoardGameGachaModel();

        /// <summary>
        /// Set at the end of Prepare; until then Update does nothing.
        /// </summary>
        bool isPrepare;

        // 初期設定
        public void Initialize()
        {
            nextButton.Button.OnClickAsObservable().Subscribe(_ => { squaresListView.NextPage(); }).AddTo(this);
            prevButton.Button.OnClickAsObservable().Subscribe(_ => { squaresListView.PrevPage(); }).AddTo(this);
        }

        public IEnumerator Prepare(BoardGameGachaModel model, SpriteAtlas atlas)
        {
            gachaModel = model;
            if (gachaModel != null)
            {
                // 全体マス
                maxCount = gachaModel.BoardGameInfo.GridListInfos.Count();

                if ( maxCount <= 21)
                {
                    nextButton.SetActive(false);
                    prevButton.SetActive(false);
                }

                // Page holding the character. Index 19 or later is on page 1, and index 38 or
                // later is on page 2 when there are more than 39 squares; for example, index 40 of
                // 50 gives page 2.
                int isChara = 0;
                for (int i = 0; i < maxCount; i++)
                {
                    if (gachaModel.BoardGameInfo.GridListInfos[i].IsPosition && i > 18)
                    {
                        isChara = 1;

                        if (i > 37 && maxCount > 39)
                        {
                            isChara = 2;
                        }
                    }
                }

                yield return squaresListView.Prepare(gachaModel, atlas, maxCount,isChara).ToYieldInstruction();
            }
            
            isPrepare = true;
            yield return null;
        }

        void Update()
        {
            if (!isPrepare)
            {
                return;
            }

            // Single-page boards have snapping turned off, and their arrows stay hidden from
            // Prepare.
            if (!squaresListView.SnapEnable())
            {
                return;
            }

            if (squaresListView.GetCurrentPage() == 0)
            {
                nextButton.SetActive(true);
                prevButton.SetActive(false);
            }
            else if (squaresListView.GetCurrentPage() == 1)
            {
                // Page 1 is the last page unless the board has more than 39 squares.
                if (maxCount > 39)
                {
                    nextButton.SetActive(true);
                    prevButton.SetActive(true);
                }
                else
                {
                    nextButton.SetActive(false);
                    prevButton.SetActive(true);
                }

            }
            else if (squaresListView.GetCurrentPage() == 2)
            {
                nextButton.SetActive(false);
                prevButton.SetActive(true);

            }
        }
    }
}
