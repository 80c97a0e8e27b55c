using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's balance of each material of an exchange item, before and after exchanging it
/// count times. Slots beyond the item's materials are hidden.
/// </summary>
public class AfterExchangeInformation : MonoBehaviour
{
    [SerializeField]
    private List<AfterExchangeItem> _afterExchangeItemList;

    private int _materialCount;

    public void set(ExchangeItemModel model, int count)
    {
        _materialCount = 0;
        foreach (ExchangeItemMaterialModel material in model._materialModelList)
        {
            if (_materialCount >= _afterExchangeItemList.Count)
            {
                break;
            }
            _afterExchangeItemList[_materialCount].set(material, count);
            _materialCount++;
        }
        for (int i = _materialCount; _afterExchangeItemList.Count > i; i++)
        {
            _afterExchangeItemList[i].gameObject.SetActive(false);
        }
    }

    public void updateView(int count)
    {
        for (int i = 0; _materialCount > i; i++)
        {
            _afterExchangeItemList[i].changeView(count);
        }
    }
}
