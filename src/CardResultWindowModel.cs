/*
 * Holds the values shown on one card result screen after a composition, limit break or evolution.
 * These cover card identifiers, master stat ranges, before and after levels, and computed stats,
 * each with a public getter and a protected setter so only subclasses fill them. The factory picks
 * a concrete subclass from the card type held by CardCompositionCache. The caller then passes the
 * response dictionary to DeSerialize, whose base version has an empty body. The ResultType given
 * to the constructor is kept in _type, and subclasses use it to choose which JSON keys and master
 * rows they read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カード合成の結果用モデル
/// </summary>
public abstract class CardResultWindowModel
{
	// 結果種別 リザルト画面の演出をかえるのに利用
	public enum ResultType
	{
		/// <summary>
		/// NONE has no case in the character subclass's setUserDate, so only the evolution id reset
		/// happens and the base card id keeps its default of 0. Because it is not EVOLUTION, every
		/// later step in DeSerialize treats it like a composition result.
		/// </summary>
		NONE = -1,
		/// <summary>
		/// COMPOSITION and LIMITBREAK are handled the same way by the character subclass: the user
		/// card comes from the DETAIL object, and levels and counts come from the result keys.
		/// </summary>
		COMPOSITION = 0,
		LIMITBREAK = 1,
		/// <summary>
		/// EVOLUTION switches the character subclass to the nested user_card_list object and the
		/// evolved card's master row, and it takes levels from the evolved card instead of from
		/// result keys.
		/// </summary>
		EVOLUTION = 2,
	}
	///================================================
	/// @param type
	//================================================
	public CardResultWindowModel( ResultType type )
	{
		// The type is set only here, before DeSerialize runs, because the subclass reads it to
		// choose every branch while filling the model.
		_type = type;
	}
	///================================================
	/// @param type
	//================================================
	public static CardResultWindowModel factory( Defs.CardType cardTypef, ResultType resultType )
	{
		CardResultWindowModel data = null;
		// The choice depends only on the card type cached by CardCompositionCache. Character gives
		// the character model, and every other card type value falls through to the equipment
		// model.
		if( CardCompositionCache.getCardType() == Defs.CardType.Character )
		{
			data = new CardResultWindowModelCharacter(resultType);
		}
		else
		{
			data = new CardResultWindowModelEquipment(resultType);
		}
		// The returned model holds only its type (and, for the character model, its card type), so
		// DeSerialize must be called before any other value is read.
		return data;
	}

	/// <summary>
	/// Set by the base constructor and read by subclasses to branch; code outside the hierarchy can
	/// only read it.
	/// </summary>
	public ResultType _type 		{ get; protected set; }

	//共通項目
	// カードの種類
	public Defs.CardType _cardType 	{ get; protected set; }
	//カードのID
	public int _baseCardId 	{ get; protected set; }
	// LB回数
	public int _baseCardLimitBreakCount 	{ get; protected set; }
	// 親密度
	public int _CharaDear { get; protected set; }
	
	//カードのID
	public int _evoCardId 	{ get; protected set; }
	// LB回数
	public int _evoCardLimitBreakCount 	{ get; protected set; }

	//基本HP最低値 トレンド適応済み
	public int _baseHpTrend 		{ get; protected set; }
	// 基本Hp初期値
	public int _baseHpDef 		{ get; protected set; }
	// 基本Hp最大値
	public int _baseHpMax 		{ get; protected set; }
	
	// 攻撃最低値 トレンド適応
	public int _baseAttackTrend 		{ get; protected set; }
	// 攻撃初期値
	public int _baseAttackDef 		{ get; protected set; }
	// 攻撃最終値
	public int _baseAttackMax 		{ get; protected set; }
	
	// 防御最低値 トレンド適応
	public int _baseDefenseTrend 		{ get; protected set; }
	// 防御初期値
	public int _baseDefenseDef 		{ get; protected set; }
	// 防御最大値
	public int _baseDefenseMax 		{ get; protected set; }
	
	// 回避トレンド最低値 トレンド適応
	public int _baseEvadeTrend 		{ get; protected set; }
	// 回避 初期値
	public int _baseEvadeDef 		{ get; protected set; }
	// 回避最大値
	public int _baseEvadeMax 		{ get; protected set; }
	
	// 技巧トレンド最低値 トレンド適応
	public int _baseTechniqueTrend 		{ get; protected set; }
	// 技巧 初期値
	public int _baseTechniqueDef 		{ get; protected set; }
	// 技巧最大値
	public int _baseTechniqueMax 		{ get; protected set; }
	
	// 回復トレンド最低値 トレンド適応
	public int _baseRecoveryTrend 		{ get; protected set; }
	// 回復初期値
	public int _baseRecoveryDef 		{ get; protected set; }
	// 回復最大値
	public int _baseRecoveryMax 		{ get; protected set; }
	
	// 素早さ最低値 トレンド適応
	public int _baseSpeedTrend 		{ get; protected set; }
	// 素早さ 初期値
	public int _baseSpeedDef 		{ get; protected set; }
	// 素早さ最大値
	public int _baseSpeedMax 		{ get; protected set; }
	
	// 成長タイプ
	public int _baseLevelUpType		{ get; protected set; }
	// レアリティ
	public int _baseRarity 			{ get; protected set; }
	// キャラクターID
	public int _baseCharacterId 		{ get; protected set; }
	// スキルID
	public int _baseCardSkillId 		{ get; protected set; }
	
	// 基本のMax LB回数
	public int _baselimitMax 		{ get; protected set; }
	// 確定の親密度初期値
	public int _baseDear 		{ get; protected set; }
	
	// 進化後Attack初期値
	public int _evoAttackDef 		{ get; protected set; }
	// 進化後Attack最大値
	public int _evoAttackMax 		{ get; protected set; }
	
	// 進化後Speed初期値
	public int _evoSpeedDef 		{ get; protected set; }
	// 進化後Speed最大値
	public int _evoSpeedMax 		{ get; protected set; }
	
	// 進化後成長タイプ
	public int _evoLevelUpType  		{ get; protected set; }
	// Lv
	public int _evoLevel 			{ get; protected set; }
	// 進化後レアリティ
	public int _evoRarity  			{ get; protected set; }
	
	// 進化後回避初期値
	public int _evoEvadeDef 		{ get; protected set; }
	// 進化後回避最大値
	public int _evoEvadeMax 		{ get; protected set; }
	
	// 進化後技巧初期値
	public int _evoTechniqueDef 		{ get; protected set; }
	// 進化後技巧最大値
	public int _evoTechniqueMax 		{ get; protected set; }
	
	// 最大LB回数
	public int _evolimitMax 		{ get; protected set; }
	// 確定の親密度初期値
	public int _evoDear 		{ get; protected set; }
	
	// 現在所持しているスキルLV
	public int _evoSkillLevel 		{ get; protected set; }
	
	//共通項目の確定
	// カード名
	public string _cardName 		{ get; protected set; }
	// スキル名
	public string _skillName 		{ get; protected set; }
	// スキル効果1
	public string _skillEffect1 		{ get; protected set; }
	// スキル効果2
	public string _skillEffect2 		{ get; protected set; }
	
	// ResultInfo
	// 合成結果
	public int _result 				{ get; protected set; }
	// 合成費用
	public int _cost 				{ get; protected set; }
	// 獲得経験値
	public int _getExp 				{ get; protected set; }
	// 強化前レベル
	public int _baseLevel 			{ get; protected set; }
	// 強化後レベル
	public int _afterLevel 			{ get; protected set; }
	// レベル
	public int _level 			{ get; protected set; }
	// 上昇したレベル
	public int _differenceLevel 		{ get; protected set; }
	// 強化前スキルレベル
	public int _baseSkillLevel 		{ get; protected set; }
	// 強化後スキルレベル
	public int _afterSkillLevel 		{ get; protected set; }
	// 強化前AddHp回数
	public int _baseAddHpCount		{ get; protected set; }
	// 強化後AddHp回数
	public int _afterAddHpCount		{ get; protected set; }
	// 強化前AddAttack回数
	public int _baseAddAttackCount		{ get; protected set; }
	// 強化後AddAttack回数
	public int _afterAddAttackCount		{ get; protected set; }
	// 強化前AddDefense回数
	public int _baseAddDefenseCount		{ get; protected set; }
	// 強化後AddDefense回数
	public int _afterAddDefenseCount	{ get; protected set; }
	// 強化前LB回数
	public int _baseLimitBreakCount		{ get; protected set; }
	// 強化後LB回数
	public int _afterLimitBreakCount		{ get; protected set; }
	// 上限レベル
	public int _mostUpperLimitLevel		{ get; protected set; }
	
	// 強化前最大レベル
	public int _baseMaxLevel		{ get; protected set; }
	// 強化後最大レベル
	public int _afterMaxLevel		{ get; protected set; }
	// 上がった最大レベル
	public int _differenceMaxLevel 		{ get; protected set; }
	
	// HP
	public int _hp 				{ get; protected set; }
	// 上がったHp
	public int _differenceHp 		{ get; protected set; }
	// Attack
	public int _attack 			{ get; protected set; }
	// 上がったAttack
	public int _differenceAttack 		{ get; protected set; }
	// Defense
	public int _defense 			{ get; protected set; }
	// 上がったDefense
	public int _differenceDefense 		{ get; protected set; }
	// Evade
	public int _evade 			{ get; protected set; }
	// 上がったEvade
	public int _differenceEvade 		{ get; protected set; }
	// Technique
	public int _Technique 			{ get; protected set; }
	// 上がったTechnique
	public int _differenceTechnique 		{ get; protected set; }
	// Recovery
	public int _recovery 			{ get; protected set; }
	// 上がったRecavery
	public int _differenceRecovery 		{ get; protected set; }
	// Speed
	public int _speed 			{ get; protected set; }
	// 上がったSpeed
	public int _differenceSpeed 		{ get; protected set; }

	///==============================================================================
	/// キャラクターカード情報に変換
	/// @param jsonObj
	//==============================================================================
	public virtual void DeSerialize( Dictionary<string, object> jsonObj ){}	
}
