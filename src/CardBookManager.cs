/*
 * Builds a card catalogue from one payload. DeSerialize reads the card master rows, the character
 * master rows and the owned card ids into lists, then makes one CardBookModel per card row: it
 * pairs the row with its character row and an owned flag. SearchCharaMaster and IsGet read the
 * lists that DeSerialize fills, so DeSerialize must run before they are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardBookManager : Model
{
	public CardBookManager()
	{
	}

	//-----------------------------------------------------------------------
	//	Models
	//-----------------------------------------------------------------------
	public List<CardMasterModel> _cardMasterList{ get; private set; }
	public List<int> _getCardList{ get; private set; }
	public List<CharaMasterModel> _charaMaserList{ get; private set; }
	public List<CardBookModel> _cardBookList{ get; private set; }


	//-----------------------------------------------------------------------
	//	Methods
	//-----------------------------------------------------------------------

	public override void DeSerialize(Dictionary<string, object> item)
	{
		// All four lists are recreated on each call, so a second DeSerialize replaces earlier data
		// rather than appending to it.
		_cardMasterList = new List<CardMasterModel> ();
		_getCardList = new List<int> ();
		_charaMaserList = new List<CharaMasterModel> ();
		_cardBookList = new List<CardBookModel> ();

		List<object> cardMasterData;
		// The item must hold a list under this key, or the indexer throws KeyNotFoundException.
		// Each element must be a dictionary, or the cast below throws.
		cardMasterData = (List<object>)item [DefsJsonKey.CardBox.MASTER];

		//マスターデータをモデルに保持させる
		foreach (var cardMasterDic in cardMasterData)
		{
			var master = new CardMasterModel ();
			master.DeSerialize ((Dictionary<string, object>)cardMasterDic);
			this._cardMasterList.Add (master);
		}

		//キャラクターマスターデータを格納する
		this._charaMaserList = new List<CharaMasterModel> ();
		List<object> charaMasterData;
		charaMasterData = (List<object>)item [DefsJsonKey.Character.MASTER];

		foreach (var row in charaMasterData)
		{
			var master = new CharaMasterModel ();
			master.DeSerialize ((Dictionary<string, object>)row);
			this._charaMaserList.Add (master);
		}

		List<object> get_card_list;
		get_card_list = (List<object>)item [DefsJsonKey.CardBox.GET_CARD_LIST];
		foreach(var cardId in get_card_list)
		{
			// Convert.ToInt32 accepts any boxed numeric type a JSON parser produces, such as long
			// or double. A non-numeric string throws FormatException.
			this._getCardList.Add (System.Convert.ToInt32(cardId));
		}

		// This runs only after all three lists are filled, because the lookups read them.
		// Catalogue order follows card master order.
		foreach (var cardMast in _cardMasterList)
		{
			//キャラマスターの中から探す
			int charaid = cardMast._charactor_id;
			// This is null when no character row has a matching id, and the entry then keeps a
			// null character.
			CharaMasterModel charaModel = SearchCharaMaster (charaid);
			//持ってるかどうか
			var isGet =  IsGet( cardMast._card_id );
			var cardBook = new CardBookModel ();
			cardBook.SetModels (isGet, charaModel, cardMast);
			this._cardBookList.Add (cardBook);
		}

	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	public CharaMasterModel SearchCharaMaster(int charaID)
	{
		// An empty list gives the same null as a miss; the only difference is the log line.
		if (this._charaMaserList.Count == 0)
		{
			Debug.Log ("CharaMasterList:None");
			return null;
		}
			
		// When ids are duplicated, the first matching row wins.
		foreach (var row in this._charaMaserList )
		{
			if (row._charactor_id == charaID)
			{
				return row;
			}
		}
		return null;
	}


	public bool IsGet( int cardID)
	{
		foreach (var id in this._getCardList)
		{
			if (id == cardID)
			{
				return true;
			}
		}
		return false;
	}


}
