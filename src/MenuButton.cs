using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One button of the Card scene's menus: shows its label and runs its action when pressed.
/// </summary>
public class MenuButton : MonoBehaviour {
	[SerializeField]
	private Button _button;
	[SerializeField]
	private Text _text;

	public void set(string text, UnityAction action)
	{
		_text.text = text;
		_button.onClick.AddListener(action);
	}
}
