using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.ScenarioCharacterEpisord
{
    /// <summary>
    /// キャラクターエピソード用スクロールアイテム
    /// An unread episode shows the new marker, a locked one its open condition over a filter and
    /// takes no tap.
    /// </summary>
    public class ScenarioCharacterEpisordScrollItemView : global::Modules.UI.VirtualScrollItem<ScenarioCharacterEpisordInfo>
    {
        [SerializeField]
        private Image _thumbnail;

        [SerializeField]
        private Text _subject;

        [SerializeField]
        private Text _openCondition;

        [SerializeField]
        private Image _newImage;

        [SerializeField]
        private Image _filterImage;

        [SerializeField]
        private Button _button;

        private ScenarioCharacterEpisordModel _model;

        private ScenarioCharacterEpisordInfo _info;

        /// <summary>
        /// Runs once per created item. Only the first model is kept.
        /// </summary>
        public void setModel(ScenarioCharacterEpisordModel model)
        {
            if (_model == null)
            {
                _model = model;
            }
            // Reads _info at click time, so a recycled item acts on the episode it shows.
            _button.onClick.AddListener(() => _model.clickScenario(_info));
        }

        protected override void UpdateContents(ScenarioCharacterEpisordInfo content)
        {
            _info = content;

            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(_info._cardId);
            _subject.text = _info._subject;
            _openCondition.text = _info._openCondition;
            _newImage.enabled = _info._scenarioStatus == (int)ScenarioInfo.SCENARIO_STATUS.UNCLEAR;
            _openCondition.enabled = !_info._isFreed;
            _filterImage.enabled = !_info._isFreed;
            _button.interactable = _info._isFreed;
        }
    }
}
