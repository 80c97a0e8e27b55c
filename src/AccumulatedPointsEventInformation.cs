using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The event's own art on the event top page: logo, background and character, from the event's
/// asset bundle.
/// </summary>
public class AccumulatedPointsEventInformation : MonoBehaviour
{
    [SerializeField]
    private Image _logo;
    [SerializeField]
    private Image _bg;
    [SerializeField]
    private Image _character;

    /// <summary>
    /// The bundle must have been loaded for this event before this runs.
    /// </summary>
    public void set(AccumulatedPointsEventModel model, EventAssetBundleManager eventAssetBundleManager)
    {
        _logo.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.logo);
        _bg.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.bg);
        _character.sprite = eventAssetBundleManager.getSprite(EventAssetBundleManager.SpriteType.character);
    }
}
