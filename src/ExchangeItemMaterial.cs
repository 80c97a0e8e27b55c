using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One material cost of an exchange item: the material's icon and its price for one exchange.
/// </summary>
public class ExchangeItemMaterial : MonoBehaviour
{
    [SerializeField]
    private ExchangeItemMaterialIcon _icon;

    [SerializeField]
    private Text _price;

    public void set(ExchangeItemMaterialModel model)
    {
        gameObject.SetActive(true);

        // A material the player has none of is missing from the held list, and keeps the old icon.
        ExchangeMaterialInformationModel information = ExchangeInformation.getMaterialInformation(model._id);
        if (information != null)
        {
            _icon.set(information);
        }
        _price.text = model._price.ToString();
    }
}
