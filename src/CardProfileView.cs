/*
 * Fills the profile tab's labels from a card detail model. It shows the name with its reading in
 * parentheses, the element name, height in cm, weight in kg, and the three sizes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using JsonFx.Json;

public class CardProfileView : MonoBehaviour {

	private enum prefabNameList {DEFAULT = 0, DESCRIPTION = 1, HEIGHTANDWEIGHT = 2}
	[SerializeField] private Text _charaName;
	[SerializeField] private Text _styleText;
	[SerializeField] private Text _heightText;
	[SerializeField] private Text _wightText;
	[SerializeField] private Text _threesizeText;
	[SerializeField] private Text _favoriteText;
	[SerializeField] private Text _personalityText;
	[SerializeField] private Text _clabnameText;

	List<GameObject>	_objectList = new List<GameObject>();

	public void SetData(UserCardDetailModel model){
		_charaName.text = model._name + "(" + model._name_yomi + ")";
		_styleText.text = CardElement.getElement( model._element );
		_heightText.text = model._height.ToString() + "cm";
		_wightText.text = model._weight.ToString() + "kg";
		// Sizes of 80, 60 and 85 give "B80 W60 H85".
		_threesizeText.text = "B" + model._3size_b.ToString() + " W" + model._3size_w.ToString() + " H" + model._3size_h.ToString();
		_favoriteText.text = model._favorite.ToString();
		_personalityText.text = model._personality.ToString();
		_clabnameText.text = model._club_name.ToString();
	}

}
