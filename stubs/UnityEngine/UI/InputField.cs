// Stand-in for Unity's UnityEngine.UI.InputField: setting text to a new value fires onValueChanged and shows it in the
// Text it writes to (textComponent), as the scene wired it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[System.Serializable]
		public class OnChangeEvent : UnityEvent<string> { }
		[System.Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		string m_Text = "";

		[SerializeField]
		Text m_TextComponent;

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
					return;
				m_Text = value;
				if (m_TextComponent != null) m_TextComponent.text = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
