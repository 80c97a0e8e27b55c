/*
 * Shows a material's name and how many the player holds before and after an exchange of a given
 * number of items. set stores the material and looks up the player's holdings by the material's
 * id, then calls changeView, which can be called again whenever the count changes.
 */
using UnityEngine;
using UnityEngine.UI;

using Torrenia.Fc.ExchangeShop;

public class AfterExchangeItem : MonoBehaviour
{

    [SerializeField]
    private Text _name;

    [SerializeField]
    private Text _value;

    private ExchangeItemMaterialModel _materialModel;

    private ExchangeMaterialInformationModel _exchangeMaterialInformationModel;  // 交換で使用するマテリアルの所持マテリアル 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set(ExchangeItemMaterialModel model, int count)
    {
        gameObject.SetActive(true);

        _materialModel = model;

        _exchangeMaterialInformationModel = ExchangeInformation.getMaterialInformation(model._id);

        changeView(count);
    }

    public void changeView(int count)
    {
        _name.text = _exchangeMaterialInformationModel._name;
        // The amount after exchange is holdings minus price times count: holding 100 at price 15
        // with count 3 shows "100 → 55". A cost above the holdings shows a negative number.
        _value.text = _exchangeMaterialInformationModel._num.ToString() + " → " + (_exchangeMaterialInformationModel._num - _materialModel._price * count).ToString();
    }
}
