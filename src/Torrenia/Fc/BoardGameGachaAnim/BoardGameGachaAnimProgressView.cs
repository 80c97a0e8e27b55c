/*
 * Second stage of the animation screen. It shows the next multiplier label and forwards thumbnail
 * and character setup to the FlyingAnimation it wraps.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    public class BoardGameGachaAnimProgressView : MonoBehaviour
    {
        [SerializeField] FlyingAnimation flyingView;

        [SerializeField] GameObject nextProgressNumObj;
        [SerializeField] Text nextProgressNum;

        BoardGameGachaAnimModel animModel;

        // 初期設定
        public void Initialize()
        {
            // Placeholder model, replaced by Prepare; SetSdChara uses whatever Prepare stored.
            animModel = new BoardGameGachaAnimModel();
            flyingView.Initialize();
        }

        public System.Collections.IEnumerator Prepare(BoardGameGachaAnimModel model)
        {
            animModel = model;
            if (animModel != null)
            {
                var magnification = animModel.ResultInfo.NextMagnification;
                // The label shows only for a multiplier above 1: for example, 3 shows "3倍", while
                // 1 or less hides the label.
                if ( magnification > 1)
                {
                    UnityUtility.SetActive(nextProgressNumObj, true);
                    nextProgressNum.text = magnification.ToString() + "倍";
                }
                else
                {
                    UnityUtility.SetActive(nextProgressNumObj, false);
                }
            }
            yield return null;
        }

        // 画像設定
        public void SetThumbnail(RewardItemInfo info)
        {
            flyingView.SetThumbnailView(info);
        }

        /// <summary>
        /// Must follow Prepare, since the character id comes from the stored model.
        /// </summary>
        public System.Collections.IEnumerator SetSdChara()
        {
            yield return flyingView.CreateSdChara(animModel);
        }
    }
}
