/*
 * Popup where the player chooses how much gold to invest in a facility. It previews the resulting
 * level, progress, remaining gold and effect before confirming. initialize subscribes to the
 * model's open event and wires the buttons. Each amount button changes the model's pending gold
 * and redraws, and Decide closes the popup and runs the model's investment. An Animator state on
 * layer 0 gates open, close and decide, so input is ignored while a transition plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Circle
{
	[RequireComponent(typeof(Animator))]
	public class CircleInvestmentPopUp : MonoBehaviour
    {
        [SerializeField]
        private Camera _popupCamera;

        [SerializeField]
		private Text _name;

        [SerializeField]
        private Text _level;

		[SerializeField]
		private Image _thumbnail;

		[SerializeField]
		private Slider _experienceSlider;

		[SerializeField]
		private List<ButtonExtension> _consumedPlusButtonList;

		[SerializeField]
		private List<ButtonExtension> _consumedMinusButtonList;

		[SerializeField]
		private Text _nextExperience;

		[SerializeField]
		private Text _explanation;

		[SerializeField]
		private Text _consumptionDifferenceGold;

        [SerializeField]
        private Text _consumedGold;

		[SerializeField]
        private ButtonEx _decideButton;

		[SerializeField]
        private ButtonExtension _decideButtonExtension;

		[SerializeField]
        private ButtonEx _closeButton;

        private CircleFacilitiesModel _circleFacilitiesModel;
        private CircleFacilityUserInformation _info;

        private Animator _animator;

        /// <summary>
        /// Must run before the model raises its open event, otherwise the popup does not react to
        /// it.
        /// </summary>
        public IEnumerator initialize(CircleFacilitiesModel model)
        {
            _animator = GetComponent<Animator>();
            _circleFacilitiesModel = model;

			_circleFacilitiesModel.OnOpenCircleFacilityInformationAsObservable().Subscribe(open);

			setButtonActions();
            yield return true;
        }

		private void setButtonActions()
		{
			_closeButton.onClick.AddListener(()=> 
			{
				StartCoroutine(close());
			});

            // Presses made during an open or close animation are dropped.
            _decideButton.onClick.AddListener(() =>
			{
				if(isPlayAnimation())
				{
					return;
				}
				StartCoroutine(close());
				// ToYieldInstruction subscribes to the investment observable, which starts it.
				// Nothing here waits for it to finish.
				_circleFacilitiesModel.ExeInvest().ToYieldInstruction();
			});

            // Entries 0, 1 and 2 of each list stand for steps of 1,000, 10,000 and 100,000 gold,
            // so each list needs at least three entries. The model applies the change for this
            // facility, and the view is redrawn from the model's new pending amount.
            _consumedPlusButtonList[0].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(1000, _info);
				updateView(_info);
			});
			_consumedPlusButtonList[1].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(10000, _info);
				updateView(_info);
			});
			_consumedPlusButtonList[2].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(100000, _info);
				updateView(_info);
			});

			// The minus buttons pass the same steps as negative amounts.
			_consumedMinusButtonList[0].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(-1000, _info);
				updateView(_info);
			});

			_consumedMinusButtonList[1].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(-10000, _info);
				updateView(_info);
			});

			_consumedMinusButtonList[2].Button.OnClickAsObservable().Subscribe(x => {
				_circleFacilitiesModel.changeConsumedGold(-100000, _info);
				updateView(_info);
			});
		}

        private void updateView(CircleFacilityUserInformation info)
        {
            _info = info;
			// The preview uses saved gold plus pending gold. With thresholds {1:0, 2:100, 3:300},
			// saved 50 and pending 100, the preview level is 2.
			var levelInformation = _info._DetailInformation.getCircleFacilityLevelUpInformation(info._Exp + _circleFacilitiesModel._ConsumedGold);
            var circleInformation = CircleInformationCache.getCacheCircleInformation();

			// The circle level is read from CircleInformationCache here, not from the model.
			var detailInfo = _info._DetailInformation.getMasterDetailInformation(levelInformation._Level, circleInformation._Level);
            _name.text = detailInfo._Name;

            var level = levelInformation._Level;
            var nextExp = levelInformation._NextExp;
            _explanation.text = detailInfo._EffectExplanation;
			_thumbnail.sprite = CommonObject.Instance._CircleAssetBundleManager.getFacilitySprite(_info._GroupId, _info._Id, detailInfo._GraphicId);
            _level.text = level.ToString();
            // The remaining amount counts from the previewed total. In the example above it shows
            // あと150 (300 − 150), and at max level it shows "Lv.Max".
            _nextExperience.text = !levelInformation._IsMaxLevel ? "あと" + (nextExp - (_info._Exp + _circleFacilitiesModel._ConsumedGold)).ToString() : "Lv.Max";
            _experienceSlider.value = levelInformation.getLevelUpSliderValue();
            // Shows the held gold and what would remain after the pending amount, for example
            // "50000 > 49000".
            _consumptionDifferenceGold.text = _circleFacilitiesModel._PossessionGold.ToString() + " > " + (_circleFacilitiesModel._PossessionGold - _circleFacilitiesModel._ConsumedGold).ToString();
            _consumedGold.text = _circleFacilitiesModel._ConsumedGold.ToString();

			// Decide is enabled only when the pending amount is positive.
			_decideButtonExtension.Button.interactable = _circleFacilitiesModel._ConsumedGold > 0 ? true : false;
        }


        /// <summary>
        /// Ignored while an animation is playing. Otherwise the view is filled before the camera is
        /// shown, and the open animation starts at once because of the zero fade time.
        /// </summary>
        private void open(CircleFacilityUserInformation info)
        {
            if(!isPlayAnimation())
            {
                updateView(info);
                _popupCamera.gameObject.SetActive(true);
				_animator.CrossFade("OpenAnimation", 0);
                StartCoroutine(waitPlayAnimation());
            }
		}

		public IEnumerator close(bool isCancelAction = false)
		{
            if(!isPlayAnimation())
            {
                _animator.CrossFade("CloseAnimation", 0);
                yield return StartCoroutine(waitPlayAnimation());
            }
		}

        public IEnumerator waitPlayAnimation()
        {
            // The first frame is yielded before checking, so the state just set by CrossFade is in
            // effect. Otherwise the previous finished state would end the wait at once.
            do
            {
                yield return null;
            } while(isPlayAnimation());
        }

        /// <summary>
        /// The state counts as playing until normalizedTime on layer 0 reaches 1.
        /// </summary>
        public bool isPlayAnimation()
        {
            return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 ? false : true;
        }
	}
}
