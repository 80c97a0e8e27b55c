/*
 * Fills one got-item row: an item shows its sprite, a card hides the sprite and builds a thumbnail
 * node instead, and setNumText sets the count label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DefsJsonKey;

public class QuestItemBase : MonoBehaviour {


    [SerializeField]
    private GameObject _createThumbnailNodeObj;

    [SerializeField]
    private Image _itemImage;
    [SerializeField]
    private Text _numText;
    [SerializeField]
    private CreateThumbnailNode _createThumbnailNode;
    
    public void create(Defs.QuestGetItemTypeEnum type, int id)
    {
        if(type == Defs.QuestGetItemTypeEnum.I)
        {
            _createThumbnailNodeObj.SetActive(false);
            _itemImage.sprite = ItemAssetBundleManager.getSprite(id, ItemAssetBundleManager.ThumbnailType.Default);

        }else if(type == Defs.QuestGetItemTypeEnum.C)
        {
            _itemImage.enabled = false;
            _createThumbnailNodeObj.SetActive(true);

            CreateThumbnailNodeModel m = new CreateThumbnailNodeModel();
            m.DeSerialize(createCardJson(id));

            _createThumbnailNode.create(m, null);
        }
    
    }

    /// <summary>
    /// Wraps the id as a one-card entry under USER_CARD_LIST so CreateThumbnailNodeModel can
    /// deserialize it; id 12 gives { USER_CARD_LIST: { CARD_ID: 12 } }.
    /// </summary>
    private Dictionary<string, object> createCardJson(int id)
    {
        Dictionary<string, object> card =          
            new Dictionary<string, object>{
                  { Thumbnail.CARD_ID, id },
            };

        return new Dictionary<string, object>{
            { Thumbnail.USER_CARD_LIST, card },
        };
    }


    public void setNumText(string value = "")
    {
        _numText.text = value;
    }
}
