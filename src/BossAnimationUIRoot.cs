using UnityEngine;


/// <summary>
/// バトルアニメーションUIのルートクラス
/// </summary>
public class BossAnimationUIRoot : MonoBehaviour {
	//状態
	public enum UIState {
		None,
		TouchUI,
		SuccessUI,
		FailUI,
		StartUI,
	}

	//UI自体のアニメーション
	[SerializeField] Animator _animator;

	/// <summary>
	/// 状態を変更します
	/// </summary>
	/// <param name="state">The state change to.</param>
	public void setState( UIState state ) {
		_animator.SetInteger( "state", (int)state );
	}

	#region アニメーションイベント用

	public void playTouchSuccessSe()
	{
		SoundManager.Instance.playSE (DefsSound.SE.se_044);
	}
	#endregion

}
