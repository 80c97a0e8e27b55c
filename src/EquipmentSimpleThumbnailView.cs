/*
 * Shows a simple equipment thumbnail. An id of 0 puts in the default thumbnail and frame and hides
 * the limit-break image. Any other id takes its thumbnail from the equipment asset bundles, a
 * frame chosen by the rarity's frame class, and a limit-break sprite for the given count measured
 * against the card maximum.
 */
using Torrenia.Fc;
using Torrenia.Fc.Card;
using Torrenia.Fc.Thumbnail;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装備の簡易サムネイル表示
/// </summary>
public class EquipmentSimpleThumbnailView : MonoBehaviour
{
    [SerializeField]
    private Image ThumbnailImage = null;
    [SerializeField]
    private Image Flame = null;

    [SerializeField]
    private Sprite defaultThumbnail = null;
    [SerializeField]
    private Sprite defaultFrame = null;

    [SerializeField]
    private Image limitBreakObj = null;

    private Sprite[] frameSprites;

    /// <summary>
    /// The work runs as a coroutine on this object, so the object must be active when Initialize is
    /// called.
    /// </summary>
    public void Initialize(int id, string url, int rarity, int limitBreakCount = 0)
    {
        StartCoroutine(SetFrame(id, url, rarity, limitBreakCount));
    }

    private IEnumerator SetFrame(int id, string url, int rarity, int limitBreakCount)
    {
        ThumbnailSpriteManager manager = CommonObject.Instance._ThumbnailSpriteManager;

        // Only an id of exactly 0 gets the default sprites; every other id, negative ones
        // included, goes to the asset lookups.
        if (id == 0)
        {
            ThumbnailImage.sprite = defaultThumbnail;
            Flame.sprite = defaultFrame;

            limitBreakObj.gameObject.SetActive(false);
            yield return true;
        }
        else
        {
            ThumbnailImage.sprite = EquipmentAssetBundleManager.getCardThumbnailSprite(id);
            Flame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(RarityInfo.getThumbnailFrameRarity(rarity));

            // Both the count and Defs.CARD_LIMITBREAK_MAX_COUNT are passed to the sprite manager,
            // which chooses the sprite from them.
            limitBreakObj.sprite = manager.getLimitBreakSprite(limitBreakCount, Defs.CARD_LIMITBREAK_MAX_COUNT);
            limitBreakObj.gameObject.SetActive(true);
        }
    }
}
