/*
 * Sets the text of a single description label.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionText : MonoBehaviour
{
    [SerializeField] private Text _text;
    public string _SetText { set { _text.text = value; } }
}
