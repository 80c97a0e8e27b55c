/*
 * Animates a circular gauge and a three-digit readout from the stored value toward a new one, one
 * step per frame, redrawing fill, end-marker rotation and digits through setValue before storing
 * the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BehaviorSelectionButtonAnimation : MonoBehaviour {

	[SerializeField]
	private Image _parameterFullImage;
	[SerializeField]
	private RectTransform _parameterEndImageTransform;
	[SerializeField]
	private List<Image> _valueList;

	/// <summary>
	/// Units moved per frame in either direction.
	/// </summary>
	private static readonly int _changeAmount = 3;

	private int _value;

	/// <summary>
	/// A value equal to the current one takes the draining branch, which redraws it once and stops.
	/// </summary>
	public IEnumerator startParameterAnimation(int value)
	{
		if(value > _value)
			yield return StartCoroutine(addParameterAnimation(value));
		else
			yield return StartCoroutine(subtractionParameterAnimation(value));

		_value = value;
	}

	public IEnumerator addParameterAnimation(int value)
	{
		int tmpValue = _value;

		while(value >= tmpValue){
			// The value is read as a percentage: 0.01 maps 100 to a full fill, and -3.6 degrees
			// maps it to a full turn.
			_parameterFullImage.fillAmount = 0.01f * tmpValue;
			_parameterEndImageTransform.localRotation = Quaternion.Euler(0, 0, -3.6f * tmpValue);
			setValue(tmpValue);

			tmpValue += _changeAmount;
			// Example: from 10 toward 16 the frames show 10 and 13, then 16 is clamped in and the
			// loop ends without another yield.
			if(tmpValue >= value) {
				tmpValue = value;
				_parameterFullImage.fillAmount = 0.01f * tmpValue;
				_parameterEndImageTransform.localRotation = Quaternion.Euler(0, 0, -3.6f * tmpValue);
				setValue(tmpValue);
				break;
			}
	
			yield return null;
		}

		yield return true;
	}

	public IEnumerator subtractionParameterAnimation(int value)
	{
		int tmpValue = value;

		while(_value >= tmpValue){
			_parameterFullImage.fillAmount = 0.01f * _value;
			_parameterEndImageTransform.localRotation = Quaternion.Euler(0, 0, -3.6f * _value);
			setValue(_value);

			// Unlike filling, this steps _value itself, so _value already holds the target when
			// the loop breaks.
			_value -= _changeAmount;
			if(tmpValue >= _value) {
				_value = tmpValue;
				_parameterFullImage.fillAmount = 0.01f * _value;
				_parameterEndImageTransform.localRotation = Quaternion.Euler(0, 0, -3.6f * _value);
				setValue(_value);
				break;
			}
		
			yield return null;
		}

		yield return true;
	}

	private void setValue(int value)
	{
		// Example: 105 gives 1, 0 and 5; the hundreds digit hides when zero, the tens digit only
		// when hundreds is also zero.
		int v1 = value/100;
		int v2 = (value/10)%10;
		int v3 = value%10;

		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimBattleAtlas");

		if(v1>0){
			_valueList[0].sprite = System.Array.Find<Sprite> (spriteList ,(Sprite sprite) => sprite.name.Equals("tx_select_" + v1.ToString()));
			_valueList[0].gameObject.SetActive(true);
		}else{
			_valueList[0].gameObject.SetActive(false);
		}

		if(v2>0 || v1>0){
			_valueList[1].sprite = System.Array.Find<Sprite> (spriteList ,(Sprite sprite) => sprite.name.Equals("tx_select_" + v2.ToString()));
			_valueList[1].gameObject.SetActive(true);
		}else{
			_valueList[1].gameObject.SetActive(false);
		}

			// The units digit is always drawn, so 0 still shows a single digit.
			_valueList[2].sprite = System.Array.Find<Sprite> (spriteList ,(Sprite sprite) => sprite.name.Equals("tx_select_" + v3.ToString()));
	}

	public void clearImage()
	{
		// Only sprites are cleared; digit objects keep their active state.
		_parameterFullImage.sprite = null;

		foreach (Image image in _valueList) {
			image.sprite = null;
		}
	}
}
