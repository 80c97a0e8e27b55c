/*
 * Draws a card thumbnail for a collection book with every status overlay hidden. If the card has
 * been obtained, its art and rarity frame are shown. Otherwise the UNKNOWN_THUMBNAIL sprite and
 * the UNSET_THUMBNAIL_FRAME frame stand in. Protection is not changed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailBookNode : CreateThumbnailNode
{
	// Use this for initialization
	void Start ()
	{
	}

 
	// Update is called once per frame
	void Update ()
	{
	}

	protected override void drawType ()
	{
		_keyLock.gameObject.SetActive (false);
		_limitBreak.gameObject.SetActive (false);
		_objStatus.gameObject.SetActive (false);
		_newImage.gameObject.SetActive (false);
	}

	protected override void changeProtection ()
	{
	}

	protected override void setImage ()
	{
		// Sprites are looked up by name in this atlas, and Array.Find gives null when no sprite
		// has that name.
		Sprite[] iconSprites = Resources.LoadAll<Sprite> (DefsClient.AtlasPaths.THUMBNAIL_PATH);
		
		if (_model.getThumbnailFlg (ThumbnailFlg.GetFlg)) {
			_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId (ThumbnailId.CardId));
			//背景画像
			changeFrame ();
		} else {
			//不明の時はフレームと画像を不明のものを表示する
			_thumbnail.sprite = Array.Find (iconSprites, sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.UNKNOWN_THUMBNAIL));
			_frame.sprite = Array.Find (iconSprites, sprite => sprite.name.Equals (DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
		}
	}
}
