using System.Collections.Generic;
using Torrenia.Fc.Equipment;

namespace Torrenia.Fc.Test.Thumbnail
{
    /// <summary>
    /// One thumbnail's data: a user card or a user equipment, read from the server json.
    /// </summary>
    public class ThumbnailBaseInfo
    {
        public ItemType _Type { get; private set; }

        public Card.CardData _Card { get; private set; }

        public EquipmentData _Equipment { get; private set; }

        /// <summary>
        /// The card id or equipment id: the master row and the art the thumbnail shows.
        /// </summary>
        public int _Id { get { return ItemType.Equipment == _Type ? _Equipment._UserEquipment._EquipmentId : _Card._UserCard._CardId; } }

        /// <summary>
        /// Whether the user has had the card or equipment (set by setGetFlg).
        /// </summary>
        public bool _GetFlg { get { return ItemType.Equipment == _Type ? _Equipment._UserEquipment._GetFlg : _Card._UserCard._GetFlg; } }

        public void setUserCardInformation(Dictionary<string, object> jsonObj)
        {
            _Type = ItemType.Card;
            _Card = new Card.CardData(jsonObj);
        }

        public void setUserCardInfomation(FlappyCircus.UserCardData data)
        {
            _Type = ItemType.Card;
            _Card = new Card.CardData(data);
        }

        public void setUserEquipmentInfomation(Dictionary<string, object> jsonObj)
        {
            _Type = ItemType.Equipment;
            _Equipment = new EquipmentData(jsonObj);
        }

        /// <summary>
        /// Makes the info show the given card or equipment; an info not read from the server yet
        /// is built from the id alone, as the master row gives the rest.
        /// </summary>
        public void DeSerialize(ItemType type, int id)
        {
            _Type = type;
            if (ItemType.Equipment == type)
            {
                if (null == _Equipment)
                {
                    _Equipment = new EquipmentData(new Dictionary<string, object>() { { DefsJsonKey.Equipment.EQUIPMENT_ID, id } });
                }
            }
            else if (null == _Card)
            {
                _Card = new Card.CardData(new Dictionary<string, object>() { { DefsJsonKey.Card.CARD_ID, id } });
            }
        }

        /// <summary>
        /// Marks the card or equipment as got when its id is in the list of ids the user has had.
        /// </summary>
        public void setGetFlg(List<int> getList)
        {
            if (ItemType.Equipment == _Type)
            {
                _Equipment._UserEquipment.setGetFlg(getList.Contains(_Id));
            }
            else
            {
                _Card._UserCard.setGetFlg(getList.Contains(_Id));
            }
        }
    }
}
