/*
 * Fills the rank, point, level and name labels of one rival row from the CreatMatchingRaivalModel
 * passed in as the node object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;


public class CreatMatchingRaivalNode : NodeObject
{
	[SerializeField]
	Text _rankingText;

	[SerializeField]
	Text _pointText;

	[SerializeField]
	Text _nameText;

	[SerializeField]
	Text _levelText;

	public override void create(object obj, List<UnityAction<object>> actionList)
	{
		CreatMatchingRaivalModel model = obj as CreatMatchingRaivalModel;

		_pointText.text = model._point + "pt";
		// A rank appears only when the point total is positive; at 0 points the label reads
		// "ランク外". For example, 120 points at rank 3 give "120pt" and "3位".
		if(model._point > 0)
		{
			_rankingText.text = model._ranking.ToString() + "位";
		}
		else
		{
			_rankingText.text = "ランク外";
		}
		_levelText.text = "Lv" + model._level;
		_nameText.text = model._nickName;
	}
	public override void createNone()
	{
	}
}
