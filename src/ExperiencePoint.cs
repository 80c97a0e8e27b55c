/*
 * Shows one float twice: as its ToString text in a label and as a Slider's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperiencePoint : MonoBehaviour
{
	[SerializeField]
	private Text _text;
	[SerializeField]
	private Slider _slider;

	public void setExperiencePoint(float value)
	{
		_text.text = value.ToString();
		_slider.value = value;
	}
}
