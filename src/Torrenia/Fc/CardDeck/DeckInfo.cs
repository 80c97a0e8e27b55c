/*
 * Sums attack, defense, speed and cost across a deck's slots. Each card's stats are added, and its
 * equipment's attack, defense and speed are added only when equipment is set. Cost comes from the
 * card master alone. Totals are recomputed whenever the list is set or read through _getInfoList,
 * and the _Calculation* getters return whatever the last recomputation left.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.CardDeck {
public class DeckInfo {
	private CardDeckInfo[] _infoList;
	private int _calculationAttack = 0;
	private int _calculationDefense = 0;
	private int _calculationSpeed = 0;
	private int _calculationCost = 0;
	
	public DeckInfo(){
		
	}

	/// <summary>
	/// _userCardInfo.
	/// </summary>
	/// <returns>The userC card infolist.</returns>
	public CardDeckInfo[] _getInfoList{
		// Every read recalculates all four totals, so each access walks the whole array.
		get{
			calculationDeckInfo();
			return _infoList;
		}
	}
	
	/// <summary>
	/// The attack.
	/// </summary>
	public int _CalculationAttack{
		get{return _calculationAttack;}
	}
	
	/// <summary>
	/// The defense.
	/// </summary>
	public int _CalculationDefense{
		get{return _calculationDefense;}
	}
	
	/// <summary>
	/// The speed.
	/// </summary>
	public int _CalculationSpeed{
		get{return _calculationSpeed;}
	}
	
	/// <summary>
	/// The cost.
	/// </summary>
	public int _CalculationCost{
		get{return _calculationCost;}
	}
	
	/// <summary>
	/// Sets the userC infolist.
	/// </summary>
	/// <param name="list">List.</param>
	public void setCardDeckInfoList(CardDeckInfo[] list){
		_infoList = list;
		// The list has to be set before _getInfoList is read, because the calculation reads
		// _infoList.Length.
		calculationDeckInfo();
	}
	
	/// <summary>
	/// Calculation the deck info.
	/// </summary>
	private void calculationDeckInfo(){
		// The totals are reset first so that repeated recalculations don't pile up. For example,
		// cards with attack 100 and 50 plus one equipment with attack 20 give 170 on every run.
		_calculationAttack = 0;
		_calculationDefense = 0;
		_calculationSpeed = 0;
		_calculationCost = 0;
		
		for(int i=0;_infoList.Length > i;i++){
			_calculationAttack += _infoList[i]._ThumbnailBaseInfo._Card._CalculationCard._CalculationAttack;
			_calculationDefense += _infoList[i]._ThumbnailBaseInfo._Card._CalculationCard._CalculationDefense;
			_calculationSpeed += _infoList[i]._ThumbnailBaseInfo._Card._CalculationCard._CalculationSpeed;

			if(_infoList[i]._EquipmentBaseInfo != null){
				_calculationAttack += _infoList[i]._EquipmentBaseInfo._Equipment._CalculationEquipment._CalculationAttack;
				_calculationDefense += _infoList[i]._EquipmentBaseInfo._Equipment._CalculationEquipment._CalculationDefense;
				_calculationSpeed += _infoList[i]._EquipmentBaseInfo._Equipment._CalculationEquipment._CalculationSpeed;
			}
			
			_calculationCost += _infoList[i]._ThumbnailBaseInfo._Card._CardMaster.Cost;
		}
	}
}
}
