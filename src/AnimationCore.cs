/*
 * Serializable setting classes that the Unity inspector can show and save, grouping the options
 * for one iTween animation of a UI element. AttachedSetting bundles a BaseSetting for timing,
 * easing and looping, an ActionParam for what to tween and how, and a CallbackEvent with start and
 * end UnityEvents. CacheData holds a snapshot of position, rotation, scale and colour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class AttachedSetting
{
	public BaseSetting baseSet;
	public ActionParam param;
	public CallbackEvent callbackFunc;

	public AttachedSetting()
	{
		baseSet = new BaseSetting();
		param = new ActionParam();
		callbackFunc = new CallbackEvent();
	}
}

[System.Serializable]
public class BaseSetting
{
	public bool onStart;
	public float time;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;

	public BaseSetting()
	{
		onStart = false;
		// These defaults give a one-second linear tween with no delay, no loop and onStart off.
		time = 1.0f;
		delay = 0.0f;
		easeType = iTween.EaseType.linear;
		loopType = iTween.LoopType.none;
	}
}

[System.Serializable]
public class ActionParam
{
	public TweenTarget target;
	public TweenMode mode;
	public OptionData option;

	[System.Serializable]
	public class OptionData
	{
		public Vector3 vec;
		public Color color;
		public TargetColorType colorType;

		public OptionData()
		{
			vec = Vector3.zero;
			color = Color.white;
			colorType = TargetColorType.Text;
		}
	}

	public ActionParam()
	{
		// The defaults tween Position in To mode, with a zero vector and white Text colour from
		// OptionData.
		target = TweenTarget.Position;
		mode = TweenMode.To;
		option = new OptionData();
	}
}

[System.Serializable]
public class CallbackEvent
{
	public UnityEvent onStartedEvent;
	public UnityEvent onEndedEvent;
}

[System.Serializable]
public class CacheData
{
	public Vector3 pos;
	public Vector3 rot;
	public Vector3 scl;
	public Color color;

	public CacheData()
	{
		// The chained assignment sets all three vectors to zero, so the cached scale starts at
		// zero, not one.
		pos = rot = scl = Vector3.zero;
		color = Color.white;
	}
}
