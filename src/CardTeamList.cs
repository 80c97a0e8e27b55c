/*
 * Holds every team parsed from a deck-list payload, along with the active team number and the team
 * currently selected for editing. SetModelData stores the card manager before it deserializes,
 * because each CardTeam it builds looks up its cards through that manager. Edits go through the
 * selected team: SetSelectTeamNum picks a team using a 1-based number, and ChangeDeck replaces
 * that team's selected member. Serialize turns the list back into a dictionary of user card id
 * lists.
 */
using System.Collections.Generic;
using System;
using Extensions;

/// <summary>
/// カードチームのモデルリスト
/// </summary>
public class CardTeamList : Model
{
    /// <summary>
    /// チームリスト
    /// </summary>
    public List<CardTeam> _teamList { get; private set; }
    /// <summary>
    /// アクティブチーム
    /// </summary>
    public int _activeteamNumber { get; private set; }
    /// <summary>
    /// カードモデル
    /// </summary>
    public UserCardModelManager _cardManager { get; private set;}
    /// <summary>
    /// 選択中チーム番号
    /// </summary>
    public int _selectTeamNum { get; private set; }
    /// <summary>
    /// 選択チームをモデル化したもの
    /// </summary>
    public CardTeam _selectTeam { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
        if (item != null)
        {
            // The active team number in the payload is kept as given and also becomes the first
            // selection number. _selectTeam itself stays unset until SetSelectTeamNum is called.
            _activeteamNumber = JsonObject.GetIntegerForKey(item, DefsJsonKey.GetDeckList.ACTIVE_TEAM_NO);
            _selectTeamNum = _activeteamNumber;

            //チームリスト
            Dictionary<string, object> jsonTeams = (Dictionary <string, object>)item[DefsJsonKey.GetDeckList.TEAM_LIST];
            _teamList = new List<CardTeam>();

            // Teams are built in the order the dictionary enumerates its values, and each value
            // must be a list, or the cast throws.
            foreach (Object team in jsonTeams.Values)
            {
                CardTeam cardTeam = new CardTeam();
                cardTeam.SetModelData(_cardManager,(List<Object>)team);
                _teamList.Add(cardTeam);
            }
        }
    }

    /// <summary>
    /// 選択メンバーの変更
    /// </summary>
    /// <param name="user_card_id">新しいカードのuser_card_id</param>
    public void ChangeDeck(int user_card_id)
    {
        // Needs SetSelectTeamNum, and SetMemberNum on the chosen team, to have been called first.
        _selectTeam.SetNewMember(user_card_id);
    }

    /// <summary>
    /// JSONにシリアライズしてDictionaryデータにしてチームモデルにデシリアライズする。
    /// このクラスだけ特殊。
    /// </summary>
    /// <param name="modelmanager">カードモデル</param>
    /// <param name="item">チームリストのデータ</param>
    /// <returns>アクティブチーム番号</returns>
    public int SetModelData(UserCardModelManager modelmanager ,Dictionary<string, object> item)
    {
        _cardManager = modelmanager;
        DeSerialize(item);
        return _activeteamNumber;
    }

    /// <summary>
    /// 選択チームのセット
    /// </summary>
    /// <param name="num">選択するチーム番号</param>
    public void SetSelectTeamNum(int num)
    {
        this._selectTeamNum = num;
        // The number is 1-based: num 1 selects _teamList[0], and 0 throws.
        this._selectTeam = this._teamList[this._selectTeamNum - 1];
    }

    /// <summary>
    /// アクティブチーム番号のセット
    /// </summary>
    /// <param name="activeteamNumber">アクティブチーム番号</param>
    public void SetActiveTeam(int activeteamNumber)
    {
        this._activeteamNumber = activeteamNumber;
    }

    /// <summary>
    /// user_card_idからモデルカードを探してバインドしたあとのモデル
    /// </summary>
    public UserCardAditiveModel GetSelectCardModel()
    {
        // Needs both a selected team and a selected member. That member's _card_id is its user
        // card id, and it is looked up again here.
        return (this._cardManager.SearchUserCardAditive(this._selectTeam._selectMember._card_id));
    }

    /// <summary>
    /// Dictionary型にシリアライズする。
    /// </summary>
    /// <returns>シリアライズしたデータ。</returns>
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> intermediate = new Dictionary<string, object>();

        // Both values are stored as strings, not numbers.
        intermediate.Add("max", "5");
        intermediate.Add("active", _activeteamNumber.ToString());
        // Team keys start at 1, giving "team1", "team2", and so on in list order, which matches
        // the 1-based numbering used by SetSelectTeamNum.
        int _key = 1;

        //チーム名
        string name = "team";

        foreach (CardTeam team in _teamList)
        {
            List<int> _cardIDList = new List<int>();
   
            //カード保持
            foreach (CardDeckModel card in team._deckList)
            {
                // A slot whose card lookup failed still adds an entry here, with _card_id 0.
                _cardIDList.Add(card._card_id);
            }

            intermediate.Add(name + _key.ToString(), _cardIDList);
            _key++;

        }

        return intermediate;
    }


}
