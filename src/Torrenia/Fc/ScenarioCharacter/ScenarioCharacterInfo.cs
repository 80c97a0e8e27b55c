/*
 * Parses one entry of the character select response into the default card id, character id,
 * character name and unread count. It then builds a card thumbnail description from that card id.
 */
using System.Collections.Generic;
using Torrenia.Fc.Thumbnail;
namespace Torrenia.Fc.ScenarioCharacter
{
    public class ScenarioCharacterInfo
    {
        /// <summary>
        /// カードID
        /// </summary>
        public int _cardId { get; private set; }

        /// <summary>
        /// キャラID
        /// </summary>
        public int _charaId { get; private set; }

        /// <summary>
        /// キャラ名
        /// </summary>
        public string _cardName { get; private set; }

        /// <summary>
        /// 読み込んでないデータの数
        /// </summary>
        public int _unread { get; private set; }

        public ThumbnailBaseInfo ThumbnailBaseInfo { get; private set; }

        public void DeSerialize( Dictionary<string, object> jsonObj )
        {
            _cardId     = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Scenario.characterSelect.DEFAULT_CARD_ID );
            _charaId    = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Scenario.characterSelect.CHARACTER_ID );
            _cardName   = JsonObject.GetStringForKey(  jsonObj, DefsJsonKey.Scenario.characterSelect.CHARACTER_NAME );
            _unread     = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Scenario.characterSelect.UNREAD_COUNT );

            ThumbnailBaseInfo = new ThumbnailBaseInfo();

            // The card id is wrapped in a one-key dictionary under the card id key, so
            // ThumbnailBaseInfo can parse it as a Card thumbnail.
            var card_json = new Dictionary<string, object>() {
                { DefsJsonKey.Card.CARD_ID, _cardId },
            };

            ThumbnailBaseInfo.DeSerialize(Thumbnail.ThumbnailType.Card, card_json);
        }
    }
}
