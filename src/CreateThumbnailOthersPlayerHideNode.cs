/*
 * Shows another player's card with most marks hidden. drawType removes the lock, new mark and
 * status area, nothing sets protection, and the status text is built from the Level sort value. A
 * card flagged secret gets the unknown thumbnail and unset frame, and its status and limit-break
 * marks are hidden. Otherwise the normal card sprite and frame are used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreateThumbnailOthersPlayerHideNode : CreateThumbnailNode {
    public CreateThumbnailOthersPlayerHideNode()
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

        _objStatus.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Empty, so nothing in this node sets protection from the model.
    /// </summary>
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
