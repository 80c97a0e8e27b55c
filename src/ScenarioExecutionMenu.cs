/*
 * Drives the side menu shown during scenario playback. initialize wires the toggle button to
 * slideAnimation and sets up the AUTO button. Each toggle tap plays a sound, is ignored while the
 * animator's base layer is still in its first pass of the current state, flips the in or out flag
 * and plays MoveIn or MoveOut. The menu buttons are made tappable as soon as a move-in starts, but
 * made untappable only after a move-out has finished playing. changeActive shows or hides the
 * toggle, every listed button and text, and the AUTO button together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;

using Torrenia.Fc.Scenario;

/// <summary>
/// シナリオ実行シーンのメニューを制御するため
/// </summary>
public class ScenarioExecutionMenu : MonoBehaviour {

    #region Variable

        #region Instance

            // メニュー表示用のアニメーター
            [SerializeField]
            private Animator _menuAnimator;

            // アニメーションをさせるためのボタン
            [SerializeField]
            private Button _animationButton;

            // ボタンのリスト
            [SerializeField]
            private List<Button> _buttonList;

            // ボタンのTextリスト
            [SerializeField]
            private List<Text> _buttonTextList;

            // AUTOボタン
            [SerializeField]
            private ScenarioAutoButton _autoButton;

        #endregion

        // メニューがIn画面の判定
        private bool _isInSide;

        // 開始時のアニメーションを防ぐための判定変数
        private bool _isFirst = true;

    #endregion

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void initialize(){
        // Each call adds one more listener, so calling this twice would run slideAnimation twice
        // per tap.
        _animationButton.onClick.AddListener( slideAnimation );
        _autoButton.Initialize();
    }

    #region changeActive

    /// <summary>
    /// ボタンの表示の制御
    /// </summary>
    /// <returns>処理内容</returns>
    /// <param name="isActive">値がtrue=表示  false=非表示</param>
    public void changeActive( bool isActive ){
        // Turns off both drawing and the Button component, so hidden buttons neither show nor
        // respond; interactable is left as the slide logic set it.
        _animationButton.image.enabled  = isActive;
        _animationButton.enabled        = isActive;
        foreach (var button in _buttonList) {
            button.image.enabled   = isActive;
            button.enabled         = isActive;
        }

        foreach (var buttonText in _buttonTextList) {
            buttonText.enabled         = isActive;
        }
        _autoButton.SetActive(isActive);
    }

    #endregion

	#region アニメーション切り替え処理

	/// <summary>
	/// アニメーションを実行するかどうかの判定用
	/// </summary>
	/// <returns>true:実行　false:実行しない</returns>
	public void slideAnimation(){
		// The sound plays even when the tap is then ignored because an animation is still running.
		SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_027);
		// すでに実行中の時はアニメーション処理を行わない
		if( _menuAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1){
			return ;
		}

		// sideフラグの切り立て
		_isInSide = !_isInSide;

		// 実際にアニメーションを実行する処理
		slideAnimationInternal();
	}
    #endregion

    #region slideAnimationInternal

	/// <summary>
	/// アニメーションを実行する処理
	/// </summary>
	private void slideAnimationInternal(){
		// On the first tap slideAnimation has already flipped _isInSide from false to true; this
		// branch forces true anyway and clears _isFirst, so the first tap always slides the menu
		// in.
		if( _isFirst ){
			_isInSide = true;
			_isFirst  = false;
			_menuAnimator.CrossFade("MoveInAnimation", 0.0f);
			StartCoroutine( slideAnimationInternalAfterActionToInSide() );
		}
		else if ( _isInSide ) {
			// _isInSide true means the menu moves in.
			_menuAnimator.CrossFade("MoveInAnimation", 0.0f);
			StartCoroutine( slideAnimationInternalAfterActionToInSide() );
		}
		else {
			// _isInSide false means the menu moves out, and buttons stay tappable until the
			// move-out ends.
			_menuAnimator.CrossFade("MoveOutAnimation", 0.0f);
			StartCoroutine( slideAnimationInternalAfterActionToOutSide() );
		}
	}
	#endregion

    #region slideAnimationInternalAfterActionToInSide
	/// <summary>
	/// 画面インした時後にボタンタップできるようにしている
	/// </summary>
	/// <returns>処理内容</returns>
	private IEnumerator slideAnimationInternalAfterActionToInSide(){
		// Runs in the same frame as the CrossFade, without waiting for the move-in to finish.
		foreach (var button in _buttonList) {
			button.interactable = true;
		}
		yield return true;
	}
	#endregion

    #region slideAnimationInternalAfterActionToOutSide
	/// <summary>
	/// 画面アウトした時にボタンを触れないようにしている
	/// </summary>
	/// <returns>チェック時間</returns>
	private IEnumerator slideAnimationInternalAfterActionToOutSide(){
		// The do-while waits at least one frame before the first check, so the check reads the
		// state after the CrossFade request rather than the state before it.
		do {
			yield return null;
		} while( isPlayAnimation() );
		foreach (var button in _buttonList) {
			button.interactable = false;
		}
	}
	#endregion

    #region isPlayAnimation

	/// <summary>
	/// アニメーションが流れている時はtrueを返す処理
	/// </summary>
	/// <returns><c>true</c>, if play animation was ised, <c>false</c> otherwise.</returns>
	private bool isPlayAnimation(){
		// Reads layer 0 only; any state whose normalizedTime has reached 1 counts as finished.
		return (_menuAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) ? true : false;
	}
	#endregion

}
