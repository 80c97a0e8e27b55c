using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of an exchange material, taken from the item asset bundle by the material's item ID.
/// </summary>
public class ExchangeItemMaterialIcon : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    public void set(ExchangeMaterialInformationModel model)
    {
        _icon.sprite = ItemAssetBundleManager.getSprite(model._id);
    }
}
