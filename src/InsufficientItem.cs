/*
 * One row showing how many of a material the player holds. set activates the row and reads the
 * count by material id each time; _thumbnail and _name are not written here.
 */
using UnityEngine;
using UnityEngine.UI;

using Torrenia.Fc.ExchangeShop;

public class InsufficientItem : MonoBehaviour
{
    [SerializeField]
    private Image _thumbnail;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _num;

    private ExchangeItemMaterialModel _model;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set(ExchangeItemMaterialModel model)
    {
        _model = model;

        gameObject.SetActive(true);

        _num.text = ExchangeInformation.getMaterialInformation (_model._id)._num.ToString();
    }
}
