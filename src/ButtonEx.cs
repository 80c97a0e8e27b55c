using UnityEngine;
using System.Collections;
using System;
using UniRx;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 他の箇所のボタンパターンが気に入らないので独自で作る。
/// 作り方
/// Buttonの継承
/// Btnの名前はBtn
/// </summary>
#if UNITY_5_2 || UNITY_5_3_OR_NEWER
[AddComponentMenu("UI/ButtonEx", 30)]
#endif
public class ButtonEx : Button{

 	public DefsSound.TapSE _se = DefsSound.TapSE.select;		///< このボタンを押下したときに鳴らすSE

	public float _delayTime = 0.3f;		///< クリック不可になるまでの遅延時間　処理が終了し次第 クリック可能な状態にもなる

	public static bool _isClick;		///< クリックされたかどうか

	public IObservable<Unit> _OnClick { get { return this.OnClickAsObservable(); } }	///< notifies each click

	public System.Action _delegateLongPressEnd = null;	///< ロングプレスの終了

	public bool _isNavigation = false;	///< ナビゲーションが有効かどうか

	// 押されているかどうか
	private bool _isPress = false;
	// ロングプレスされたかどうか
	private bool _isLongPress = false;
	// ロングプレス時間
	private readonly int _longPressTime = 200;
	// ボタンを押下した日時
	private DateTime? _pressTime = null;

	protected override void OnEnable()
	{
		base.OnEnable ();

		// ナビゲーションが無効かどうかを判定
		if(_isNavigation == false)
		{
			// ナビゲーションを無効にする
			UnityEngine.UI.Navigation navigation = base.navigation;
			navigation.mode = UnityEngine.UI.Navigation.Mode.None;
			base.navigation = navigation;
		}
	}
	public void onLongPress (){
		_delegateLongPressEnd ();
		_pressTime = null;
		_isPress = false;
		_isLongPress = true;
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		_isPress = true;
		_isLongPress = false;
		_pressTime = System.DateTime.Now;
		base.OnPointerDown (eventData);
	}


	public override void OnPointerUp (PointerEventData eventData)
	{
		_isPress = false;
		base.OnPointerUp (eventData);
	}

	public override void OnPointerClick (PointerEventData eventData)
	{
		// クリックした直後の場合処理をしない。
		if (ButtonEx._isClick || eventData.clickCount > 1) {
			return;
		}

		ButtonEx._isClick = true;

		// 0だったら何も鳴らさない。
		if(_se != DefsSound.TapSE.none)
		{
			// タップで使うSEサウンドを再生する
			SingletonMonoBehaviour<SoundManager>.Instance.playSE ((DefsSound.SE)_se);
		}

		Observable.FromCoroutine (() => this.waitForClick ())
			.Subscribe ()
			.AddTo (this);
		
		if (_isLongPress) {
			return;
		}

		base.OnPointerClick (eventData);

	}
	
	void Update()
	{
		if (_isPress && _delegateLongPressEnd != null) {
			// 前回押した日時から何ミリ秒
			int time = (int)(System.DateTime.Now - _pressTime.Value).TotalMilliseconds;

			// 200ms以上の差がある場合
			if (time > _longPressTime) {
				// ロングプレス
				onLongPress ();
			}

		}
	}

	private IEnumerator waitForClick()
	{
		yield return new WaitForSeconds (_delayTime);
		ButtonEx._isClick = false;

	}

	protected override void OnDisable ()
	{
		ButtonEx._isClick = false;
		base.OnDisable ();
	}

	protected override void OnDestroy ()
	{
		ButtonEx._isClick = false;
		base.OnDestroy ();
	}


}
