using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The event's own art on the event top page: logo, background and character, from the event's
/// asset bundle; and the panel of the player's points and ranks that the event's kind has (matching
/// battle or circle event).
/// </summary>
public class AccumulatedPointsEventInformation : MonoBehaviour
{
    [SerializeField]
    private Image _logo;
    [SerializeField]
    private Image _bg;
    [SerializeField]
    private Image _character;
    [SerializeField]
    private MatchingEventInfo _matchingEventInfo;
    [SerializeField]
    private Torrenia.Fc.CircleEvent.CircleEventInfo _circleEventInfo;

    /// <summary>
    /// The bundle must have been loaded for this event before this runs.
    /// </summary>
    public void set(AccumulatedPointsEventModel model, EventAssetBundleManager eventAssetBundleManager)
    {
        _logo.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.logo);
        _bg.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.bg);
        _character.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.character);
        _matchingEventInfo.gameObject.SetActive(model._isMatchingEventFlg);
        _circleEventInfo.gameObject.SetActive(!model._isMatchingEventFlg && model.IsCircleEventFlg);
        if (model._isMatchingEventFlg)
        {
            _matchingEventInfo.matchingEventInfoInit(model);
        }
        else if (model.IsCircleEventFlg)
        {
            _circleEventInfo.CircleEventInfoInit(model);
        }
    }
}
