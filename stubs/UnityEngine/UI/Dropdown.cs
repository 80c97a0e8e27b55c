// Stand-in for Unity's UnityEngine.UI.Dropdown: a list of options, the chosen index (a change fires
// onValueChanged) and the caption showing the chosen option's text.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		[System.Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[System.Serializable]
		public class OptionData
		{
			public string text { get; set; }

			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}

		[SerializeField] RectTransform m_Template;
		[SerializeField] Text m_CaptionText;
		int m_Value;

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public RectTransform template { get { return m_Template; } set { m_Template = value; } }
		public Text captionText { get { return m_CaptionText; } set { m_CaptionText = value; } }

		public int value
		{
			get { return m_Value; }
			set
			{
				if (m_Value == value || options.Count == 0)
					return;
				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			if (m_CaptionText != null)
				m_CaptionText.text = m_Value < options.Count ? options[m_Value].text : "";
		}

		public void AddOptions(List<OptionData> options)
		{
			this.options.AddRange(options);
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}
	}
}
