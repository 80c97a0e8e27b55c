/*
 * Forwards pointer, selection, move and submit events from this object to a target Button. Clicks
 * and the target's interactable state are gated by static state shared by every instance: a
 * click-in-progress flag and the last coroutine started through buttonStartCoroutine. A shared
 * counter tracks how many such coroutines are running. While any of them runs, _coroutine stays
 * set, so every bypassed button turns non-interactable and ignores clicks until the count drops
 * back to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

public class BypassButtonEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ISubmitHandler, IMoveHandler, ISelectHandler, IDeselectHandler {

	public Button target;
	public static bool _isNotUse = true;
	public static Coroutine _coroutine = null ;
	private bool _isUsing = false;
	private static int _runningCount = 0;
	private int _ownRunning = 0;

	private void OnDestroy()
	{
		// Unity stops a destroyed MonoBehaviour's coroutines, so the decrement after the yield in
		// buttonStartCoroutine never runs; this returns this instance's outstanding counts to the
		// shared lock.
		if (_ownRunning > 0)
		{
			ReleaseLock(_ownRunning);
		}
	}

	private static void ReleaseLock(int count)
	{
		// Clamped at zero, and _coroutine is cleared only then, so one finishing coroutine does
		// not unlock while others are still counted.
		_runningCount -= count;
		if (_runningCount <= 0)
		{
			_runningCount = 0;
			_coroutine = null;
		}
	}

	private void Update()
	{
		// Unlocked state: no forwarded click is in progress and no tracked coroutine is running.
		// Otherwise the target is forced non-interactable while _isUsing is false.
		if (_isNotUse && _coroutine == null)
		{
			target.interactable =true;
		}
		else
		{
			if (!_isUsing)
			{
				target.interactable = _isUsing;
			}
		}
	}

	public  void OnPointerClick(PointerEventData eventData)
	{
		if (_isNotUse && _coroutine == null)
		{
			// The static flag is lowered around the forwarded call, so a click reaching any bypass
			// instance while the target's handlers run is dropped.
			_isNotUse = false;
			target.OnPointerClick(eventData);
			_isNotUse = true;
		}
	}



	public  void OnSubmit(BaseEventData eventData)
	{
		target.OnSubmit (eventData);
	}
	public  void OnDeselect(BaseEventData eventData)
	{
		if(target !=null)
		{
			target.OnDeselect(eventData);
		}
	}

	public  void OnMove(AxisEventData eventData)
	{
		if(target !=null)
		{
			target.OnMove(eventData);
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		if(target !=null)
		{
			target.OnPointerDown(eventData);
		}
	}

	public  void OnPointerEnter(PointerEventData eventData)
	{
		if(target !=null)
		{
			target.OnPointerEnter(eventData);
		}
	}

	public  void OnPointerExit(PointerEventData eventData)
	{
		if(target !=null)
		{
			target.OnPointerExit(eventData);
		}
	}

	public  void OnPointerUp(PointerEventData eventData)
	{
		if(target !=null)
		{
			target.OnPointerUp(eventData);
		}
	}

	public  void OnSelect(BaseEventData eventData)
	{
		if(target !=null)
		{
			target.OnSelect(eventData);
		}
	}

	public IEnumerator buttonStartCoroutine(IEnumerator coroutine)
	{
		// _coroutine is set before the yield, so the lock takes effect on the next Update and
		// click. The counts are taken back after the started coroutine completes.
		Coroutine started = StartCoroutine(coroutine);
		_coroutine = started;
		_runningCount++;
		_ownRunning++;
		yield return started;
		_ownRunning--;
		ReleaseLock(1);
	}

}
