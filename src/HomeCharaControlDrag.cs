/*
 * Turns horizontal pointer drags into calls to the left or right callback, and clicks into the
 * click callback, supplied through setDelegate. A drag fires at most one callback, once the
 * pointer has moved more than _range along x from where it began. The _isDragAction flag then
 * keeps a following click from firing as well.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class HomeCharaControlDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerClickHandler {
	public delegate void Delegate();

	private Delegate _delegateLeft;
	private Delegate _delegateRight;
	private Delegate _delegateClick;

	public float _range = 20;

	private float _startPositionX;
	private bool _isExecDelegate;
	private bool _isDragAction = false;
	private int _charaCount;

	public void OnBeginDrag(PointerEventData eventData){
		this.init();
		this._startPositionX = eventData.position.x;
		// With one character or none there is nothing to swipe to.
		this._isExecDelegate = this._charaCount > 1;
	}

	public void OnDrag(PointerEventData eventData){
		if(this._isExecDelegate){
			// Positive when the pointer moved left: start 100, now 70 gives 30, above the default
			// 20, so the right delegate runs.
			var dragRange = this._startPositionX - eventData.position.x;
			if(dragRange < -(this._range)){
				this.execDragDelegate(_delegateLeft);
			} else if (dragRange > this._range){
				this.execDragDelegate(_delegateRight);
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData){
		if(!this._isDragAction){
			this.execDragDelegate(_delegateClick);
		}
		this.init();
	}

	private void init(){
		this._isExecDelegate = false;
		this._isDragAction = false;
	}

	public void setDelegate(Delegate left, Delegate right, Delegate click){
		this._delegateLeft = left;
		this._delegateRight = right;
		this._delegateClick = click;
	}

	public void setCharaCount(int count){
		this._charaCount = count;
	}

	/// <summary>
	/// Invoking a delegate that setDelegate never set throws.
	/// </summary>
	private void execDragDelegate(Delegate action){
		action();
		this._isExecDelegate = false;
		this._isDragAction = true;
	}
}
