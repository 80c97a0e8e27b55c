/*
 * Keeps one thumbnail's data parsed from a JSON dictionary. This is the deck number, a
 * ThumbnailData wrapper that answers status, id, flag and sort lookups, and four lists of action
 * names: click, long press and their protected forms. DeSerialize must run before any getter,
 * because the getters forward to the ThumbnailData it creates. CreateThumbnailNodeController later
 * matches the name lists against the callbacks a screen supplies. Serialize returns null.
 */
using System.Collections.Generic;


public class CreateThumbnailNodeModel : Model
{
    public int _deckNumber { get; private set; }
    private ThumbnailData _data;
    public List<string> _actionClickNameList { get; private set; }
    public List<string> _actionLongPressNameList { get; private set; }
    public List<string> _actionProtectionClickNameList { get; private set; }
    public List<string> _actionProtectionLongPressNameList { get; private set; }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        this._deckNumber = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Thumbnail.DECK_NUMBER);

        this._data = new ThumbnailData(jsonObj);
        this.setActionList(jsonObj);
    }

    /// <summary>
    /// Returns the bucketed rarity, e.g. a stored rarity of 23 gives 30, which changeFrame uses in
    /// the frame sprite name.
    /// </summary>
    public int getRarity()
    {
        return CreateThumbnailNodeController.getRarity(getThumbnailStatus(ThumbnailStatus.Rarity));
    }

    /// <summary>
    /// The lists are recreated on each call, so a second DeSerialize replaces earlier names.
    /// Afterwards none of the four lists is null, and a missing key leaves its list empty.
    /// </summary>
    private void setActionList(Dictionary<string, object> jsonObj)
    {
        _actionClickNameList = new List<string>();
        _actionLongPressNameList = new List<string>();
        _actionProtectionClickNameList = new List<string>();
        _actionProtectionLongPressNameList = new List<string>();

        // クリック
        if (jsonObj.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION))
        {
            // The entry must be a List<string>; the as cast gives null for any other type.
            var actionNames = jsonObj[DefsJsonKey.Thumbnail.ThumbnailAction.CLICK_ACTION] as List<string>;
            foreach (string actionName in actionNames)
            {
                _actionClickNameList.Add(actionName);
            }
        }

        // 長押し
        if (jsonObj.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION))
        {
            var actionNames = jsonObj[DefsJsonKey.Thumbnail.ThumbnailAction.LONG_PRESS_ACTION] as List<string>;
            foreach (string actionName in actionNames)
            {
                _actionLongPressNameList.Add(actionName);
            }
        }

        // プロテクトのクリック
        if (jsonObj.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailAction.PROTECTION_CLICK_ACTION))
        {
            var actionNames = jsonObj[DefsJsonKey.Thumbnail.ThumbnailAction.PROTECTION_CLICK_ACTION] as List<string>;
            foreach (string actionName in actionNames)
            {
                _actionProtectionClickNameList.Add(actionName);
            }
        }

        // プロテクトの長押し
        if (jsonObj.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailAction.PROTECTION_LONG_PRESS_ACTION))
        {
            var actionNames = jsonObj[DefsJsonKey.Thumbnail.ThumbnailAction.PROTECTION_LONG_PRESS_ACTION] as List<string>;
            foreach (string actionName in actionNames)
            {
                _actionProtectionLongPressNameList.Add(actionName);
            }
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    public int getThumbnailStatus(ThumbnailStatus type)
    {
        return _data.getStatus(type);
    }

    public int getThumbnailId(ThumbnailId type)
    {
        return _data.getId(type);
    }

    public bool getThumbnailFlg(ThumbnailFlg type)
    {
        return _data.getFlg(type);
    }

    public int getSortStatus(ThumbnailSortType type)
    {
        return _data.getSortStatus(type);
    }

    public string getSortStatusText(ThumbnailTextType type)
    {
        return _data.getSortStatusText(type);
    }
}
