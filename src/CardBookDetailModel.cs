/*
 * Reads one card's master record and its character's master record from a parsed JSON dictionary
 * into read-only properties for the detail view. DeSerialize fills the card block and the
 * character block separately, and each block runs only when its key is present and holds a
 * dictionary. When a block is skipped, its properties keep their earlier values, which on a new
 * instance are 0, false or null. Serialize has no output and returns null.
 */
using System.Collections.Generic;

public class CardBookDetailModel : Model
{
    /// <summary>
    /// Holds the non-empty lines among _serif1.._serif3 in that order, so it has 0 to 3 entries.
    /// Example: serif1 "a", serif2 "", serif3 "c" gives ["a", "c"]. It stays null until a card
    /// block has been read, and each card block replaces it with a new list.
    /// </summary>
    public List<string> _serifList;

    public int _card_id { get; private set; }
    public int _element { get; private set; }
    public int _rarity { get; private set; }
    public int _cost { get; private set; }
    public string _cardName { get; private set; }
    public int _level { get; private set; }
    public int _attackDefault { get; private set; }
    public int _speedDefault { get; private set; }
    public int _defenseDefault { get; private set; }
    public string _evadeDefault { get; private set; }
    public string _techniqueDefault { get; private set; }
    public int _leaderSkillId { get; private set; }
    public int _cardSkillId { get; private set; }
    public int _price { get; private set; }
    public string _serif1 { get; private set; }
    public string _serif2 { get; private set; }
    public string _serif3 { get; private set; }
    public bool _material_flag { get; private set; }
    public int _charactor_id { get; private set; }
    public string _name { get; private set; }
    public string _name_yomi { get; private set; }
    public int _charactor_type { get; private set; }
    public int _height { get; private set; }
    public int _weight { get; private set; }
    public int _3size_b { get; private set; }
    public int _3size_w { get; private set; }
    public int _3size_h { get; private set; }
    public string _favorite { get; private set; }
    public string _personality { get; private set; }
    public string _hobby { get; private set; }
    public string _club_name { get; private set; }
    public string _cv_name { get; private set; }
    public string _cardAssetUrl { get; private set; }
    public string _voiceAssetUrl { get; private set; }

    public override void DeSerialize(Dictionary<string, object> getitem)
    {
        if (getitem.ContainsKey(DefsJsonKey.Card.MASTER))
        {
            Dictionary<string, object> cardMaster = getitem[DefsJsonKey.Card.MASTER] as Dictionary<string, object>;
            if (cardMaster != null)
            {
                _card_id = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.ID);
                _element = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.ELEMENT);
                _rarity = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.RARITY);
                _cost = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.COST);
                _cardName = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.NAME);
                // Level is not read from the data; the detail view always starts from level 1.
                _level = 1;
                _attackDefault = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.ATTACK_DEF);
                _defenseDefault = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.DEFENSE_DEF);
                _speedDefault = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.SPEED_DEF);
                // Evade and technique are stored as integers in the master data but kept here as
                // the strings returned by getParamAlphabet, so they cannot be used in arithmetic.
                _evadeDefault = CreateThumbnailNodeController.getParamAlphabet(JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.EVADE_DEF));
                _techniqueDefault = CreateThumbnailNodeController.getParamAlphabet(JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.TECHNIQUE_DEF));
                _leaderSkillId = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.LEADER_SKILL_ID);
                _cardSkillId = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CARD_SKILL_ID);
                _price = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.PRICE);
                _serif1 = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.SERIF1);
                _serif2 = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.SERIF2);
                _serif3 = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.SERIF3);
                // A fresh list is built on every call, so lines from an earlier DeSerialize never
                // carry over.
                _serifList = new List<string>();
                if (!string.IsNullOrEmpty(_serif1)) { _serifList.Add(_serif1); }
                if (!string.IsNullOrEmpty(_serif2)) { _serifList.Add(_serif2); }
                if (!string.IsNullOrEmpty(_serif3)) { _serifList.Add(_serif3); }
                _material_flag = JsonObject.GetBooleanForKey(cardMaster, DefsJsonKey.Card.MATERIAL_FLG);
                _cardAssetUrl = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.CARD_ASSET_URL);
                _voiceAssetUrl = JsonObject.GetStringForKey(cardMaster, DefsJsonKey.Card.VOICE_ASSET_URL);
            }
        }
        if (getitem.ContainsKey(DefsJsonKey.Character.MASTER))
        {
            Dictionary<string, object> characterMaster = getitem[DefsJsonKey.Character.MASTER] as Dictionary<string, object>;
            if (characterMaster != null)
            {
                // The character id is read with a key from the Card group, while the other
                // character fields use Character keys.
                _charactor_id = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Card.CHARACTER_ID);
                _name = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.NAME);
                _name_yomi = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.NAME_YOMI);
                _charactor_type = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.CHARACTER_TYPE);
                _height = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.HEIGHT);
                _weight = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.WEIGHT);
                _3size_b = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.BUST_SIZE);
                _3size_w = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.WAIST_SIZE);
                _3size_h = JsonObject.GetIntegerForKey(characterMaster, DefsJsonKey.Character.HIP_SIZE);
                _favorite = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.FAVORITE);
                _personality = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.PERSONALITY);
                _hobby = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.HOBBY);
                _club_name = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.CLUB_NAME);
                _cv_name = JsonObject.GetStringForKey(characterMaster, DefsJsonKey.Character.CV_NAME);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
