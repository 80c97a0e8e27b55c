/*
 * Fills one reward tile from a CreateResultGetItemModel, choosing by its send type between two
 * layouts. An item gets its icon plus an optional count drawn as digit sprites; a card gets its
 * thumbnail plus a frame chosen by element and rarity. ItemListResult instantiates one tile prefab
 * per model and calls create once, after which the model stays readable through _model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateResultGetItem : MonoBehaviour 
{
    [SerializeField]
    private Image _thumbnail;

    [SerializeField]
    private Image _frame;
    
    [SerializeField]
    private List<GameObject> _fontList;

    /// <summary>
    /// Set by create. ItemListResult keeps the tile components, so callers can read back which
    /// model each tile shows.
    /// </summary>
    public CreateResultGetItemModel _model { get; private set; }
    
    public void create(CreateResultGetItemModel model) 
    {
        this._model = model;
        // Send types other than ITEM and CARD match no case, so the tile keeps the sprites and
        // font slots the prefab was built with.
        CreateResultGetItemModel.SendType sendType = this._model._type;
        switch(sendType) {
            case CreateResultGetItemModel.SendType.ITEM:
                //アイコン取得
                this._thumbnail.sprite = ItemAssetBundleManager.getSprite(model._id , ItemAssetBundleManager.ThumbnailType.Default ); //アイコン取得
                
                //フレーム非表示
                this._frame.enabled = false;
                
                //個数表示フォント登録
                string imagePath = ItemModel.getItemIconFontPath(this._model._mainCategory, this._model._subCategory);
                // The count is split into its decimal digits and each digit is drawn as a separate
                // sprite. For example, 12 becomes '1' and '2', so font slot 0 gets the sprite
                // named imagePath + "1" and slot 1 gets imagePath + "2".
                char[] getItemNumArray = this._model._num.ToString().ToCharArray();
                // A count of 1 or less shows no number at all and hides every font slot.
                if (this._model._num > 1) {
                    int fontListCounter = 0;
                    Sprite[] fontSprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.ITEM_ICON_FONT_PATH);
                    
                    foreach (var chara in getItemNumArray) {
                        int tmpNum = int.Parse(chara.ToString());
                        this._fontList[fontListCounter].SetActive(true);
                        // Array.Find returns null when no sprite in the atlas has the matching
                        // name, which leaves that slot's Image without a sprite.
                        this._fontList[fontListCounter].GetComponent<Image>().sprite = Array.Find(fontSprites, tmpSprite => tmpSprite.name.Equals(imagePath + tmpNum.ToString()));
                        fontListCounter++;
                    }
                } else {
                    for(int i = 0; i < this._fontList.Count; i++) {
                        this._fontList[i].SetActive(false);
                    }
                }
                break;
            case CreateResultGetItemModel.SendType.CARD:
                //アイコン取得
                Sprite[] frameSprites  = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
                this._thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(this._model._id); //アイコン取得
                
                Dictionary<string, object> cardMasterData = CacheMasterDataManager.getCardMasterByPrimaryKey(this._model._id);
                int rarity = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Thumbnail.ThumbnailMaster.RARITY);
                int element = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Thumbnail.ThumbnailMaster.ELEMENT);
                // The frame sprite is looked up by a name built from the card's element type, an
                // underscore, then its rarity, both read from the cached card master row for this
                // id.
                this._frame.sprite = Array.Find(frameSprites, sprite => sprite.name.Equals(CardElement.getElementType(element).ToString() + "_" + CreateThumbnailNodeController.getRarity(rarity).ToString()));
                // Cards never show a count, so all font slots are hidden.
                for(int i = 0; i < this._fontList.Count; i++) {
                    this._fontList[i].SetActive(false);
                }
                break;
        }

    }
}
