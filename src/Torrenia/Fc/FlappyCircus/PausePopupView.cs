/*
 * Pause popup for the flight training model. Opening it sets the game to Pause and raises a touch
 * blocker, and the play button closes it and resumes. The retire button closes it and opens a
 * confirm window with the confirming flag set, so Close and the later reopen skip the status and
 * blocker changes. Cancelling reopens the popup, and agreeing sets Retire and pushes the event top
 * scene.
 */
using System;
using Torrenia;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


namespace Torrenia.Fc.FlappyCircus
{
	public class PausePopupView : MonoBehaviour
	{
		[SerializeField] global::Modules.Effect.EffectController effectController;
		[SerializeField] Button playButton;
		[SerializeField] Button retireButton;
		[SerializeField] Text highScore;
		[SerializeField] Text totalScore;
		[SerializeField] ConfirmWindow confirmWindow;
		[SerializeField] GameObject touchBlock;


		/// <summary>
		/// True while the retire confirmation is up; Open and Close leave the game status and touch
		/// blocker alone while it is set.
		/// </summary>
		bool confirming;
		FlightTrainingModel model;


		public void Initialize(FlightTrainingModel model)
		{
			this.model = model;

			this.playButton.OnClickAsObservable ().Subscribe (_ => {
				this.Close().Subscribe().AddTo(this);
			}).AddTo(this);

			this.retireButton.OnClickAsObservable ().Subscribe (_ => {
				this.RetireConfirm ();
			}).AddTo(this);

			this.confirmWindow.OnCancelAsObservable ()
				.SelectMany (_ => this.confirmWindow.Close ())
				.SelectMany (_ => this.Open ())
				.Subscribe(_ => {
					// Cleared only after the popup has reopened, so Open still sees confirming as
					// true and does not set Pause a second time.
					this.confirming = false;
				})
					.AddTo(this);

			this.confirmWindow.OnAgreementAsObservable ()
				.Subscribe (_ => {
					this.confirming = false;
			model.SetGameStatus (GameStatus.Retire);
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.FlappyEventTop);
				}).AddTo(this);

			this.gameObject.SetActive (false);
		}

		public IObservable<Unit> Open()
		{
			if (!confirming) {
				model.SetGameStatus (GameStatus.Pause);
				touchBlock.SetActive (true);
			}
			this.gameObject.SetActive (true);
			// The #,0 format adds thousands separators and drops decimals, so 12345 becomes 12,345
			// pt.
			highScore.text = string.Format("{0:#,0} pt", CacheInstance.highScore);
			totalScore.text = string.Format("{0:#,0} pt", CacheInstance.totalScore);
			return this.effectController.Play ("Open");
		}

		public IObservable<Unit> Close()
		{
			return this.effectController.Play("Close")
				.Do(_ => {
					this.gameObject.SetActive(false);
					if(!confirming){
						this.touchBlock.SetActive(false);
						model.SetGameStatus(GameStatus.Resume);
					}
				})
				.AsUnitObservable();
		}

	void RetireConfirm()
	{
		this.confirmWindow.AgreementText=	"はい";
		this.confirmWindow.CancelText	=	"いいえ";
		this.confirmWindow.HeaderText	=	"確認";
		this.confirmWindow.ContentText=		"リタイアをすると今回のスコアは反映されません。\n本当によろしいですか？";
		this.confirming=true;
		this.Close()
			.Subscribe(__ => this.confirmWindow.Open().Subscribe().AddTo(this))
			.AddTo(this);
	}

	}
}
