/*
 * Turns pointer down and up on a UI element into click-start, click-end and long-press callbacks.
 * OnPointerDown records the press time, and Update polls it each frame. If the pointer is still
 * down after longPressTime milliseconds, the long-press callback fires and the press is cleared. A
 * later pointer up then no longer reports a click end.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class BaseButton : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler
{
    public BaseButton() {
    }

    private void Update() {
        // With longPressTime at 200, a press held for 250 ms fires onLongPress on the first frame
        // after the 200 ms mark.
        if (isPress && (DateTime.Now - pressTime.Value).TotalMilliseconds > longPressTime) {
            onLongPress();
        } 
    }
	
	public void onLongPress()
	{
		if (_delegateLongPressEnd != null)
		{
			_delegateLongPressEnd();
		}
		// Clearing the press stops Update from firing again, and it also makes the following
		// OnPointerUp skip the click-end delegate.
		pressTime = null;
		isPress = false;
	}
	
	public delegate void Delegate();

    public void OnPointerDown(PointerEventData eventData) {
        // A press is recorded only while ButtonEx._isClick is false. Otherwise neither the start
        // callback runs nor the timer starts.
        if (!ButtonEx._isClick) {
            if (_delegateClickStart != null) {
                _delegateClickStart();
            }
            isPress = true;
            pressTime = DateTime.Now;
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        // Click end needs a press still active (no long press already fired) and a pointer that
        // was not dragged. The tap sound still plays in every case.
        if (isPress && _delegateClickEnd != null && !eventData.dragging) {
            _delegateClickEnd();
        }
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound._buttonTapSe);
        isPress = false;
    }

    private readonly int longPressTime = 200;
    public Delegate _delegateDragStart;
    public Delegate _delegateDragEnd;
    public Delegate _delegateClickStart;
    public Delegate _delegateClickEnd;
    public Delegate _delegateLongPressEnd;
    private bool isPress;
    private DateTime? pressTime;
}
