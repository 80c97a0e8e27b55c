/*
 * Shows another player's card with the lock and new marks hidden; nothing sets protection, and the
 * status text shows the card's Level. The status area stays visible unless the card is flagged
 * secret. In that case the unknown thumbnail and unset frame replace the card, and the status and
 * limit-break marks are hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreateThumbnailOthersPlayerNode : CreateThumbnailNode {
    public CreateThumbnailOthersPlayerNode()
    {
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    protected override void drawType()
    {
        _keyLock.gameObject.SetActive(false);
        _newImage.gameObject.SetActive(false);
    }
    
    protected override void changeProtection()
    {
    }

    protected override void setImage()
    {
        // フレームの画像を差し替える
        Sprite[] loadThumbnailSprite = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        if (_model.getThumbnailFlg(ThumbnailFlg.IsSecret))
        {
            _thumbnail.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNKNOWN_THUMBNAIL));
            _frame.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
            _objStatus.gameObject.SetActive(false);
            _limitBreak.gameObject.SetActive(false);
        }
        else
        {
            _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
            this.changeFrame();
        }
    }

    protected override void changeStatusText()
    {
        this.changeStatusText(ThumbnailSortType.Level);
    }
}
