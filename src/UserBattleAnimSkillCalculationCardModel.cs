/*
 * Holds a card's battle stats as integers taken from its CardData and applies bonus layers on top
 * of them. setModel and reSetStatus reload the base values from the card and clear the equipment
 * flag. setEquipStatus, setCircleStatus and calcSeasonBonus then change those same fields in
 * place, so each layer builds on whatever ran before it, and running one again without a reset
 * applies it twice. The helpers that return a value apply the season or circle bonus to a single
 * number and leave the stored fields alone.
 */
using UnityEngine;
using JsonFx.Json;

public class UserBattleAnimSkillCalculationCardModel{
	/// <summary>
	/// Season multiplier used by both season methods; results are truncated toward zero, e.g. 101 ×
	/// 1.2 = 121.2 becomes 121.
	/// </summary>
	private const float BonusMagnification = 1.2f;
	/// <summary>
	/// Set only by setEquipStatus when the card is equipped, and cleared by setStatus, so it tells
	/// whether equipment values are included in the current stats.
	/// </summary>
	public bool _isEquipmentFlg;
	/// <summary>
	/// StatusからCalculationレートを元にステータスを算出したデータを外に持っておく
	/// </summary>
	public CardData _data {get; private set;}
	public int _calculationAttack {get; private set;}
	public int _calculationDefense {get; private set;}
	public int _calculationSpeed {get; private set;}
	public int _calculationTechnique {get; private set;}
	public int _calculationEvade {get; private set;}
	/// <summary>
	/// カードデータをセットしてStatusを計算したパラメーターを修正する
	/// </summary>
	public void setModel(CardData data){
		_data = data;
		setStatus();
	}
	/// <summary>
	/// レートが変わったなどの状態でステータスを再計算する。
	/// setModelした状態から足し算をしていってどんどんステータスが上昇しないように
	/// Status計算を分けて行っている。
	/// </summary>
	public void reSetStatus(){
		// Reloads the base values from _data and discards every bonus applied since, so _data must
		// already have been set by setModel.
		setStatus();
	}

	/// <summary>
	/// 季節補正の計算
	/// </summary>
	public void calcSeasonBonus(bool isBonus){
		if (isBonus) {
			// Each stat is scaled and truncated on its own; with isBonus false every field keeps
			// its value.
			_calculationAttack = (int)(_calculationAttack * BonusMagnification);
			_calculationDefense = (int)(_calculationDefense * BonusMagnification);
			_calculationSpeed = (int)(_calculationSpeed * BonusMagnification);
			_calculationTechnique = (int)(_calculationTechnique * BonusMagnification);
			_calculationEvade = (int)(_calculationEvade * BonusMagnification);
		}
	}

	/// <summary>
	/// ステータス計算
	/// </summary>
	private void setStatus(){
		// Overwrites every calculated stat with the card's base value, which stops bonus passes
		// from stacking across recalculations.
		_calculationAttack = _data.getStatus(CardStatus.CalculationAttack);
		_calculationDefense = _data.getStatus(CardStatus.CalculationDefault);
		_calculationSpeed = _data.getStatus(CardStatus.CalculationSpeed);
		_calculationTechnique = _data.getStatus(CardStatus.CalculationTechnique);
		_calculationEvade = _data.getStatus(CardStatus.CalculationEvade);
		_isEquipmentFlg = false;
	}
		
