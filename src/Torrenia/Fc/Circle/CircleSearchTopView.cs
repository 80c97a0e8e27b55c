/*
 * Drives the circle search screen from a CircleSearchTopModel. initialize wires the model's
 * streams, sets up the child panels and applies the current tab. Each tab change then runs as one
 * coroutine that closes both panels, updates the model, fetches the list when needed and opens the
 * matching panel. A flag blocks a second switch while one is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Circle
{
	public class CircleSearchTopView : MonoBehaviour
	{
		[SerializeField] private SlideItem _objSlideItem;
		[SerializeField] private CircleSearchTopMenu _menu;
		[SerializeField] private ButtonEx _allRejectionButton;
		[SerializeField] private ButtonEx _sortPolicyButton;
		[SerializeField] private SearchCircleScrollView _searchCircleScrollView;

		[SerializeField] private CreateCircleView _createCircleView;
		[SerializeField] private CircleListView _circleListView;
		

		public ButtonEx _AllRejectionButton {
			get { return _allRejectionButton; }
		}
		
		private CircleSearchTopModel _model;
		private bool _isChangeAnimation;

		public IEnumerator initialize(CircleSearchTopModel model)
		{
			_model = model;
			
			// Subscribed first so these subjects exist before later calls emit on them. AddTo ends
			// the subscriptions when this object is destroyed.
			_model.OnChangeCircleViewAsObservable().Subscribe(x =>
			{
				onChangeCircleView(x);
			}).AddTo(this);

			_model.OnChangeAllRejectionButtonAsObservable().Subscribe(updateButtons).AddTo(this);
			
			_circleListView.initialize(_model);

			yield return _createCircleView.initialize(true);
			
			_menu.setModel(_model);
			_menu.updateView(_model._ViewStatus);
			updateButtons(_model._ViewStatus);
			_model.changeViewType(_model._ViewStatus);

			yield return _searchCircleScrollView.Initialize(_model).ToYieldInstruction();
		}

		public void onChangeCircleView(CircleSearchTopModel.ViewStatus status, bool isInitialize = false)
		{
			StartCoroutine(changeCircleView(status, isInitialize));
		}

		IEnumerator changeCircleView(CircleSearchTopModel.ViewStatus status, bool isInitialize)
		{
			// Outside initialization, choosing the current tab again, or switching while a switch
			// is running, does nothing.
			if (!isInitialize)
			{
				if (_model._ViewStatus == status)
				{
					yield break;
				}

				if (_isChangeAnimation)
				{
					yield break;
				}
			}
			
			_isChangeAnimation = true;
			
			yield return StartCoroutine(_createCircleView.close(false));
			yield return StartCoroutine(_circleListView.close(false));
			_menu.updateView(status);
			_model.changeViewType(status);
			
			if (status != CircleSearchTopModel.ViewStatus.Create)
			{
				// Buttons update only after the fetch, because the reject-all button depends on
				// the length of the refreshed list.
				yield return _model.FetchCircleInfos().ToYieldInstruction();
				updateButtons(status);
				yield return StartCoroutine(_circleListView.open());
			}
			else
			{
				updateButtons(status);
				yield return StartCoroutine(_createCircleView.open());
			}

			// Waits one more frame before the next switch is allowed.
			yield return null;
			
			_isChangeAnimation = false;
		}

		private void updateButtons(CircleSearchTopModel.ViewStatus status)
		{
			if (status != CircleSearchTopModel.ViewStatus.Application)
			{
				// The reject-all button needs the Solicitation tab and at least one visible entry;
				// && skips the list query on other tabs. Sort shows only on Recruitment.
				_allRejectionButton.gameObject.SetActive(status == CircleSearchTopModel.ViewStatus.Solicitation && _model.GetSearchCircleInfos().Length > 0);
				_sortPolicyButton.gameObject.SetActive(status == CircleSearchTopModel.ViewStatus.Recruitment);
			}
			else
			{
				_allRejectionButton.gameObject.SetActive(false);
				_sortPolicyButton.gameObject.SetActive(false);
			}
		}
	}
}
