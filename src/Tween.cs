/*
 * Interpolates linearly from a start value to an end value over a time span on a temporary
 * GameObject. The callback gets (value, false) each frame, then (end, true) once, and then the
 * object destroys itself.
 */
using UnityEngine;
using System;

public class Tween : MonoBehaviour {

	public enum EaseType
	{
		Linear
	}

	float _startNum;
	float _endNum;
	float _time;
	Action<float, bool> _callback;

	float _timer;

	EaseType _easeType;

	bool _isPositive;

	/// <summary>
	/// トゥイーンクラスをシーン内に生成しアニメーションします
	/// </summary>
	public static void startTween(float start, float end, float time, Action<float, bool> callback, EaseType type = EaseType.Linear)
	{
		GameObject tweenObj = new GameObject();
		Tween tweenClass = tweenObj.AddComponent<Tween>();

		tweenClass._startNum = start;
		tweenClass._endNum = end;
		tweenClass._time = time;
		tweenClass._callback = callback;
		tweenClass._easeType = type;
		// True when values rise or stay equal, which decides which side of the end counts as
		// overshoot.
		tweenClass._isPositive = tweenClass._startNum - tweenClass._endNum <= 0;
	}

	void Update() 
	{
		_timer += Time.deltaTime;

		// The checks below stop the tween once the value passes the end in its direction of travel
		// or the timer exceeds the time. The final callback gets the exact end value rather than
		// this overshoot.
		float result = calcParameter();
		
		//終了
		if(_isPositive && result > this._endNum || _timer > _time)
		{
			endTween();
			return;
		}
		else if(!_isPositive && result < this._endNum || _timer > _time)
		{
			endTween();
			return;
		}


		_callback(result, false);
	}

	/// <summary>
	/// tween終了後の処理
	/// </summary>
	void endTween()
	{
		_callback(_endNum, true);
		Destroy(gameObject);
	}

	/// <summary>
	/// パラメータの計算
	/// </summary>
	float calcParameter()
	{
		float param = 0;
		
		switch(this._easeType)
		{
			case EaseType.Linear:
				// For start 0, end 10, time 2 and timer 0.5, this gives 0 + 10 / 2 * 0.5 = 2.5.
				param = this._startNum + ((_endNum - _startNum) / _time * _timer);
			break;
		
		}
		return param;
	}
}
