/*
 * Exposes two UI Text labels, an item and a value, as string properties whose getters and setters
 * read and write each label's text directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateDefaultText : MonoBehaviour
{
    [SerializeField] Text _itemText;
    [SerializeField] Text _valueText;

    public string _SetItem
    {
        get
        {
            return _itemText.text;
        }
        set
        {
            _itemText.text = value;
        }
    }

    public string _SetValue
    {
        get
        {
            return _valueText.text;
        }
        set
        {
            _valueText.text = value;
        }
    }
}
