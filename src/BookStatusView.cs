/*
 * Fills the card book status panel from a CardBookDetailModel. Numeric stats are written with
 * ToString. The leader and card skills are looked up in the cached skill master, and when no entry
 * is returned a none-skill name and explanation are shown instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI; 
using Torrenia.Fc;

/// <summary>
/// ステータス表示用View
/// </summary>
public class BookStatusView : MonoBehaviour {

    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _attack;
    [SerializeField]
    private Text _defense;
    [SerializeField]
    private Text _speed;
    [SerializeField]
    private Text _cost;
	[SerializeField]
	private Text _technique;
	[SerializeField]
	private Text _evad;
    [SerializeField]
    private Text _leaderSkillName;
    [SerializeField]
    private Text _leaderSkillEffect;

    [SerializeField]
    private Text _unitSkillName;
    [SerializeField]
    private Text _unitSkillEffect;
	
    /// <summary>
    /// 受け取ったModelを元に各表示を設定する
    /// </summary>
    /// <param name="model"></param>
    public void SetData( CardBookDetailModel model ) {

		// Both skill IDs are resolved up front. A null result below means no master entry, and
		// each branch sets both texts, so every call overwrites all four skill labels.
		Dictionary<string, object> _leaderSkillData = CacheMasterDataManager.getSkillMasterByPrimaryKey( model._leaderSkillId );
		Dictionary<string, object> _cardSkillData = CacheMasterDataManager.getSkillMasterByPrimaryKey( model._cardSkillId );

		_attack.text = model._attackDefault.ToString();	//攻撃力(初期値？)
		_defense.text = model._defenseDefault.ToString();	//防御力
		_speed.text = model._speedDefault.ToString();	//素早さ
		_cost.text = model._cost.ToString();		//コスト
		// Technique and evade are assigned as they are, without the ToString used for the stats
		// above.
		_technique.text = model._techniqueDefault;	//技術力
		_evad.text = model._evadeDefault;	//回避する確率

		if( _leaderSkillData != null ){
			_leaderSkillName.text = JsonObject.GetStringForKey( _leaderSkillData, DefsJsonKey.Skill.NAME );
            _leaderSkillEffect.text = JsonObject.GetStringForKey(_leaderSkillData, DefsJsonKey.Skill.EXPLANATION);
        }else{
			_leaderSkillName.text = DefsStr.Skill.NONE_SKILL_NAME;
			_leaderSkillEffect.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}

		// The card's own skill, shown in the unit skill labels, follows the same null fallback
		// rule as the leader skill.
		if( _cardSkillData != null ){
			_unitSkillName.text = JsonObject.GetStringForKey( _cardSkillData, DefsJsonKey.Skill.NAME );
			_unitSkillEffect.text = JsonObject.GetStringForKey( _cardSkillData, DefsJsonKey.Skill.EXPLANATION );
		}else{
			_unitSkillName.text = DefsStr.Skill.NONE_SKILL_NAME;
			_unitSkillEffect.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}

    }

}
