/*
 * Holds one catalogue entry: a card master row, its matched character row and whether the card is
 * owned. Values arrive only through SetModels; DeSerialize reads nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardBookModel : Model
{
	public CardBookModel()
	{
	}

	//-----------------------------------------------------------------------
	//	Models
	//-----------------------------------------------------------------------
	public CardMasterModel _cardMasterModel { get; private set; }
	public CharaMasterModel _charaMasterModel { get; private set; }

	//-----------------------------------------------------------------------
	//	others
	//-----------------------------------------------------------------------
	public bool _isGet { get; private set; }



	//-----------------------------------------------------------------------
	//	Methods
	//-----------------------------------------------------------------------

	public void SetModels(bool isGet, CharaMasterModel charaModel, CardMasterModel cardModel)
	{
		this._isGet = isGet;
		this._cardMasterModel = cardModel;
		// The character model may be null when the manager found no matching row.
		this._charaMasterModel = charaModel;
	}

	public int CardId()
	{
		// This throws NullReferenceException if it is called before SetModels.
		return this._cardMasterModel._card_id;
	}

	public override void DeSerialize(Dictionary<string, object> item)
	{
		//_cardBookManagerを使用する.custom serializer
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
