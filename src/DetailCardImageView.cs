/*
 * Shows a card's detail art together with its limit-break badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailCardImageView : MonoBehaviour
{
    [SerializeField] private Image _cardImage;
    [SerializeField] private Image _limitBreakImage;

    public IEnumerator setCardImage(int cardId, int limitBreakCount)
    {
        var result = CardAssetBundleManager.getCardDetailSprite(cardId);

        var sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        // The sprite is matched by a name padded to two digits, so 3 becomes "LimitBreak03". If no
        // sprite matches, the badge is left empty.
        _limitBreakImage.sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("LimitBreak" + limitBreakCount.ToString().PadLeft(2, '0')));

        _cardImage.sprite = result;
        // Yields once so the method can run as a coroutine.
        yield return true;
    }
}
