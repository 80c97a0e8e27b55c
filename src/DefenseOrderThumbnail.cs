/*
 * Wraps one defense slot: a fixed slot number set in the inspector, a thumbnail and a button.
 * create fills the slot with a card model, callbacks and a deck order number. Clicks and long
 * presses call those callbacks with the slot itself. getDeckParam reports the slot's card, deck
 * order and defense order together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]

public class DefenseOrderThumbnail : MonoBehaviour
{
	[SerializeField] CreateThumbnailDeckViewNode _thumbnail;
	[SerializeField] ButtonEx _button;

	/// <summary>
	/// Slot number set in the inspector. It is matched against DeckParam defense orders and used as
	/// a 1-based list index by the owning view.
	/// </summary>
	[SerializeField] int _defenseOrder;
	public int _deckOrderNumber{get; private set; }

	public UnityAction<object> _clickAction{get; private set; }
	public UnityAction<object> _longPressAction{get; private set; }

	private Animator _animator;

	void Start()
	{
		// The long-press handler is connected only if create already supplied a long-press action
		// before Start runs.
		_button.onClick.AddListener(click);
		if(_longPressAction != null) {
			_button._delegateLongPressEnd	= longPress;
		}
		
		_animator = gameObject.GetComponent<Animator>();
	}

	void Update()
	{

	}

	public bool isIdenticalDefenseOrder(int defenseOrder)
	{
		return _defenseOrder == defenseOrder ? true : false;
	}
	
	public DeckParam getDeckParam()
	{
		return new DeckParam(_deckOrderNumber, _thumbnail._model.getThumbnailId(ThumbnailId.UserCardId), _defenseOrder);
	}

	public CreateThumbnailDeckViewNode _GetThumbnail
	{
		get{ return _thumbnail; }

		private set{}
	}

	public int _GetDefenseOrder
	{
		get{ return _defenseOrder; }

		private set{}
	}

	public void create(object obj, UnityAction<object> clickAction, UnityAction<object> longPressAction, int deckOrderNumber)
	{
		_clickAction 		= clickAction;
		_longPressAction 	= longPressAction;
		_deckOrderNumber	= deckOrderNumber;
		// The thumbnail gets no callbacks of its own; presses reach the caller through this slot.
		_thumbnail.create(obj, null);
	}

	public void startAnimation()
	{
		_animator.CrossFade("ScalingAnimation", 0.0f);
	}

	public void endAnimation()
	{
		_animator.CrossFade("None", 0.0f);
	}

	public void click()
	{
		if(_clickAction != null){
			_clickAction(this);
		}
	}
	public void longPress()
	{
		// A long press is passed on only when the slot holds a user card id above 0.
		if(_longPressAction != null && _thumbnail._model.getThumbnailId(ThumbnailId.UserCardId) > 0) {
			_longPressAction(this);
		}
	}
}
