using System.Collections.Generic;
using Torrenia.Fc.Card;
namespace Torrenia.Fc.Thumbnail
{
    /// <summary>
    /// One thumbnail's data: its kind and the card or equipment entry read from the server json
    /// together with its master row.
    /// </summary>
    public class ThumbnailBaseInfo
    {
        public ThumbnailType _Type { get; private set; }

        public CardInfo _Card { get; private set; }

        /// <summary>
        /// False while no server data was given (an empty slot).
        /// </summary>
        public bool _isExistCard { get; private set; }

        public void DeSerialize(ThumbnailType type, Dictionary<string, object> jsonObj)
        {
            _Type = type;
            _Card = new CardInfo(jsonObj, type);
            _isExistCard = null != jsonObj;
        }
    }
}
