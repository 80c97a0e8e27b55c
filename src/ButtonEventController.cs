/*
 * Sits in front of a UI Button and forwards pointer, selection, submit and move events to it.
 * Static fields shared by every instance let only one controller be pressed or clicked at a time.
 * Each Update raises a touch-filter image on the other controllers while a press, click or shared
 * coroutine is in progress. Multi-touch input, where more than one touch is down, is ignored for
 * most events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonEventController : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ISubmitHandler, IMoveHandler, ISelectHandler, IDeselectHandler
{
	private bool getIsUsingTarget()
	{
		if (ButtonEventController._usingTarget != null)
		{
			return this._target == ButtonEventController._usingTarget;
		}
		return false;
	}

	public void setAction(UnityAction action)
	{
		if (this._target != null)
		{
			this._target.onClick.AddListener(action);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		// The controller being pressed keeps its own filter off. The rest show it while any press
		// is active, and always while a click is dispatching or a shared coroutine is running.
		if (this._isUsing)
		{
			this._touchFilter.enabled = false;
		}
		else if (!ButtonEventController._isExclusionControl && ButtonEventController._coroutine == null)
		{
			this._touchFilter.enabled = ButtonEventController._isPress;
		}
		else
		{
			this._touchFilter.enabled = true;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Clicks are dropped while another click is dispatching or a coroutine started through
		// buttonStartCoroutine is running.
		if (!ButtonEventController._isExclusionControl && ButtonEventController._coroutine == null && Input.touchCount <= 1)
		{
			// The flag stays set only for the synchronous call to the target's click. Afterwards
			// all shared press state is reset so the next button can be used.
			ButtonEventController._isExclusionControl = true;
			this._target.OnPointerClick(eventData);
			ButtonEventController._isExclusionControl = false;
			ButtonEventController._usingTarget = null;
			ButtonEventController._isPress = false;
			this._isUsing = false;
		}
	}

	public void OnSelect(BaseEventData eventData)
	{
		if (this._target != null && Input.touchCount <= 1)
		{
			ButtonEventController._usingTarget = this._target;
			this._target.OnSelect(eventData);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Only the first press counts, because the static _isPress blocks presses on every other
		// controller until pointer up.
		if (this._target != null && !ButtonEventController._isPress && Input.touchCount <= 1)
		{
			this._target.OnPointerDown(eventData);
			ButtonEventController._isPress = true;
			this._isUsing = true;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (this._target != null && ButtonEventController._isPress)
		{
			// With several touches down, the Button is not told of the release, but the shared
			// press state is still cleared so input does not stay locked.
			if (Input.touchCount <= 1)
			{
				this._target.OnPointerUp(eventData);
			}
			ButtonEventController._usingTarget = null;
			ButtonEventController._isPress = false;
			this._isUsing = false;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (this._target != null && Input.touchCount <= 1)
		{
			this._target.OnPointerEnter(eventData);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (this._target != null)
		{
			this._target.OnPointerExit(eventData);
		}
	}

	public void OnSubmit(BaseEventData eventData)
	{
		this._target.OnSubmit(eventData);
	}

	public void OnDeselect(BaseEventData eventData)
	{
		if (this._target != null)
		{
			this._target.OnDeselect(eventData);
		}
	}

	public void OnMove(AxisEventData eventData)
	{
		if (this._target != null)
		{
			this._target.OnMove(eventData);
		}
	}

	public IEnumerator buttonStartCoroutine(IEnumerator coroutine)
	{
		// Storing the coroutine statically makes every controller refuse clicks and show its
		// filter until it finishes. The field is then cleared.
		ButtonEventController._coroutine = base.StartCoroutine(coroutine);
		yield return ButtonEventController._coroutine;
		ButtonEventController._coroutine = null;
	}

	public static bool _isExclusionControl;

	public static bool _isPress;

	public static Button _usingTarget;

	public static Coroutine _coroutine;

	[SerializeField]
	private Image _touchFilter;

	[SerializeField]
	private Button _target;

	private bool _isUsing;
}
