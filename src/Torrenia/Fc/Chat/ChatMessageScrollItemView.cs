/*
 * Fills one row of the virtual chat list from a ChatMessageInfo. It shows the sender's leader card
 * thumbnail with a frame chosen by the card's element. Whether the message is the player's own
 * decides the balloon sprite, the order of thumbnail and balloon, and where name and time go. It
 * then shows either the text or a stamp sprite. The thumbnail and stamp sprites come from bundles
 * that the model's fetches load, so rows depend on those loads having finished first.
 */
using Torrenia.Fc.Master;
using Modules.UI;
using UnityEngine.UI;
using UnityEngine;

namespace Torrenia.Fc.Chat
{
    public class ChatMessageScrollItemView : VirtualScrollItem<ChatMessageInfo>
    {
        [SerializeField]
        private GameObject _objThumbnail;
        [SerializeField]
        private GameObject _objSpeechBalloonText;
        [SerializeField]
        private Image _thumbnail;
        [SerializeField]
        private Image _frame;
        [SerializeField]
        private Text _text1;
        [SerializeField]
        private Text _text2;
        [SerializeField]
        private Image _speechBalloonTextImage;
        [SerializeField]
        private Text _objMessage;
        [SerializeField]
        private Image _objStamp;
        [SerializeField]
        private Sprite _speechBalloonTextSelf;
        [SerializeField]
        private Sprite _speechBalloonTextOther;
        [SerializeField]
        private Sprite _FighterFrame;
        [SerializeField]
        private Sprite _SpeederFrame;
        [SerializeField]
        private Sprite _AllRounderFrame;

        private ChatFunctionModel _model;
        private ChatMessageInfo _info;

        public void setModel(ChatFunctionModel model)
        {
            // Keeps the first model passed; later calls are ignored.
            if (_model == null)
            {
                _model = model;
            }
        }

        protected override void UpdateContents(ChatMessageInfo content)
        {
            // Each branch below sets every visible part, so calling this again with other content
            // leaves nothing behind from the earlier one.
            _info = content;

            CardMasterData cardMasterData = CardMaster.GetMasterByCardId(_info._CardId);

            _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_info._CardId);
            _frame.enabled = true;
            // The card's element picks the frame sprite; any element not listed hides the frame.
            switch (cardMasterData.Element)
            {
                case CardElement.Element.Fighter:
                    _frame.sprite = _FighterFrame;
                    break;
                case CardElement.Element.Speeder:
                    _frame.sprite = _SpeederFrame;
                    break;
                case CardElement.Element.AllRounder:
                    _frame.sprite = _AllRounderFrame;
                    break;
                default:
                    _frame.enabled = false;
                    break;
            }

            if (_info._isSelf)
            {
                // Sibling order decides which of thumbnail and balloon comes first under their
                // parent. Own messages put the balloon first, and others put the thumbnail first.
                _objThumbnail.GetComponent<RectTransform>().SetSiblingIndex(1);
                _objSpeechBalloonText.GetComponent<RectTransform>().SetSiblingIndex(0);
                _speechBalloonTextImage.sprite = _speechBalloonTextSelf;
                // Own messages show the time in the first text and the name in the second; others
                // swap them. The time uses a 24-hour clock with seconds.
                _text1.text = _info._Time.ToString("yyyy/MM/dd HH:mm:ss");
                _text2.text = _info._Name;
            }
            else
            {
                _objSpeechBalloonText.GetComponent<RectTransform>().SetSiblingIndex(1);
                _objThumbnail.GetComponent<RectTransform>().SetSiblingIndex(0);
                _speechBalloonTextImage.sprite = _speechBalloonTextOther;
                _text1.text = _info._Name;
                _text2.text = _info._Time.ToString("yyyy/MM/dd HH:mm:ss");
            }

            // Text rows hide the stamp image; stamp rows hide the text and show the sprite for the
            // message's group and stamp ids.
            if (_info._Type == ChatMessageInfo.MessageType.Text)
            {
                _objMessage.gameObject.SetActive(true);
                _objStamp.gameObject.SetActive(false);
                _objMessage.text = _info._Message;
            }
            else
            {
                _objMessage.gameObject.SetActive(false);
                _objStamp.gameObject.SetActive(true);
                _objStamp.sprite = CommonObject.Instance._ChatAssetBundleManager.getStampSprite(_info._GroupId, _info._StampId);
            }
        }
    }
}
