/*
 * Derives a card's friendship gauge figures from a result dictionary and the card master data, and
 * supplies the thumbnail dictionary that CardResult.create reads.
 */
using System.Collections.Generic;

public class CardResultModel
{
    public int _dearDegreeValue { get; private set; }
    public int _dearDegreeIncreaseValue { get; private set; }
    public int _dearDegreeMax { get; private set; }
    public int _cardId { get; private set; }
    public int _userCardId { get; private set; }
    public int _limitBreakCount { get; private set; }

    public bool _GetCheckMax
    {
        get
        {
            // True when the value before the increase equals the max. Example: 100 after a gain of
            // 0 against a max of 100 is true; 100 after a gain of 10 is false.
            if (_dearDegreeValue - _dearDegreeIncreaseValue == _dearDegreeMax)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Builds a new dictionary on each access. Unlike the battle result version, it carries no
    /// level entry.
    /// </summary>
    public Dictionary<string, object> _GetThumbnailJsonDate
    {
        get
        {
            Dictionary<string, object> thumbnailJsonData = new Dictionary<string, object>();

            thumbnailJsonData.Add(
                DefsJsonKey.Thumbnail.USER_CARD_LIST,
                new Dictionary<string, object>() {
                    { DefsJsonKey.Thumbnail.CARD_ID, _cardId },
                    { DefsJsonKey.Thumbnail.USER_CARD_ID,  _userCardId},
                    { DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT,  _limitBreakCount}
                });
            return thumbnailJsonData;
        }
    }

    public void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _dearDegreeValue = JsonObject.GetIntegerForKey(jsonObj, "ed_friendship_pt");
        // The increase is the end value minus the start value. Example: st 40 and ed 55 give 15,
        // and _dearDegreeValue becomes 55.
        _dearDegreeIncreaseValue = JsonObject.GetIntegerForKey(jsonObj, "ed_friendship_pt") - JsonObject.GetIntegerForKey(jsonObj, "st_friendship_pt");
        _cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Thumbnail.CARD_ID);
        // The user card id is set to 1 when a nonzero card id was read and to -1 when the card id
        // is 0.
        _userCardId = (_cardId != 0) ? 1 : -1;
        _limitBreakCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT);

        // The max comes from the card master row for _cardId, so it depends on that cache holding
        // the card.
        Dictionary<string, object> cardData = CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId);
        _dearDegreeMax = JsonObject.GetIntegerForKey(cardData, "friendship_max_pt");
    }
}
