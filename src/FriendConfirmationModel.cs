/*
 * Abstract base for the data behind a friend confirmation. Subclasses fill every property in
 * DeSerialize from a JSON-style dictionary, and because the setters are protected, only those
 * subclasses can write them. _GetThumbnailJsonDate then regroups the card fields into the shape
 * used for thumbnail data.
 */
using JsonFx.Json;
using System.Collections.Generic;

public abstract class FriendConfirmationModel
{
    // mid
    public int _mid { get; protected set; }

    // name
    public string _name { get; protected set; }

    // level
    public int _level { get; protected set; }

    // rank_id
    public int _rank { get; protected set; }

    // card.card_id
    public int _cardId { get; protected set; }

    /// <summary>
    /// The card's per-user id, sent next to _cardId in the thumbnail dictionary.
    /// </summary>
    public int _userCardId { get; protected set; }

    // card.level
    public int _cardLevel { get; protected set; }

    //card.limit_break_count
    public int _limitBreakCount { get; protected set; }
    
    // friend_flg
    public int _friendFlg { get; protected set; }
    
    // my_flg
    public bool _myFlg { get; protected set; }
    
    // profile_text
    public string _ProfileText { get; protected set; }

	//申請の確認文章
	public string ConfirmationText { get; protected set; }

    public int _equipmentId { get; protected set;}
    public int _equipmentRarity { get; protected set; }
    public string _equipmentAssetUrl { get; protected set; }
    public int _equipLimitBreakCount { get; protected set; }



    /// <summary>
    /// Builds a new dictionary on each read: one USER_CARD_LIST entry holding card id, user card
    /// id, level and limit break count, so edits to the result do not touch this object.
    /// </summary>
    public Dictionary <string, object> _GetThumbnailJsonDate { 
        get{
            return new Dictionary<string, object>{
                { DefsJsonKey.Thumbnail.USER_CARD_LIST,
                    new Dictionary<string, object>{
                {DefsJsonKey.Thumbnail.CARD_ID          , _cardId },
                {DefsJsonKey.Thumbnail.USER_CARD_ID     , _userCardId },
                {DefsJsonKey.Thumbnail.LEVEL            , _cardLevel },
                {DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _limitBreakCount },
                    }
                }
            };
        }
    }

    public abstract void DeSerialize(Dictionary<string, object> jsonObj);
}
