/*
 * Shows one defense team as five slot icons, with the team cost and a leader marker. Clicking one
 * slot and then another swaps their cards. The same click sequence also moves the leader marker
 * when the leader's card takes part in the swap. getDeckData reads the slots back as DeckParam
 * entries ordered by deck order number. A long press fetches card detail and opens the detail
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CardDefenseDeckView : MonoBehaviour
{
	/// <summary>
	/// Slot tapped first in a swap. It is null while no swap is in progress.
	/// </summary>
	public DefenseOrderThumbnail _exchangeSource{get; private set; }
	public DefenseOrderThumbnail _exchangeDestination{get; private set; }
	public bool _isChangeSelect{get;private set;}

	[SerializeField] CardDetailWindow _detailWindow;

	[SerializeField] Text _teamNameText;
	[SerializeField] Text _costText;
	[SerializeField] Image _mainImage;
	/// <summary>
	/// Slot icons, indexed elsewhere by defense order minus 1, so they must be kept in defense
	/// order starting at 1.
	/// </summary>
	[SerializeField] List<DefenseOrderThumbnail> _icomImageList;
	private List<DeckParam> _deckList;

	private CreateThumbnailDeckViewNode _selectThumbnai;

	/// <summary>
	/// Flips on every click: true after the first tap of a swap, false after the second.
	/// </summary>
	private bool _flg   = false;
	/// <summary>
	/// Set when the first tap of a swap hit the leader's slot.
	/// </summary>
	private bool _tapLeaderFlg = false;
	/// <summary>
	/// Set when the first tap of a swap hit a non-leader slot.
	/// </summary>
	private bool _tapOtherFlg  = false;
	/// <summary>
	/// Holds the first-tapped non-leader slot so the leader can move there if the leader's slot is
	/// tapped second.
	/// </summary>
	private int _tempDepot;
	[SerializeField] private Image[] _leaderImage = new Image[5];
	/// <summary>
	/// Defense order (1 to 5) of the slot showing the leader marker. It indexes _leaderImage after
	/// subtracting 1.
	/// </summary>
	private int _leaderImageDepot = 1;


	void Start()
	{
		_exchangeDestination	= null;
		_exchangeSource	 		= null;
	}

	void Update()
	{

	}

	/// <summary>
	/// deckOrderNumber is each entry's position in deckList. The entry is placed in the icon whose
	/// defense order matches its own.
	/// </summary>
	public void setDeckData(string teamName, int maxCost, bool isActive, List<DeckParam> deckList)
	{
		_deckList	= deckList;
		_teamNameText.text	= teamName;

		_mainImage.enabled	= isActive ;

		int deckOrderNumber	= 0;
		foreach(DeckParam deck in _deckList) {
			CreateThumbnailNodeModel node		= new CreateThumbnailNodeModel();
			node.DeSerialize(new Dictionary<string, object>{
				{ DefsJsonKey.Thumbnail.USER_CARD_LIST, CacheMasterDataManager.getUserCardByPrimaryKey(deck._userCardId)},
				{ DefsJsonKey.Thumbnail.DECK_NUMBER, deckOrderNumber}
			});

			foreach(DefenseOrderThumbnail icon in _icomImageList) {
				if(!icon.isIdenticalDefenseOrder(deck._defenseOrderNumber)) {continue; }
				
				icon.create(node, clickThumbnail, longPressedThumbnail, deckOrderNumber);
				break;
			}

			deckOrderNumber++;
		}

		int total	= 0;
		foreach(DefenseOrderThumbnail icon in _icomImageList) {
            // Cost is summed over every icon in the list, not only the ones filled in the loop
            // above.
            total +=  icon._GetThumbnail._model.getThumbnailStatus( ThumbnailStatus.Cost );
		}

		// A total over the limit is shown in red. For example, 52 against 50 gives a red "52"
		// followed by " / 50".
		if(total > maxCost){
			_costText.text	= "<color=#FF0000FF>" + total.ToString() + "</color>" + " / " + maxCost.ToString();
		}
		else{
			_costText.text	= total.ToString() + " / " + maxCost.ToString();
		}
	}

	public List<DeckParam> getDeckData()
	{
		List<DeckParam> deckList	= new List<DeckParam>();

		// Gathers entries by deck order number 0 to 4. An icon whose deck order number falls
		// outside that range is not returned.
		for(int defenseOrderNumber = 0; defenseOrderNumber < 5; defenseOrderNumber++) {
			foreach(DefenseOrderThumbnail icon in _icomImageList) {
				DeckParam deck		= icon.getDeckParam();
				if(deck._deckOrderNumber != defenseOrderNumber){continue;}
				deckList.Add(deck);
			}
		}

        foreach( DeckParam deck in deckList )
        {
            Lg.d( deck.Serialize() );
        }

		return deckList;
	}

	/// <summary>
	/// The first tap starts a swap and the second finishes it. The flag logic then decides whether
	/// the leader marker follows the swapped card.
	/// </summary>
	public void clickThumbnail(object self)
	{
		DefenseOrderThumbnail thumbnail 		= self as DefenseOrderThumbnail;
		if(_exchangeSource == null) {
			startExchange(thumbnail);
		}
		else {
			endExchange(thumbnail);
		}
			_flg	= !_flg;

			// Trace with the leader in slot 1: tapping 1 then 3 sets _tapLeaderFlg, and the second
			// tap moves the leader to 3.
			if(thumbnail._GetDefenseOrder ==  _leaderImageDepot &&  _flg)
			{
				_tapLeaderFlg   = true;	
			}

			if(thumbnail._GetDefenseOrder ==  _leaderImageDepot && !_flg)
			{
				// Leader slot tapped second after another slot, say 3: the leader moves to 3, the
				// slot remembered in _tempDepot.
				if(_tapOtherFlg)
				{
					_leaderImageDepot = _tempDepot;
					_tapOtherFlg = false;
				}
				else
				{
					_tapLeaderFlg   = false;
				}
			}

			// Leader tapped first and another slot second: the leader follows its card to the
			// second slot.
			if(!_flg && _tapLeaderFlg && thumbnail._GetDefenseOrder !=  _leaderImageDepot)
			{
					_leaderImageDepot = thumbnail._GetDefenseOrder;
					_tapLeaderFlg   = false;
			}

			if(thumbnail._GetDefenseOrder !=  _leaderImageDepot &&  _flg)
			{
					_tempDepot =  thumbnail._GetDefenseOrder;
					_tapOtherFlg   = true;
			}

			// Two non-leader slots, say 2 then 3: the leader stays put and the temporary state
			// resets.
			if(thumbnail._GetDefenseOrder !=  _leaderImageDepot && !_flg)
			{
				if(_tapLeaderFlg)
				{
					_leaderImageDepot = thumbnail._GetDefenseOrder;
					_tapLeaderFlg = false;
				}
				else
				{
					_tempDepot = _leaderImageDepot;
					_tapOtherFlg = false;
				}
			}

			// The marker is redrawn only after the second tap, once the swap is complete.
			if(!_flg)
			{
				setLeaderImage(_leaderImageDepot);
			}
	}
	
	/// <summary>
	/// Hides every marker, then shows the one at index leaderImageDepot minus 1.
	/// </summary>
	private void setLeaderImage(int leaderImageDepot)
	{
		foreach(Image leaderImage in _leaderImage)
		{
			leaderImage.enabled = false;
		}
		_leaderImage[leaderImageDepot-1].enabled = true;
	}
	public void longPressedThumbnail(object self)
	{
		DefenseOrderThumbnail thumbnail 		= self as DefenseOrderThumbnail;
		StartCoroutine(getDetail(thumbnail));
	}

	public void startExchange(DefenseOrderThumbnail thumbnail)
	{
		_exchangeSource 		= thumbnail;
		_exchangeSource.startAnimation();
	}

	/// <summary>
	/// Swaps the card models between the two slots, and each slot takes the other's deck order
	/// number. The deck order therefore travels with the card while the defense slots stay fixed.
	/// </summary>
	public void endExchange(DefenseOrderThumbnail thumbnail)
	{
		_exchangeDestination	= thumbnail;
		CreateThumbnailNodeModel sourceModel		= _exchangeSource._GetThumbnail._model;
		CreateThumbnailNodeModel destinationModel	= _exchangeDestination._GetThumbnail._model;
		int sourceOrder	= _exchangeDestination._deckOrderNumber;
		int destinationOrder	= _exchangeSource._deckOrderNumber;
		_icomImageList[_exchangeSource._GetDefenseOrder - 1].create(destinationModel, clickThumbnail, longPressedThumbnail, sourceOrder);
		_icomImageList[_exchangeDestination._GetDefenseOrder - 1].create(sourceModel, clickThumbnail, longPressedThumbnail, destinationOrder);

		_exchangeSource.endAnimation();

		// Clearing both ends lets the next click start a new swap.
		_exchangeDestination = null;
		_exchangeSource	   = null;
	}

	/// <summary>
	/// Requests one user card's detail, then repacks the response's sub-objects under the keys
	/// UserCardDetailModel.DeSerialize reads.
	/// </summary>
	private IEnumerator getDetail(DefenseOrderThumbnail thumbnail)
	{
		ApiResult callback = null;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("user_card_id", thumbnail._GetThumbnail._model.getThumbnailId(ThumbnailId.UserCardId));
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_DETAIL, (ApiResult result) => {callback = result;}, param));
		Dictionary<string, object> ret = callback._data;

		param	= new Dictionary<string, object>();
		param.Add( DefsJsonKey.UserCard.DETAIL , JsonObject.GetJsonDicForKey(callback._data, "user_card_detail"));
		param.Add( DefsJsonKey.Card.DETAIL , JsonObject.GetJsonDicForKey(callback._data, "card_master"));
		param.Add( DefsJsonKey.Character.DETAIL , JsonObject.GetJsonDicForKey(callback._data, "chara_master"));
		param.Add( DefsJsonKey.Skill.MASTER , JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Skill.MASTER));
		var json	= param;
		UserCardDetailModel cardDetailModel	=new UserCardDetailModel();
		cardDetailModel.DeSerialize(json);
		StartCoroutine(OnOpenDetailWindow(cardDetailModel, thumbnail._GetThumbnail));
	}
	public IEnumerator OnOpenDetailWindow(UserCardDetailModel userDetail, CreateThumbnailNode thumbnail)
	{
		yield return StartCoroutine(_detailWindow.SetData(userDetail, thumbnail, false));
	}
}
