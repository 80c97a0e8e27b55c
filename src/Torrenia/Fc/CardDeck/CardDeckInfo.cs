/*
 * Holds one deck slot: a card's thumbnail info, an optional equipment thumbnail, its deck order
 * and defense order, and a temporary defense order that starts at -1. The card id is read live
 * through the card thumbnail, so replacing the card via set changes the id used by _UserCardId,
 * the matching check and Serialize.
 */
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardDeck {
public class CardDeckInfo {
	private int
		_userCardId;
	private int
		_deckOrderNumber;
	private int
		_defenseOrderNumber;
	/// <summary>
	/// -1 means no temporary defense order has been chosen, and only setTmpDefenseOrderNumber
	/// changes it.
	/// </summary>
	private int
		_tmpDefenseOrderNumber = -1;
	private ThumbnailBaseInfo
		_thumbnailBaseInfo;
	private ThumbnailBaseInfo
		_equipmentBaseInfo;
	
	
	
	/// <summary>
	/// Initializes a new instance of the <see cref="CardDeckInfo"/> class.
	/// </summary>
	/// <param name="cardInfo">Card info.</param>
	/// <param name="equipmentInfo">Equipment info.</param>
	/// <param name="deckOrderNumber">Deck order number.カード順番</param>
	/// <param name="defenseOrderNumber">Defense order number.カード防御順番</param>
	public CardDeckInfo(ThumbnailBaseInfo cardInfo, ThumbnailBaseInfo equipmentInfo, int deckOrderNumber, int defenseOrderNumber){
		_thumbnailBaseInfo = cardInfo;
		_equipmentBaseInfo = equipmentInfo;
		
		_deckOrderNumber = deckOrderNumber;
		_defenseOrderNumber = defenseOrderNumber;
	}
	
	
	public int _UserCardId{
		get{return _thumbnailBaseInfo._Card._UserCard._UserCardId;}
	}
	
	public int _DeckOrderNumber{
		get{return _deckOrderNumber;}
	}
	
	public int _DefenseOrderNumber{
		get{return _defenseOrderNumber;}
	}
	
	public int _TmpDefenseOrderNumber{
		get{return _tmpDefenseOrderNumber;}
	}
	
	public ThumbnailBaseInfo _ThumbnailBaseInfo{
		get{return _thumbnailBaseInfo;}
	}
	
	public ThumbnailBaseInfo _EquipmentBaseInfo{
		get{return _equipmentBaseInfo;}
	}
	
	public void setOrderNumber(int orderNum){
		_deckOrderNumber = orderNum;
	}
	
	public void setDefenseOrderNumber(int orderNum){
		_defenseOrderNumber = orderNum;
	}
	
	public void setTmpDefenseOrderNumber(int orderNum){
		_tmpDefenseOrderNumber = orderNum;
	}
	
	/// <summary>
	/// A defenseOrderNumber of -1, the default, keeps the current defense order and only swaps the
	/// card.
	/// </summary>
	public void set(ThumbnailBaseInfo userCardInfo, int defenseOrderNumber = -1){
		_thumbnailBaseInfo = userCardInfo;
		if(defenseOrderNumber != -1){
			_defenseOrderNumber = defenseOrderNumber;
		}
	}
	
	public void setEquipmentInfo(ThumbnailBaseInfo equipmentInfo){
		_equipmentBaseInfo = equipmentInfo;
	}
	
	/// <summary>
	/// The temporary defense order and the equipment are not compared, so two slots that differ
	/// only there still match.
	/// </summary>
	public bool isNotComparison(CardDeckInfo info){
		// Compares the live card id, the deck order and the defense order.
		// Returns true when all three fields match.
		if(info._UserCardId == _UserCardId 
		   && info._deckOrderNumber == _deckOrderNumber
		   && info._defenseOrderNumber == _defenseOrderNumber){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Writes the card id and the defense order plus one, so card id 1234 at defense order 0 gives
	/// "1234-1".
	/// </summary>
	public string Serialize(){
		int _userCardId = _thumbnailBaseInfo._Card._UserCard._UserCardId;
		return _userCardId.ToString() + "-" + (_defenseOrderNumber + 1).ToString();
	}
}
}
