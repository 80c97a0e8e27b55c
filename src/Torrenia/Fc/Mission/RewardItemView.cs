/*
 * Shows one reward as a thumbnail plus its name. Initialize builds the thumbnail once at the
 * configured square size, and SetRewardInfo can then be called repeatedly to switch the card or
 * item shown.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Mission
{
    public class RewardItemView : MonoBehaviour
    {
        [SerializeField]
        private GameObject thumbnailPrefab;
        [SerializeField]
        private GameObject thumbnailRoot;

        [SerializeField]
        private Text itemText;

        private ThumbnailView thumbnailView;

        [SerializeField]
        private float thumbnailSize = 80;

        public void Initialize()
        {
            // Guards against creating a second thumbnail when the view is reused for another
            // mission.
            if (this.thumbnailView == null)
            {
                this.thumbnailView = UnityUtility.Instantiate<ThumbnailView>(this.thumbnailRoot, this.thumbnailPrefab);
                this.thumbnailView.SetSize(this.thumbnailSize, this.thumbnailSize); 
            }
        }

        /// <summary>
        /// Needs Initialize to run first, since thumbnailView is only created there.
        /// </summary>
        public void SetRewardInfo(MissionRewardInfo info)
        {
            switch (info.RewardType)
            {
                case MissionRewardInfo.MissionRewardType.Character:
                    this.thumbnailView.SetThumbnail(ThumbnailType.Card, info.Id);
                    break;
                case MissionRewardInfo.MissionRewardType.Item:
                    this.thumbnailView.SetThumbnail(ThumbnailType.Item, info.Id);
                    break;
            }
            this.itemText.text = info.Name;
        }
    }
}
