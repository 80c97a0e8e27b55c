/*
 * Shows a material's icon and how many the player holds. set stores the model, refreshes the view
 * and then activates the object. Counts above _MaxMaterialNum are shown as that cap.
 */
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.ExchangeShop;

public class ExchangeMaterialInformation : MonoBehaviour
{
    [SerializeField]
    private ExchangeItemMaterialIcon _exchangeItemMaterialIcon;

    [SerializeField]
    private Text _value;

    private ExchangeMaterialInformationModel _model;

    private static readonly int _MaxMaterialNum = 999999;   // 表示するマテリアル数の最大 (桁数制限)

    public void set(ExchangeMaterialInformationModel model)
    {
        _model = model;

        updateView();
        gameObject.SetActive(true);
    }

    public void updateView()
    {
        _exchangeItemMaterialIcon.set(_model);

        // Holding 1234567 shows "999999"; the stored count itself is not changed.
        if(_model._num > _MaxMaterialNum)
        {
            _value.text = _MaxMaterialNum.ToString();
        }
        else
        {
            _value.text = _model._num.ToString();
        }
    }
}
