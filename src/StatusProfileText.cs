/*
 * Writes preformatted height and weight strings into their profile labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusProfileText : MonoBehaviour
{
    [SerializeField] private Text _height;
    [SerializeField] private Text _weight;
    public string _SetHeight { set { _height.text = value; } }
    public string _SetWeight { set { _weight.text = value; } }
}
