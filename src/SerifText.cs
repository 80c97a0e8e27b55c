/*
 * Sets the text of a single line label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SerifText : MonoBehaviour
{
    [SerializeField] private Text _text;
    public string _SetText { set { _text.text = value; } }
}
