/*
 * Sets the sprite and rarity frame of one material thumbnail in the composition animation, either
 * for a card from its model or for equipment by ID. Both paths enable the renderers and expect the
 * thumbnail sprites to be loaded before the call.
 */
using Torrenia.Fc;
using Torrenia.Fc.Card;
using Torrenia.Fc.Master;
using UnityEngine;

/**
 * 素材のアニメーションクラス
 *
 * @class
 * @extends {MonoBehaviour}
 */
public class CardCompositionAnimMaterialThumbnail : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _thumbnail;
    [SerializeField] private SpriteRenderer _frame;

    //! モデル
    private CardCompositionMaterialModel _model;

    /**
     * サムネイル画像を設定する
     *
     * @param {CardCompositionMaterialModel} model
     */
    public void setSprite(CardCompositionMaterialModel model)
    {
        _model = model;

        _thumbnail.enabled = true;
        _frame.enabled     = true;

        _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite( _model._cardId );

        // Loads the whole thumbnail atlas on every call, and when no sprite name matches,
        // Array.Find returns null and the frame is left empty.
        Sprite[] spriteList = Resources.LoadAll< Sprite >( DefsClient.AtlasPaths.THUMBNAIL_PATH );
        if ( !CardElement.isCompositionDxMaterialElement( ( int )_model._element ) ) {
            // The frame name is the element type, an underscore and the rarity number, so element
            // type E with rarity 3 looks for E_3.
            _frame.sprite = System.Array.Find( spriteList, sprite => sprite.name.Equals( CardElement.getElementType( ( int )_model._element )+ "_" + CardMasterModel.getThumbnailFrameRarityToInt( _model._rarity ).ToString() ) );
        } else {
            // Materials of the Dx element use the single Deluxe frame whatever their rarity.
            _frame.sprite = System.Array.Find( spriteList, sprite => sprite.name.Equals( "Deluxe" ) );
        }
    }

    /**
     * サムネイル画像を設定する
     *
     * @param {int} 武器・防具のID
     */
    public void setEquipSprite( int id ) {

        _thumbnail.enabled = true;
        _frame.enabled = true;
        _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getEquipThumbnailSprite( id );

        var json = CacheMasterDataManager.getEquipmentMasterByPrimaryKey( id );
        // The master's rarity value is mapped to a frame rarity, which then selects the equipment
        // frame sprite.
        RarityInfo.CardRarity rarity = RarityInfo.getThumbnailFrameRarity( JsonObject.GetIntegerForKey( json, "rarity" ) );
        _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite( rarity );
    }
}
