using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup with the purchase description text: its own open button shows it, the close button
/// hides it. Prepare sets the text the store gives.
/// </summary>
public class DescriptionPopupView : MonoBehaviour
{
    [SerializeField] private Button _openButton;
    [SerializeField] private Button _closeButton;
    [SerializeField] private GameObject _popup;
    [SerializeField] private Text _descriptionText;

    public void Initialize()
    {
        // The events are replaced rather than added to, so a second Initialize does not stack
        // listeners.
        _openButton.onClick = new Button.ButtonClickedEvent();
        _openButton.onClick.AddListener(() => _popup.SetActive(true));
        _closeButton.onClick = new Button.ButtonClickedEvent();
        _closeButton.onClick.AddListener(() => _popup.SetActive(false));
        _popup.SetActive(false);
    }

    public void Prepare(string description)
    {
        _descriptionText.text = description;
    }
}
