using System.Collections.Generic;

/// <summary>
/// ユーザーのデッキ一覧. Team numbers are 0-based here and 1-based on the server.
/// </summary>
public class DeckModel : Model
{
	/// <summary>チームキーごとのデッキ枠</summary>
	public Dictionary<string, List<DeckParam>> userDeckInfos { get; private set; }
	/// <summary>編成済みのデッキのリスト (team_list order)</summary>
	public List<List<DeckParam>> _deckList { get; private set; }
	public int _nowSelectTeamNumber { get; private set; }
	public int _selectDeckCost { get; private set; }
	public int _selectUserCardId { get; private set; }
	public int _maxDeckCost { get; private set; }

	public DeckModel()
	{
		userDeckInfos = new Dictionary<string, List<DeckParam>>();
		_deckList = new List<List<DeckParam>>();
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}
		userDeckInfos = new Dictionary<string, List<DeckParam>>();
		_deckList = new List<List<DeckParam>>();
		Dictionary<string, object> teamList = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.GetDeckList.TEAM_LIST);
		if (teamList != null)
		{
			foreach (KeyValuePair<string, object> team in teamList)
			{
				List<DeckParam> deck = new List<DeckParam>();
				foreach (object slot in (List<object>)team.Value)
				{
					DeckParam param = new DeckParam();
					param.DeSerialize(slot as Dictionary<string, object>);
					deck.Add(param);
				}
				userDeckInfos.Add(team.Key, deck);
				_deckList.Add(deck);
			}
		}
		// With no selected team in the data, the selection falls back to the active team.
		string teamNumberKey = jsonObj.ContainsKey(DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER) ? DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER : DefsJsonKey.GetDeckList.ACTIVE_TEAM_NO;
		_nowSelectTeamNumber = JsonObject.GetIntegerForKey(jsonObj, teamNumberKey) - 1;
		_selectDeckCost = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.DECK_COST);
		_selectUserCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.SELECT_USER_CARD_ID);
		_maxDeckCost = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.DeckModel.MAX_DECK_COST);
	}

	public override Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> teamList = new Dictionary<string, object>();
		foreach (KeyValuePair<string, List<DeckParam>> team in userDeckInfos)
		{
			teamList.Add(team.Key, team.Value.ConvertAll(param => (object)param.Serialize()));
		}
		return new Dictionary<string, object>()
		{
			{ DefsJsonKey.GetDeckList.TEAM_LIST, teamList },
			{ DefsJsonKey.DeckModel.SELECT_TEAM_NUMBER, _nowSelectTeamNumber + 1 },
			{ DefsJsonKey.DeckModel.DECK_COST, _selectDeckCost },
			{ DefsJsonKey.DeckModel.SELECT_USER_CARD_ID, _selectUserCardId },
			{ DefsJsonKey.DeckModel.MAX_DECK_COST, _maxDeckCost },
		};
	}
}
