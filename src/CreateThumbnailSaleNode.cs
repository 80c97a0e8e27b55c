/*
 * Thumbnail for selling cards. It keeps the base layout but protects any card that is in use or
 * locked, so taps on those cards go to the protected action lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreateThumbnailSaleNode : CreateThumbnailNode
{
    public CreateThumbnailSaleNode()
    {
    }
    
    void Start () {
	
	}
	
	void Update () {
	
	}

    protected override void drawType()
    {
       
    }

    protected override void changeProtection()
    {
        // カードが使用されている場合、プロテクトを張る
        _SetProtection = _model.getThumbnailFlg(ThumbnailFlg.UseFlg) || _model.getThumbnailFlg(ThumbnailFlg.LockFlg);
    }

    protected override void setImage()
    {
        _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
        this.changeFrame();
    }
}
