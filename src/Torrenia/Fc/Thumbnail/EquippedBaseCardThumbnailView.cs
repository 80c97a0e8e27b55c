/*
 * Pairs a player card thumbnail with its stat panel. UpdateThumbnail draws the card thumbnail with
 * its status hidden, and UpdateParamView passes the stat-change model straight to the panel.
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
    public class EquippedBaseCardThumbnailView : MonoBehaviour
    {
        [SerializeField] private Torrenia.Fc.Test.Thumbnail.Thumbnail _thumbnail = null;
        [SerializeField] private Equipment.EquippedBaseCardParamView    _paramView  = null;

        public void initialize()
        {

        }

        public void UpdateThumbnail(Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo info)
        {
            _thumbnail.UpdateContents(info, false);
            _thumbnail.OtherExpansionController.UpdateContentsCard(info._Card);
            // Called after UpdateContentsCard so the thumbnail is left with its status hidden.
            _thumbnail.OtherExpansionController.HideStatus();
        }

        public void UpdateParamView(Equipment.EquippedCardModel model)
        {
            _paramView.setData(model);
        }
    }
}
