/*
 * Keeps one list row per distinct got item or card, plus a running total per id. addData stores
 * the type and id in fields that every helper then reads, so the helpers only give correct results
 * right after addData has set them. The first call for an id adds a zero total and instantiates a
 * row named from the type and id. Every call then adds the count and rewrites that row's label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestItemList : SingletonMonoBehaviour<QuestItemList> {
   
    [SerializeField]
    private GameObject _getItemBase;

    [SerializeField]
    private GameObject _itemListField;

    [SerializeField]
    private Text _itemNum;


    private Defs.QuestGetItemTypeEnum _getItemType;
    private int _id;

    /// <summary>
    /// Separate totals for items and cards, so item 5 and card 5 never share a count.
    /// </summary>
    private Dictionary<int, int> _itemNumIdKeys = new Dictionary<int, int>();
    private Dictionary<int, int> _cardNumIdKeys = new Dictionary<int, int>();

    private List<GameObject> _getList = new List<GameObject>();


    public void addData(Defs.QuestGetItemTypeEnum type, int id, int num)
    {
        _getItemType = type;
        _id = id;
            
        if (_getItemType != Defs.QuestGetItemTypeEnum.NONE)
        {
            if (!isIdKeys())
            {
                setInitNum();
                createView();
            }
            // Example: addData(I, 5, 3) creates row I_5 and shows 3; a later addData(I, 5, 2)
            // finds the key, adds 2 and shows 5.
            addNum(num);
            setItemNum();
        }

    }

    private bool _isItem
    {
        get
        {
            return (_getItemType == Defs.QuestGetItemTypeEnum.I);
        }
    }

    private bool _isCard
    {
        get
        {
            return (_getItemType == Defs.QuestGetItemTypeEnum.C);
        }
    }


    private bool isIdKeys()
    {
        if (_isItem)
        {
            return _itemNumIdKeys.ContainsKey(_id);
        }
        else if (_isCard)
        {
            return _cardNumIdKeys.ContainsKey(_id);
        }

        return false;
    }

    private void setInitNum()
    {
        if (_isItem)
        {
            _itemNumIdKeys.Add(_id, 0);
        }
        else if (_isCard)
        {
            _cardNumIdKeys.Add(_id, 0);
        }
    }

    private void addNum(int num)
    {
        // Zero or negative counts are ignored, yet the row is still created and shows the current
        // total.
        if (num > 0)
        {
            if (_isItem)
            {
                _itemNumIdKeys[_id] += num;

            }
            else if (_isCard)
            {
                _cardNumIdKeys[_id] += num;
            }
        }
    }

    private string getName()
    {
        // Enum name plus id, such as C_12; setItemNum finds rows by this exact name.
        return (_getItemType != Defs.QuestGetItemTypeEnum.NONE) ? _getItemType.ToString() + "_" + _id.ToString() : string.Empty;
    }

    private int getNum()
    {
        var num = 0;
        if (isIdKeys())
        {
            if (_isItem)
            {
                num = _itemNumIdKeys[_id];
            }
            else if (_isCard)
            {
                num = _cardNumIdKeys[_id];
            }
        }

        return num;
    }


    private void createView()
    {
        GameObject item = Instantiate(_getItemBase , Vector3.zero, Quaternion.identity) as GameObject;
        item.name = getName();
        item.GetComponent<RectTransform>().SetParent(_itemListField.transform, false);
        item.GetComponent<QuestItemBase>().create(_getItemType, _id);
        _getList.Add(item);

    }

    private void setItemNum()
    {
        var name = getName();
        foreach (var item in _getList)
        {
            if (name == item.name)
            {
                item.GetComponent<QuestItemBase>().setNumText(getNum().ToString());
                // Rows are created only for a new key, so each name appears once and the first
                // match is the row to update.
                break;
            }
        }
    }



}
