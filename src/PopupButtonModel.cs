using UnityEngine.Events;

/// <summary>
/// One popup button: its label, the name of its sprite in the common atlas, and its tap action.
/// </summary>
public class PopupButtonModel
{
	public PopupButtonModel(string model, string spriteName, UnityAction callback)
	{
		_model = model;
		_spriteName = spriteName;
		_callback = callback;
	}

	public string _model { get; private set; }

	public string _spriteName { get; private set; }

	public UnityAction _callback { get; private set; }
}
