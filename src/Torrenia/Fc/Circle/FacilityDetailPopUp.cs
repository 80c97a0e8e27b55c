/*
 * Popup listing a facility's effect tiers, titled with the name of its current tier. The scroll
 * view is set up on the first open and only refreshed on later opens. The popup reads the selected
 * group and facility from CircleFacilitiesModel, and a touch-blocking image stays on from open
 * until the close animation's length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Circle
{
	public class FacilityDetailPopUp : MonoBehaviour
	{
	    [SerializeField]
	    private Animator _animator;

		[SerializeField]
	    private Camera _objPopupCamera;

		[SerializeField]
	    private Image _touchProtection;

		[SerializeField]
	    private GameObject _objPopup;

		[SerializeField]
	    private Text _facilityName;

		[SerializeField]
	    private FacilityDetailScrollView _facilityDetailScrollView;

		private bool initialized;
		private CircleFacilitiesModel _model;

		public IObservable<Unit> openFacilityDetailPopUp(CircleFacilitiesModel model)
		{
			_model = model;
			_objPopupCamera.gameObject.SetActive(true);
			_objPopup.SetActive(true);
			openPop();

			// The flag is set before subscribing, and Defer delays Initialize until the caller
			// subscribes. Setup therefore happens at most once, and only when the result is
			// subscribed.
			if (!initialized) {
				initialized = true;
				IObservable<Unit>[] observables = {
					Observable.Defer(() => _facilityDetailScrollView.Initialize(model))
				};

				setFacilityName();
	            return Observable.WhenAll(observables).AsUnitObservable();
			}

			// Later opens reuse the existing scroll view and only refresh its items for the
			// current selection.
			setFacilityName();
			return _facilityDetailScrollView.UpdateContents();
		}

		private void setFacilityName()
		{
			// Scans every group. If ids repeat, the last match wins, and it stays null if the
			// selected group is missing.
			CircleFacilityGroupUserInformation selectFacility = null;
			foreach(var information in _model._FacilityGroupInformations)
			{
				if(_model._SelectGroupId == information._GroupId)
				{
					selectFacility = information;
				}
			}

			// The title comes from the tier matching the facility's saved level and the model's
			// circle level.
			var detailInfo = selectFacility.getUserInformation(_model._SelectFacilityId);
			var masterDetailInfo = detailInfo._DetailInformation.getMasterDetailInformation(detailInfo._Level, _model._CircleInformation._Level);
	  
			_facilityName.text = masterDetailInfo._Name;
		}

		private void openPop() {
			_touchProtection.enabled = true;
			var current = _animator.GetCurrentAnimatorStateInfo (0);
			// The open animation is only started from the closed or default state, so a second
			// open while the popup is already open does not restart it.
			if (current.IsName("AnimationClose") || current.IsName("Default")) {
				_animator.CrossFade ("AnimationOpen", 0);
			}
		}

		public void cancelButton() {
			var current = _animator.GetCurrentAnimatorStateInfo (0);
			if (current.IsName("AnimationOpen")) {
				_animator.CrossFade ("AnimationClose", 0);
				_animator.Update (0);
			}
			// Read after the animator has applied the switch, so this reports the current state,
			// and its length sets how long touch protection lasts.
			var next = _animator.GetCurrentAnimatorStateInfo (0);
			StartCoroutine(closeCameraAnimetion(next.length));
		}

		private IEnumerator closeCameraAnimetion(float length)
		{
			// Touch protection is released only after the given time. The null check skips an
			// Image that is unassigned or destroyed by then.
			yield return new WaitForSeconds(length);
			if(_touchProtection != null)
			{
				_touchProtection.enabled = false;
			}
		}
	}
}
