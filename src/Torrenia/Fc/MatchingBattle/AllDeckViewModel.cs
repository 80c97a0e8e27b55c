/*
 * Parses the per-deck SD character lists in the "sd_char_list" JSON object into CharacterParam
 * lists, one per key, which AllDeckView reads by position.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class CharacterParam
	{
		public int _orderNumber;
		public int _characterId;
		public string _sdcharaAssetUrl = string.Empty;
		public CharacterParam(int orderNumber, int characterId, string sdCharaAssetUrl)
		{
			_orderNumber = orderNumber;
			_characterId = characterId;
			_sdcharaAssetUrl = sdCharaAssetUrl;
		}
	}
	
	public class AllDeckViewModel : Model
	{
		public static readonly int _mainDeckNum = 1;

		public List<List<CharacterParam>> _allDeckList;

		public override void DeSerialize(Dictionary<string, object> jsonObj)
		{
			this._allDeckList = new List<List<CharacterParam>>();


			var _charsData = JsonObject.GetJsonDicForKey(jsonObj, "sd_char_list");
			// If there is no "sd_char_list" object, _allDeckList stays empty.
			if(_charsData != null)
			{
				// Decks are added in the dictionary's key enumeration order, and each value must
				// be a list or the cast throws.
				foreach(KeyValuePair<string, object> current in _charsData)
				{
					List<object> _ambiguous = (List<object>)current.Value;
					List<CharacterParam> _oneDeck = new List<CharacterParam>();
					int _orderCount = 0;
					using(List<object>.Enumerator enumerator = _ambiguous.GetEnumerator())
					{
						while(enumerator.MoveNext())
						{
							Dictionary<string, object> _charaData = enumerator.Current as Dictionary<string, object>;
							// The order number is the entry's position in its list, counted from
							// 0, not a value read from the JSON.
							CharacterParam _character = new CharacterParam(
								_orderCount,
								JsonObject.GetIntegerForKey(_charaData, "character_id"),
								JsonObject.GetStringForKey(_charaData, "sdchara_asset_url")
							);
							_oneDeck.Add(_character);
							_orderCount++;
						}
					}
					this._allDeckList.Add(_oneDeck);
				}

			}

		}

		public override Dictionary<string, object> Serialize()
		{
			return null;
		}
	}
}
