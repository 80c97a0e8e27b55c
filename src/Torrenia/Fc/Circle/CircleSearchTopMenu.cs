/*
 * Tab menu for circle search: setModel stores the shared model and wires the buttons, four of
 * which switch the model's view status while the search button looks a circle up by numeric ID.
 * Event restrictions are applied once at that point, and updateView highlights the tab for a
 * status using the model's on and off sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Circle search top menu.
	/// </summary>
	public class CircleSearchTopMenu : MonoBehaviour
	{
		[SerializeField]
		private InputField _circleIdSearch;			//!<- サークルID検索バー
		[SerializeField]
		private ButtonEx _circleSearchButton;		//!<- サークル検索ボタン
		[SerializeField]
		private ButtonEx _circleListButton;			//!<- サークル一覧ボタン
		[SerializeField]
		private ButtonEx _createCircleButton;		//!<- サークル作成ボタン
		[SerializeField]
		private ButtonEx _solicitationListButton;	//!<- 入会依頼一覧ボタン
		[SerializeField]
		private ButtonEx _applicationListButton;	//!<- 申請中一覧ボタン

		private CircleSearchTopModel _model;	//!<- CircleSearchTopModel

		/// <summary>
		/// モデルをセット
		/// </summary>
		/// <param name="model">Model.</param>
		public void setModel(CircleSearchTopModel model)
		{
			// Each call adds another set of listeners, and the event restriction reads the model
			// only at this moment.
			_model = model;
			setButtonActions ();
		}

		/// <summary>
		/// ボタンにアクションを登録
		/// </summary>
		private void setButtonActions ()
		{
			_solicitationListButton.onClick.AddListener (() => {
				_model.changeCircleView (CircleSearchTopModel.ViewStatus.Solicitation);
			});

			_circleListButton.onClick.AddListener (() => {
				_model.changeCircleView (CircleSearchTopModel.ViewStatus.Recruitment);
			});

			_createCircleButton.onClick.AddListener (() =>{
				_model.changeCircleView (CircleSearchTopModel.ViewStatus.Create);
			});

			_applicationListButton.onClick.AddListener (()=> {
				_model.changeCircleView (CircleSearchTopModel.ViewStatus.Application);
			});

			_circleSearchButton.onClick.AddListener (() => {
				// An empty, non-numeric or out-of-range entry is ignored.
				int circleId;
				if (!string.IsNullOrEmpty (_circleIdSearch.text) && int.TryParse (_circleIdSearch.text, out circleId)) {
					// ToYieldInstruction subscribes to the observable, which starts the search;
					// nothing waits for its result here.
					var circleObservable =	_model.searchCiecleApiToId(circleId);
					circleObservable.ToYieldInstruction ();
				}
			});
			CircleEventButtonRestriction ();
		}

		/// <summary>
		/// サークルイベント時に加入・参加禁止
		/// 閲覧・承認系は行う
		/// </summary>
		private void CircleEventButtonRestriction()
		{
			// While the event flag is set, the ID field, search, solicitation list and application
			// list are disabled; the circle list and create buttons stay usable.
			_circleIdSearch.interactable = !_model.IsCircleEventFlg;
			_circleSearchButton.interactable = !_model.IsCircleEventFlg;
			_solicitationListButton.interactable = !_model.IsCircleEventFlg;
			_applicationListButton.interactable = !_model.IsCircleEventFlg;
		}

		/// <summary>
		/// 画像を切り替える。
		/// </summary>
		/// <param name="status">Status.</param>
		public void updateView(CircleSearchTopModel.ViewStatus status)
		{
			// Only the tab matching status gets the on sprite: for Recruitment the circle list
			// button is on and the other three are off. The search button is never changed.
			_createCircleButton.image.sprite = status == CircleSearchTopModel.ViewStatus.Create ? _model._OnButtonSprite : _model._OffButtonSprite;
			_solicitationListButton.image.sprite = status == CircleSearchTopModel.ViewStatus.Solicitation ? _model._OnButtonSprite : _model._OffButtonSprite;
			_circleListButton.image.sprite = status == CircleSearchTopModel.ViewStatus.Recruitment ? _model._OnButtonSprite : _model._OffButtonSprite;
			_applicationListButton.image.sprite = status == CircleSearchTopModel.ViewStatus.Application ? _model._OnButtonSprite : _model._OffButtonSprite;
		}
	}
}