	/// <summary>
	/// 装着パーツ
	/// </summary>
	public void setEquipStatus() {
		// Only equipped cards gain the equipment values. They are added to the current stats, so
		// calling this twice without a reset adds them twice.
		if(_data.getFlg(CardFlg.EquippedFlg)){
			_calculationAttack = _calculationAttack + _data.getStatus(CardStatus.EquipmentCalculationAttack);
			_calculationDefense = _calculationDefense + _data.getStatus(CardStatus.EquipmentCalculationDefence);
			_calculationSpeed = _calculationSpeed + _data.getStatus(CardStatus.EquipmentCalculationSpeed);
			_calculationTechnique = _calculationTechnique + _data.getStatus(CardStatus.EquipmentCalculationTechnique);
			_calculationEvade = _calculationEvade + _data.getStatus(CardStatus.EquipmentCalculationEvade);
			_isEquipmentFlg = true;
		}
	}
	/// <summary>
	/// 属性サークルの計算を行う
	/// </summary>
	public void setCircleStatus(Torrenia.Fc.Circle.CircleFacilityGroupUserInformation[] facility, int circleLevel) {
		// Starts at 1, so the stats stay unchanged when circleLevel is 0 or below or when no
		// facility matches the card's element. The facility array is only walked when circleLevel
		// is above 0.
		float bonusValue = 1;
		// カードの属性を取ってくる
		int element = _data.getStatus(CardStatus.Element);

		// ボーナスの数値を求める
		if (circleLevel > 0) {
			// 属性サークル内の施設群でループ
			foreach (Torrenia.Fc.Circle.CircleFacilityGroupUserInformation facilityGroup in facility) {
				// 属性サークル内の施設でループ
				foreach (Torrenia.Fc.Circle.CircleFacilityUserInformation facilitys in facilityGroup._FacilityUserInformations) {
					// 詳細データから施設種別ごとにステータスを取得する
					Torrenia.Fc.Circle.CircleFacilityMasterDetailInformation facilitiesStatus = facilitys.getMasterDetailInformation (circleLevel);
					// 属性があっているか
					if (facilitiesStatus._Element != element) {
						// Facilities of other elements are skipped. Each matching one adds its
						// _CalculatedValue minus 1, so bonuses are summed rather than multiplied,
						// e.g. matching values 1.5 and 1.25 give 1.75.
						continue;
					}
					// 属性補正値の取得 / このままだと就任前の数値
					bonusValue += (facilitiesStatus._CalculatedValue - 1);
				}
			}
		}

		// 計算を行う / このままだと就任前の数値
		_calculationAttack = (int)(_calculationAttack * bonusValue);
		// Only attack, defense and speed are scaled, each truncated, e.g. attack 100 with a bonus
		// of 1.75 becomes 175; technique and evade keep their values.
		_calculationDefense = (int)(_calculationDefense * bonusValue);
		_calculationSpeed = (int)(_calculationSpeed * bonusValue);
	}
	/// <summary>
	/// 特定の属性補正値だけ欲しい時
	/// </summary>
	public int setCircleStatusCalculationValue(int value, Torrenia.Fc.Circle.CircleFacilityGroupUserInformation[] facility, int circleLevel){
		// Same bonus sum as setCircleStatus, applied only to the given value and returned; no
		// stored field changes.
		float bonusValue = 1;

		// カードの属性を取ってくる
		int element = _data.getStatus(CardStatus.Element);

		// ボーナスの数値を求める
		if (circleLevel > 0) {
			// 属性サークル内の施設群でループ
			foreach (Torrenia.Fc.Circle.CircleFacilityGroupUserInformation facilityGroup in facility) {
				// 属性サークル内の施設でループ
				foreach (Torrenia.Fc.Circle.CircleFacilityUserInformation facilitys in facilityGroup._FacilityUserInformations) {
					// 詳細データから施設種別ごとにステータスを取得する
					Torrenia.Fc.Circle.CircleFacilityMasterDetailInformation facilitiesStatus = facilitys.getMasterDetailInformation (circleLevel);
					// 属性があっているか
					if (facilitiesStatus._Element != element) {
						continue;
					}
					// 属性補正値の取得 / このままだと就任前の数値
					bonusValue += (facilitiesStatus._CalculatedValue - 1);
				}
			}
		}

		// 計算を行う / このままだと就任前の数値
		return (int)(value * bonusValue);
	}

	/// <summary>
	/// 季節補正の計算
	/// </summary>
	public int setCalcSeasonBonus(int value, bool isBonus){
		// Returns value × 1.2 truncated, or value unchanged when isBonus is false.
		if (isBonus) {
			return (int)(value * BonusMagnification);
		}
		return value;
	}

	/// <summary>
	/// ★５なのだけどカードマスターの最大値ではないときの対応。
	/// </summary>
	public void setCalculationAttack(int attack){
		// Overwrites the stat directly and skips every bonus layer; a later setStatus call
		// replaces it again.
		_calculationAttack = attack;
	}
	public void setCalculationDefense(int Defense){
		_calculationDefense = Defense;
	}
	public void setCalculationSpeed(int Speed){
		_calculationSpeed = Speed;
	}
	public void setCalculationTechnique(int Technique){
		_calculationTechnique = Technique;
	}
	public void setCalculationEvade(int Evade){
		_calculationEvade = Evade;
	}
}
