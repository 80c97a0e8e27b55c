using System.Collections.Generic;
using Torrenia.Fc.Equipment;
using Torrenia.Fc.Test.Card;

namespace Torrenia.Fc.Test.Thumbnail
{
    /// <summary>
    /// One thumbnail's data: a user card or a user equipment, read from the server json.
    /// </summary>
    public class ThumbnailBaseInfo
    {
        public ItemType _Type { get; private set; }

        public CardData _Card { get; private set; }

        public EquipmentData _Equipment { get; private set; }

        /// <summary>
        /// The user card id or user equipment id: the key that tells thumbnails apart.
        /// </summary>
        public int _Id { get { return ItemType.Equipment == _Type ? _Equipment._UserEquipment._UserEquipmentId : _Card._UserCard._UserCardId; } }

        public void setUserCardInformation(Dictionary<string, object> jsonObj)
        {
            _Type = ItemType.Card;
            _Card = new CardData(jsonObj);
        }

        public void setUserEquipmentInfomation(Dictionary<string, object> jsonObj)
        {
            _Type = ItemType.Equipment;
            _Equipment = new EquipmentData(jsonObj);
        }
    }
}
