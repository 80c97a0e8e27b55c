/*
 * The thumbnail's limit-break badge, which reward and gacha thumbnails turn off.
 */
using Extensions;
using UnityEngine;

namespace Torrenia.Fc.Test.Thumbnail
{
    public class ThumbnailExpansionController : MonoBehaviour
    {
        [SerializeField]
        private GameObject limitBreakRoot;

        public void ChangeLimitBreakActive(bool isActive)
        {
            UnityUtility.SetActive(limitBreakRoot, isActive);
        }
    }
}
