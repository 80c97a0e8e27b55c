/*
 * Sets the text of two labels, one for the item and one for its value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultText : MonoBehaviour
{
    [SerializeField] private Text _itemText;
    [SerializeField] private Text _text;
    public string _SetText { set { _text.text = value; } }
    public string _SetItemText { set { _itemText.text = value; } }
}
