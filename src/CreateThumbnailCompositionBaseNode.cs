/*
 * Draws a card thumbnail for the base slot of composition. The key lock, status and new overlays
 * are hidden, the limit-break overlay is left as it is, and the art and frame come from the card
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailCompositionBaseNode : CreateThumbnailNode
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
		
		_objStatus.gameObject.SetActive (false);
		_newImage.gameObject.SetActive (false);
	}

	protected override void changeProtection ()
	{
	}

	protected override void setImage ()
	{
		_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId (ThumbnailId.CardId));
		//背景画像
		changeFrame ();
	}
}
