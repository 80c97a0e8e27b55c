/*
 * Exposes one UI Text label's content as a string property that reads and writes the text
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateDescriptionText : MonoBehaviour
{
    [SerializeField] Text _valueText;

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
