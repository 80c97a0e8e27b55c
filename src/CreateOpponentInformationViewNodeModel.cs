/*
 * Parses opponent data for CreateOpponentInformationViewNode. user_info gives mid, name and level,
 * and user_team_info gives the first team card. That card's master record supplies the leader
 * skill id, which is then looked up in the skill master for its name and explanation. Missing
 * sections leave their fields unset; Serialize only logs and returns an empty dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;

public class CreateOpponentInformationViewNodeModel : Model
{
    public int _mid { get; private set; }
    public string _name { get; private set; }
    public int _level { get; private set; }
    public int _cardId { get; private set; }

    public int _skillId { get; private set; }
    public string _skillName { get; private set; }
    public string _skillEffect { get; private set; }

    public List<Dictionary<string, object>> _cardList { get; private set; }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        //Userinfo
        if (jsonObj.ContainsKey("user_info"))
        {
            var jsonUser = JsonObject.GetJsonDicForKey(jsonObj, "user_info");
            _mid = JsonObject.GetIntegerForKey(jsonUser, "mid");
            _name = JsonObject.GetStringForKey(jsonUser, "name");
            _level = JsonObject.GetIntegerForKey(jsonUser, "level");
        }


        if (jsonObj.ContainsKey("user_team_info"))
        {
            var jsonteamUserList = JsonObject.GetListJsonDicForKey(jsonObj, "user_team_info");
            _cardList = new List<Dictionary<string, object>>();
            // Only the first team entry is kept, so _cardList holds at most one card.
            foreach (var jsonteamUser in jsonteamUserList)
            {
                _cardList.Add(jsonteamUser);
                break;
            }

            //フォーマット取得処理
            foreach (var cardInfo in _cardList)
            {
                //カードのインフォを取ってくる
                _cardId = JsonObject.GetIntegerForKey(cardInfo, DefsJsonKey.Card.ID);
                var card = CacheMasterDataManager.getCardMasterByPrimaryKey(_cardId);
                _skillId = JsonObject.GetIntegerForKey(card, DefsJsonKey.Card.LEADER_SKILL_ID);
                break;
            }
        }

        //スキル処理
        var skill = CacheMasterDataManager.getSkillMasterByPrimaryKey(_skillId);
        if (skill != null)
        {
            _skillName = JsonObject.GetStringForKey(skill, DefsJsonKey.Skill.NAME);
            _skillEffect = JsonObject.GetStringForKey(skill, DefsJsonKey.Skill.EXPLANATION);
        }
        else
        {
            _skillName = DefsStr.Skill.NONE_SKILL_NAME;
            _skillEffect = DefsStr.Skill.NONE_SKILL_EXPLANATION;
        }
    }
    public override Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> _returnData = new Dictionary<string, object>();
        Lg.d("現在使われておりません");
        return _returnData;
    }
}
