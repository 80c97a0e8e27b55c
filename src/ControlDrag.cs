/*
 * Turns a horizontal pointer drag into a call to the left or right callback supplied through
 * setDelegate. A drag fires at most one callback, once the pointer has moved more than _range
 * along x from where it began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlDrag : MonoBehaviour, IBeginDragHandler, IDragHandler {
	public delegate void Delegate();

	private Delegate _delegateLeft;
	private Delegate _delegateRight;

	public float _range = 20;

	private float _startPositionX;
	private bool _isExecDelegate;

	public void OnBeginDrag(PointerEventData eventData){
		this._startPositionX = eventData.position.x;
		this._isExecDelegate = true;
	}

	public void OnDrag(PointerEventData eventData){
		if(this._isExecDelegate){
			// Positive when the pointer moved left.
			var dragRange = this._startPositionX - eventData.position.x;
			if(dragRange < -(this._range)){
				this.execDragDelegate(_delegateLeft);
			} else if (dragRange > this._range){
				this.execDragDelegate(_delegateRight);
			}
		}
	}

	public void setDelegate(Delegate left, Delegate right){
		this._delegateLeft = left;
		this._delegateRight = right;
	}

	private void execDragDelegate(Delegate action){
		action();
		this._isExecDelegate = false;
	}
}
