/*
 * Builds the reward item list by instantiating one tile prefab per model under _viewPosition. Each
 * tile's CreateResultGetItem component is kept in _getItemList.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemListResult : MonoBehaviour 
{
    [SerializeField]
    private Transform _viewPosition;

    [SerializeField]
    private GameObject _prefab;

    public List<CreateResultGetItem> _getItemList { get; private set; }

    public void create(List<CreateResultGetItemModel> modelList) {
        //アイテム追加
        this._getItemList = new List<CreateResultGetItem>();
        foreach (CreateResultGetItemModel model in modelList) {
            GameObject getRewardItem = Instantiate(this._prefab) as GameObject;
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            getRewardItem.GetComponent<RectTransform>().SetParent(this._viewPosition, false);
            getRewardItem.GetComponent<CreateResultGetItem>().create(model);
            this._getItemList.Add(getRewardItem.GetComponent<CreateResultGetItem>());
        }
    }
}
