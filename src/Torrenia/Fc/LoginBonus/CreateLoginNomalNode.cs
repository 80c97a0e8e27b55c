/*
 * Shows one login bonus reward from a LoginBonusPopupInfoModel: the message, a thumbnail and a
 * frame, chosen by the reward's send type. Characters get a card thumbnail and a frame built from
 * element and rarity, and equipment gets an equipment thumbnail with a rarity-only frame. Any
 * other type gets an item sprite with the frame hidden. Nothing is set unless the send id is above
 * zero, and createNone does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Torrenia.Fc.Card;

namespace Torrenia.Fc.LoginBonus
{
    public class CreateLoginNomalNode : NodeObject
    {
        #region EDITOR

        [SerializeField]
        private Text _message;

        [SerializeField]
        private Image _image;

        [SerializeField]
        private Image _frame;

        #endregion

        public int _mid { get; private set; }
        public Dictionary<string, object> _leaderCard { get; private set; }
        public override void create(object obj, List<UnityAction<object>> actionList)
        {
            //処理
            LoginBonusPopupInfoModel model = obj as LoginBonusPopupInfoModel;
            //一旦文言がnullで送信されるので。やることなし
            if (model._detail._sendId > 0)
            {
                // Reached only for a positive send id; with zero or below, the message, image and
                // frame keep whatever they showed before.
                _message.text = model._message;
                if (model._detail._sendType == BonusDetail.SENDTYPE_CHARA)
                {
                    // The send id serves as the card id for the thumbnail, while element and
                    // rarity together choose the frame sprite.
                    _image.sprite = CardAssetBundleManager.getCardThumbnailSprite(model._detail._sendId);
                    //屬性
                    ElementInfo.Element setElementThum = ElementInfo.getElementType(model._detail._element);
                    //枠
                    RarityInfo.CardRarity setRarityThum = RarityInfo.getThumbnailFrameRarity(model._detail._rarity);
                    //全部入れる
                    _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailFrameSprite(setElementThum, setRarityThum);
                }
                else if (model._detail._sendType == BonusDetail.SENDTYPE_EQUIP)
                {
                    _image.sprite = EquipmentAssetBundleManager.getCardThumbnailSprite(model._detail._sendId);
                    //枠
                    RarityInfo.CardRarity setRarityThum = RarityInfo.getThumbnailFrameRarity(model._detail._rarity);
                    //全部入れる
                    _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(setRarityThum);
                }
                else
                {
                    //データ情報からシートIDを渡せばokのはず
                    _image.sprite = ItemAssetBundleManager.getSprite(model._detail._sendId, ItemAssetBundleManager.ThumbnailType.Default);
                    // Item rewards get no frame sprite, so the frame Image is switched off
                    // instead.
                    _frame.enabled = false;
                }
            }

        }
        public override void createNone()
        {
        }
    }
}
