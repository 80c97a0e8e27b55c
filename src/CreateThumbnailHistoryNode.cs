/*
 * Draws a card thumbnail for battle history. When the secret flag is set, the card is hidden
 * behind the UNKNOWN_THUMBNAIL sprite and the UNSET_THUMBNAIL_FRAME frame. The class keeps the
 * inherited drawType and changeProtection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailHistoryNode : CreateThumbnailNode
{
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	protected override void setImage ()
	{
		Sprite[] iconSprites = Resources.LoadAll<Sprite> (DefsClient.AtlasPaths.THUMBNAIL_PATH);
		
		if (_model.getThumbnailFlg (ThumbnailFlg.IsSecret)) {
            //文字が秘匿中のサムネイル
            _thumbnail.sprite = Array.Find(iconSprites, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNKNOWN_THUMBNAIL));
			_frame.sprite = Array.Find (iconSprites, sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
			
			//経験値非表示
			_objStatus.gameObject.SetActive(false);
			// The secret branch hides the status and limit-break overlays, and the other branch
			// does not turn them back on.
			_limitBreak.gameObject.SetActive (false);
		} else {
	        _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
			//レアリティによるフレームの切り替え
			changeFrame ();
		}
	}
}
