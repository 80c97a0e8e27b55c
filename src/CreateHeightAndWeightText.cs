/*
 * Exposes height and weight UI Text labels as two string properties; each getter and setter reads
 * or writes its label's text with no formatting.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateHeightAndWeightText : MonoBehaviour
{
    [SerializeField] Text _heightText;
    [SerializeField] Text _weightText;

    public string _SetHeight
    {
        get
        {
            return _heightText.text;
        }
        set
        {
            _heightText.text = value;
        }
    }

    public string _SetWeight
    {
        get
        {
            return _weightText.text;
        }
        set
        {
            _weightText.text = value;
        }
    }
}
