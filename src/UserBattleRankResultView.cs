using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// Drives the rank result screen. It binds model values to the texts and rank sprite, counts points
/// one step per frame, and hands off to the rank-up or rank-down animation when a rank boundary is
/// crossed.
/// </summary>
public class UserBattleRankResultView : MonoBehaviour
{

	[SerializeField]
	private Image _charaImage;

	[SerializeField]
	private UserRankView _rankView;

	[SerializeField]
	private Text _rankPointText;

	[SerializeField]
	private Text _rankNextPointText;

	[SerializeField]
	private Animator _rankUpAnimator;

	[SerializeField]
	private Animator _rankRogoAnimator;

	[SerializeField]
	private Button _screanButton;

	[SerializeField]
	private UserBattleRankResultAnimController _animController;

	[SerializeField]
	private Image _cautinImage;

	[SerializeField]
	private Sprite _rankUpSprite;

	[SerializeField]
	private Sprite _rankDownSprite;

	UserBattleRankResultModel _model;

	/// <summary>
	/// Initialise the specified model.
	/// </summary>
	/// <param name="model">Model.</param>
	public void Initialise (UserBattleRankResultModel model)
	{
		this._model = model;
		this._model.viewRankPoint.Subscribe((int point) => { this._rankPointText.text = point.ToString () + "pt"; });
		this._model.viewNextRankPoint.Subscribe((int point) => {
			// At max rank a next-rank value of zero is shown as "-pt" rather than "0pt".
			if (_model.isRankMax && point == 0) {
				this._rankNextPointText.text = "-pt"; 
			} else {
				this._rankNextPointText.text = point.ToString () + "pt"; 
			}
		});
		this._model.viewRank.Subscribe((int rank) => { 
			this._rankView.setSprite(rank);
		});
		this._charaImage.sprite = this._model.charaSprite;

		this._model.pointUpSubJect.Subscribe (_ => this.startPointAnimation ())
		    .AddTo (this);

		// The completion callback runs once the subject is completed after the cut-in ends, and it
		// clears isAnimation and hides the cut-in.
		this._model.RanKUpAnimationSubJect.Subscribe (_ => this.StartRankAniamtion (), () => this.CompleteRankAnimation ())
		    .AddTo (this);

		this._screanButton.OnClickAsObservable ()
			.Subscribe (_ => this._model.screanButtonSubJect.OnNext (Unit.Default))
			.AddTo (this);
	}

	/// <summary>
	/// Starts the point animation.
	/// </summary>
	Action startPointAnimation {
		// The choice between up and down is made when the point subject fires, so isRankUp must
		// already be set by then.
		get { return _model.isRankUp ? (Action)PointUp : PointDown; }
	}

	/// <summary>
	/// Points the up.
	/// </summary>
	void PointUp ()
	{
		// This throwaway GameObject owns the per-frame subscription, so destroying it stops the
		// counting loop.
		var obj = new UnityEngine.GameObject(); 
		var count = 0;
		Observable.Select (this.UpdateAsObservable (), x => x)
			.Subscribe (unit => {
				// The boundary check comes before the end check, so crossing the next-rank
				// threshold hands off to the rank animation even when points remain. At max rank
				// no hand-off happens. The count waits here until the clip has changed the rank, and
				// isAnimation keeps the hand-off from starting again meanwhile.
				if (_model.before_rank_pt + count >= _model.viewNextRankPoint.Value && !_model.isRankMax) {
					if (!_model.isAnimation) {
						_model.RanKUpAnimationSubJect.OnNext (Unit.Default);
					}
					return;
				}

				// Each frame adds one point. With add_rank_pt of 5 the text reaches before+5 after
				// five frames and stops on the sixth.
				if (count >= _model.add_rank_pt) {
					CompletePointAnimation (obj);
					return;
				}
				++count;
				_model.SetPoint(_model.before_rank_pt + count);
			}).AddTo(obj);
	}

	/// <summary>
	/// Points the down.
	/// </summary>
	void PointDown ()
	{
		var obj = new UnityEngine.GameObject(); 
		var count = 0;
		Observable.Select (this.UpdateAsObservable (), x => x)
			.Subscribe (unit => {
				// Counting down, dropping below after_need_pt triggers the rank-down hand-off.
				if (_model.before_rank_pt + count < _model.after_need_pt) {
					if (!_model.isAnimation) {
						_model.RanKUpAnimationSubJect.OnNext (Unit.Default);
					}
					return;
				}

				// add_rank_pt is expected to be zero or negative here. With -3 the count goes 0,
				// -1, -2, -3 and then stops.
				if (count <= _model.add_rank_pt) {
					CompletePointAnimation (obj);
					return;
				}
				--count;
				_model.SetPoint(_model.before_rank_pt + count);
			}).AddTo(obj);
	}

	/// <summary>
	/// Snaps the shown value to the exact final total and reveals the screen button. Destroying obj
	/// ends the frame loop.
	/// </summary>
	void CompletePointAnimation (UnityEngine.GameObject obj)
	{
		_model.SetPoint (_model.before_rank_pt + _model.add_rank_pt);
		this._screanButton.gameObject.SetActive (true);
		UnityEngine.Object.Destroy (obj);
	}

	/// <summary>
	/// Starts the rank animation.
	/// </summary>
	void StartRankAniamtion ()
	{
		_model.isAnimation = true;
		// These subscriptions are added each time this method runs and live as long as this view.
		this._animController.animationEndSubject.Subscribe (_ => this.StartCutInAnimation ())
		    .AddTo (this);

		if (_model.isRankUp) {
			this._animController.animationSubject.Subscribe (_ => _model.RankUp ())
				.AddTo (this);
			// The animation controller's subjects are expected to fire during this clip. They
			// apply the model's rank change and then start the cut-in.
			this._rankRogoAnimator.Play ("RankUpAnim");
			return;
		} else {
			this._animController.animationSubject.Subscribe (_ => _model.RankDown ())
				.AddTo (this);
			this._rankRogoAnimator.Play ("RankDownAnim3");
		}
	}

	/// <summary>
	/// Starts the cut in animation.
	/// </summary>
	void StartCutInAnimation ()
	{
		var obj = new UnityEngine.GameObject ();
		_cautinImage.sprite = _cautinSprite;

		this._rankUpAnimator.gameObject.SetActive (true);
		Observable.Select (this.UpdateAsObservable (), x => x)
			.Subscribe (unit => {
				// The subject completes only after layer 0 of the cut-in animator reaches a
				// normalizedTime of 1.
				if (isPlayAnimation(this._rankUpAnimator)) {
					return;
				}

				_model.RanKUpAnimationSubJect.OnCompleted ();
				UnityEngine.Object.Destroy (obj);
			}).AddTo(obj);
	}

	/// <summary>
	/// Completes the rank animation.
	/// </summary>
	void CompleteRankAnimation ()
	{
		_model.isAnimation = false;
		this._rankUpAnimator.gameObject.SetActive (false);
	}


	Sprite _cautinSprite {
		get { return _model.isRankUp ? _rankUpSprite : this._rankDownSprite; }
	}

	bool isPlayAnimation (Animator animator)
	{
		// normalizedTime counts loops, so a value below 1 means the first play of the current
		// state is unfinished.
		return animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f;
	}
}
