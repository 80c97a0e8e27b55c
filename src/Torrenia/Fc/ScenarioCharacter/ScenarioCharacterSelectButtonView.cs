using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.ScenarioCharacter
{
    /// <summary>
    /// One character of the picker: the thumbnail of its default card, its name and the count of
    /// unread episodes. A tap asks the model to open the character's episodes.
    /// </summary>
    public class ScenarioCharacterSelectButtonView : MonoBehaviour
    {
        [SerializeField]
        private Image _thumbnail;

        [SerializeField]
        private Text _name;

        [SerializeField]
        private GameObject _unreadBadge;

        [SerializeField]
        private Text _unreadText;

        [SerializeField]
        private Button _button;

        private ScenarioCharacterModel _model;
        private ScenarioCharacterInfo _info;

        public void setModel(ScenarioCharacterModel model)
        {
            _model = model;
            // Reads _info at click time, so a reused button acts on the character it shows.
            _button.onClick.AddListener(() => _model.changeScene(_info._charaId));
        }

        public void UpdateView(ScenarioCharacterInfo info)
        {
            _info = info;
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(_info._cardId);
            _name.text = _info._cardName;
            _unreadBadge.SetActive(_info._unread > 0);
            _unreadText.text = _info._unread.ToString();
        }
    }
}
