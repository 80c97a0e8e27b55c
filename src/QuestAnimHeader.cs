/*
 * Holds the quest header's sliders, texts and gauge containers and exposes a setter or getter for
 * each. QuestAnim writes gauge fractions and current/max strings through the setters. It passes
 * the containers from the getters to its gauge animation coroutine, which finds a child Slider and
 * Text inside them.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestAnimHeader : MonoBehaviour
{
	[SerializeField]
	private Slider _gaugeStamina;
	[SerializeField]
	private Text _staminaText;

	[SerializeField]
	private Slider _gaugeExp;
	[SerializeField]
	private Text _expText;

	[SerializeField]
	private Slider _gaugeDegree;
	[SerializeField]
	private Text _degreeText;

	[SerializeField]
	private Text _moneyText;

	[SerializeField]
	private Text _gachaPointText;

	/// <summary>
	/// Containers whose child Slider and Text are animated step by step by QuestAnim.
	/// </summary>
	[SerializeField]
	private GameObject _staminaObject;
	[SerializeField]
	private GameObject _degreeObject;
	[SerializeField]
	private GameObject _expObject;

	public void SetGaugeStamina(float stamina)
	{

		_gaugeStamina.value = stamina;
	}
	public void SetStaminaText(string staminaText)
	{
		_staminaText.text = staminaText;
	}

	public void SetgageExp(float exp)
	{
		_gaugeExp.value = exp;
	}
	public void SetexpText(string exptext)
	{
		_expText.text = exptext;
	}

	public void SetGaugeDegree(float degree)
	{
		_gaugeDegree.value = degree;
	}
	public void SetDegreeText(string degreetext)
	{
		_degreeText.text = degreetext;
	}

	public void SetMoneyText(string moneytext)
	{
		_moneyText.text = moneytext;
	}

	public void SetGachaPointText(string gachapointtext)
	{
		_gachaPointText.text = gachapointtext;
	}

	public GameObject GetStaminaObject()
	{
		return _staminaObject;
	}
	public GameObject getDegreeObject()
	{
		return _degreeObject;
	}
	public GameObject getExpObject()
	{
		return _expObject;
	}
}
