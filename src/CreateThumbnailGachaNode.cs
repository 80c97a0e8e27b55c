/*
 * Draws a thumbnail for gacha results. When an equipment id is present it shows equipment art and
 * an equipment rarity frame; otherwise it shows card art with changeFrame. The key lock,
 * limit-break and status overlays are hidden, and the new overlay keeps its current state.
 */
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateThumbnailGachaNode : CreateThumbnailNode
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
	}

	protected override void changeProtection ()
	{
	}

	protected override void setImage ()
	{
		//装備者カードが0以上なら
		if (_model.getThumbnailId (ThumbnailId.EquipmentId) > 0) {
			// Only a positive equipment id reaches this branch; zero or a negative id falls back
			// to the card art.
			_thumbnail.sprite = EquipmentAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId (ThumbnailId.EquipmentId));
			
			//レアリティによるフレームの切り替え
      		Torrenia.Fc.Card.RarityInfo.CardRarity rarity = Torrenia.Fc.Card.RarityInfo.getThumbnailFrameRarity (_model.getThumbnailStatus (ThumbnailStatus.EquipmentRarity));
            // Here the frame comes from the rarity mapped by getThumbnailFrameRarity, not from
            // changeFrame.
            _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(rarity);
		} else {
			_thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
			//レアリティによるフレームの切り替え
			changeFrame ();
		}
	}
}
