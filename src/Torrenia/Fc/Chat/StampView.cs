/*
 * Shows and hides the stamp panel by switching the Animator between the "OpenAnimation" and
 * "CloseAnimation" states. Initialize subscribes to the model's open and send notifications, sets
 * up the scroll list, the close button and the icon row. Sending a stamp starts the close
 * animation and then waits for the model to write the bulletin board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// スタンプビュー
	/// </summary>
	[RequireComponent (typeof(Animator))]
	public class StampView : MonoBehaviour
	{
		// スタンプ一覧
		[SerializeField]
		private StampScrollView _stampScrollView;
		// データベースから取得したアイコン
		[SerializeField]
		private StampIconListView _stampIconListView;
		// 閉じるボタン
		[SerializeField]
		private ButtonEx _closeButton;

		// チャット機能のモデル
		private ChatFunctionModel _chatFunctionModel;

		// アニメータ
		private Animator _animator;

		// Use this for initialization
		public void Initialize (ChatFunctionModel model)
		{
			_chatFunctionModel = model;
			// スタンプビューを開くオブザーバの登録
			_chatFunctionModel.OnOpenStmapViewListAsObservable ()
				.Subscribe (openDebug)
				.AddTo (this);
			// チャット欄にスタンプを送るためのオブザーバの登録
			_chatFunctionModel.OnSendMessageAsObservable ()
				.Subscribe (setMessage)
				.AddTo (this);

			_animator = GetComponent<Animator> ();
			// スタンプ一覧の初期化
			_stampScrollView.Initialize (_chatFunctionModel).ToYieldInstruction ();
			// 閉じるボタンにコールバックを登録
			_closeButton.onClick.AddListener(() => {
				StartCoroutine(close());
			});
			// スタンプ一覧のアイコン欄の初期化
			_stampIconListView.Initialize (_chatFunctionModel);
			// スタンプ一覧のアイコン欄の更新
			_stampIconListView.UpdateContents();
		}

		/// <summary>
		/// Starts the open animation only when the notified value is false; a true value does
		/// nothing.
		/// </summary>
		public void openDebug(bool isOpen){
			if(!isOpen){
				StartCoroutine(open());
			}
		}

		public void setMessage(string str){
			StartCoroutine (setMessageInternal (str));
		}

		public IEnumerator setMessageInternal(string str){
			// Close runs as its own coroutine, so the write does not wait for the animation.
			StartCoroutine(close());
			yield return _chatFunctionModel.WriteBulletinBoardSystem ().ToYieldInstruction ();
		}

		/// <summary>
		/// 表示
		/// </summary>
		public IEnumerator open()
		{
			var currentState = _animator.GetCurrentAnimatorStateInfo (0);
			
			//既にOPEN状態か、アニメーションが流れているときは何もしない
			if(!isPlayAnimation() && !currentState.IsName("OpenAnimation"))
			{
				// A zero-length cross-fade jumps straight to the state, and then the coroutine
				// waits until that state finishes playing.
				_animator.CrossFade ("OpenAnimation", 0.0f);
				yield return StartCoroutine (waitPlayAnimation ());
			}
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public IEnumerator close()
		{
			var currentState = _animator.GetCurrentAnimatorStateInfo (0);
			//既にCLOSE状態か、アニメーションが流れているときは何もしない
			if(!isPlayAnimation() && !currentState.IsName("CloseAnimation"))
			{
				_animator.CrossFade ("CloseAnimation", 0.0f);
				yield return StartCoroutine (waitPlayAnimation ());
			}
		}

		/// <summary>
		/// アニメーションの状態が遷移中かどうか判定
		/// </summary>
		public bool isPlayAnimation()
		{
			// A normalizedTime below 1 means the current state on layer 0 has not yet played
			// through once.
			return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f ? true : false;
		}

		/// <summary>
		/// アニメーションが再生されるのを待機する
		/// </summary>
		public IEnumerator waitPlayAnimation()
		{
			// The do-while always yields at least one frame, so a state started by CrossFade is
			// checked only after the Animator has updated.
			do{
				yield return null;
			}while(isPlayAnimation());
		}
	}

}
