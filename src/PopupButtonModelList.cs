using System.Collections.Generic;

/// <summary>
/// The buttons of one popup mode: the mode key that openAnimetion names, the title, and the footer
/// and header buttons in display order.
/// </summary>
public class PopupButtonModelList
{
	public string _key { get; private set; }

	public string _title { get; private set; }

	public List<PopupButtonModel> _footerModel { get; private set; }

	/// <summary>
	/// Null when the popup has no header buttons.
	/// </summary>
	public List<PopupButtonModel> _headerModel { get; private set; }

	/// <summary>
	/// The text shown under the title; null when the mode has none.
	/// </summary>
	public string _message { get; private set; }

	public void setModel(string key, string title, List<PopupButtonModel> footerModel, List<PopupButtonModel> headerModel = null, string message = null)
	{
		_key = key;
		_title = title;
		_footerModel = footerModel;
		_headerModel = headerModel;
		_message = message;
	}
}
