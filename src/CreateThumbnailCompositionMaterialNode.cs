/*
 * Draws a card thumbnail for choosing composition material and leaves all overlays untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailCompositionMaterialNode : CreateThumbnailNode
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
	}

	protected override void changeProtection ()
	{
        // A card is protected when either flag is set, so a card that is in use but unlocked is
        // still protected.
        _SetProtection = _model.getThumbnailFlg(ThumbnailFlg.UseFlg) || _model.getThumbnailFlg(ThumbnailFlg.LockFlg);
	}

	protected override void setImage ()
	{
		_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
		//背景画像
		changeFrame ();
	}
	
}
