/*
 * A CreateThumbnailNode variant for the evolved-card slot. drawType hides the lock, status and
 * new-marker objects, changeProtection does nothing, and setImage shows either the unset
 * placeholder or the card thumbnail.
 */
using System;
using UnityEngine;

/// <summary>
/// 各進化処理の進化後のサムネイルを表示する
/// </summary>
public class CreateThumbnailEvolutionViewNode : CreateThumbnailNode
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void drawType()
    {
        _keyLock.gameObject.SetActive(false);
        _objStatus.gameObject.SetActive(false);
        _newImage.gameObject.SetActive(false);
    }

    protected override void changeProtection()
    {
    }

    protected override void setImage()
    {
        var thumbnails = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        // A user card id of zero or below counts as no card: placeholder thumbnail and frame, with
        // the limit-break icon hidden.
        if (_model.getThumbnailId(ThumbnailId.UserCardId) <= 0)
        {
            _thumbnail.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.NOSETTINGS_THUMBNAIL));
            _frame.sprite = Array.Find(thumbnails, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
            _limitBreak.gameObject.SetActive(false);
        }
        else
        {
            // The thumbnail is looked up by card id rather than user card id; changeFrame then
            // sets the frame.
            _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
            changeFrame();
        }
    }
}
