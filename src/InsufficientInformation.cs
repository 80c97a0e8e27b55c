/*
 * Lists the player's holdings of each material an exchange item needs, using up to two
 * InsufficientItem slots. set stores the model and calls updateView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Torrenia.Fc.ExchangeShop;

public class InsufficientInformation : MonoBehaviour
{
    [SerializeField]
    private List<InsufficientItem> _insufficientItemList;

    private ExchangeItemModel _model;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set(ExchangeItemModel model)
    {
        _model = model;

        updateView();
    }

    public void updateView()
    {
        int tmpcount = 0;

        // 初期化
        foreach(InsufficientItem tmpItem in _insufficientItemList)
        {
            tmpItem.gameObject.SetActive(false);
        }

        // InsufficientItem.set reactivates each slot it fills, and the loop stops after two.
        foreach (ExchangeItemMaterialModel model in _model._materialModelList)
        {
            _insufficientItemList[tmpcount].set(model);
            tmpcount++;

            if (tmpcount >= 2)
            {
                break;
            }
        }
            

    }
}
