/*
 * Reads and writes the value label's displayed text through one string property, passing the
 * string through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateLevelObject : MonoBehaviour
{
    [SerializeField] Text _itemText;

    [SerializeField] Text _valueText;

    [SerializeField] Slider _valueSlider;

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
