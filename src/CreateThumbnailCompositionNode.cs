/*
 * Draws a card thumbnail for composition. The card is marked protected when its element is not one
 * that CardElement accepts as a composition base. Protection is set in drawType, and
 * changeProtection does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailCompositionNode : CreateThumbnailNode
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
		_SetProtection = !CardElement.isCompositionBaseElement(_model.getThumbnailStatus(ThumbnailStatus.Element));
	}

	protected override void changeProtection ()
	{
	}

	protected override void setImage ()
	{
		_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
		//背景画像
		changeFrame ();
	}

}
