/*
 * Exposes attack and speed UI Text labels as two string properties, each getter and setter passing
 * straight through to its label's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateStatusText : MonoBehaviour
{
    [SerializeField] Text _attackText;

    [SerializeField] Text _speedText;

    public string _SetAttack
    {
        get
        {
            return _attackText.text;
        }
        set
        {
            _attackText.text = value;
        }
    }

    public string _SetSpeed
    {
        get
        {
            return _speedText.text;
        }
        set
        {
            _speedText.text = value;
        }
    }
}
