/*
 * Slides a UI element between an "in" and an "out" local position over _duration seconds, shaping
 * the motion with an animation curve. SetOutPosition must run first to capture both positions.
 * Slide then toggles direction based on the last slide started.
 */
using System.Collections;
using UnityEngine;

public class SlideAnimetion : MonoBehaviour
{
	public AnimationCurve _animCurve		= AnimationCurve.Linear(0, 0, 1, 1);
	public float	_duration   			= 1.0f;
	private bool	_isInPosition			= false;
	
	private Vector3 _inPosition				= new Vector3();
	private Vector3 _outPosition			= new Vector3();

	public void SetOutPosition(Vector2 screenScale, bool isMoveX)
	{
		// Both ends start from the current position, and only the in position then moves to the
		// screen edge on one axis. For example, x = 120 with width 800 puts it at 400, while x = 0
		// or -50 gives -400.
		_inPosition		 = gameObject.GetComponent<RectTransform>().localPosition;
		_outPosition	 = gameObject.GetComponent<RectTransform>().localPosition;

		if(isMoveX)
		{
			if(_inPosition.x > 0)
			{
				_inPosition.x = screenScale.x / 2;
			}
			else
			{
				_inPosition.x = (screenScale.x / 2) * -1;
			}
		}
		else
		{
			if(_inPosition.y > 0)
			{
				_inPosition.y = screenScale.y / 2;
			}
			else
			{
				_inPosition.y = (screenScale.y / 2) * -1;
			}
		}
	}

	public void SlideIn()
	{
		StartCoroutine(StartSlidePanel(true));
	}
	public void SlideOut()
	{
		StartCoroutine(StartSlidePanel(false));
	}

	public void Slide()
	{
		if(_isInPosition)
		{
			StartCoroutine(StartSlidePanel(false));
		}
		else
		{
			StartCoroutine(StartSlidePanel(true));
		}
	}

	IEnumerator StartSlidePanel(bool isSlideIn)
	{
		float	startTime = Time.time;
		Vector3 startPos  = transform.localPosition;
		// The flag flips when a slide starts, not when it ends, so calling Slide mid-motion
		// reverses from the current spot.
		_isInPosition	  = isSlideIn;
		Vector3 moveDistance;

		if(isSlideIn)
		{
			moveDistance = _inPosition - startPos;
		}
		else
		{
			moveDistance = _outPosition - startPos;
		}

		while (Time.time - startTime < _duration)
		{
			// The curve is sampled at elapsed/duration, from 0 up to just under 1; with the linear
			// curve, 0.5 s into a 1 s slide places the element halfway.
			transform.localPosition = startPos + moveDistance * _animCurve.Evaluate((Time.time - startTime) / _duration);
			yield return 0;
		}
		// Snaps to the exact end point, since the last loop frame stops short of t = 1.
		transform.localPosition = startPos + moveDistance;
	}
}
