/*
 * A row of the facility-tier scroll list that shows one tier's explanation, required facility
 * level and required circle level. It switches its background and line sprites to the "on" pair
 * when the row is the facility's current tier. The scroll view injects the model through setModel
 * when the row is created, and the row uses it on each content update.
 */
using Modules.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle {
	public class FacilityDetailScrollItemView: VirtualScrollItem<CircleFacilityMasterDetailInformation> {

		[SerializeField]
		private Text _explanation;

		[SerializeField]
		private Text _facilityLevelText;

		[SerializeField]
		private Image _facilityLevelItemBg;

		[SerializeField]
		private Image _facilityLevelLine;

		[SerializeField]
		private Text _circleLevelText;

		[SerializeField]
		private Image _circleLevelItemBg;

		[SerializeField]
		private Image _circleLevelLine;

		[SerializeField]
		private Sprite _onItemBg;

		[SerializeField]
		private Sprite _onLine;

		[SerializeField]
		private Sprite _offItemBg;

		[SerializeField]
		private Sprite _offLine;

		private CircleFacilitiesModel _model;
		private CircleFacilityMasterDetailInformation _info;

		/// <summary>
		/// Must be called before UpdateContents, because setSprite reads the model.
		/// </summary>
		public void setModel(CircleFacilitiesModel model) {
			_model = model;
		}

		protected override void UpdateContents(CircleFacilityMasterDetailInformation content)
		{
			_info = content;

			_explanation.text = _info._EffectExplanation;
			_facilityLevelText.text = _info._FacilityLevel.ToString();
			_circleLevelText.text = _info._CircleLevel.ToString();
			setSprite();
		}

		private void setSprite() {
			// The current tier is found again from the model's selection on every update, using
			// the facility's saved level and the circle level.
			var currentData = _model.getSelectCircleFacilityGroupUserInformation().getUserInformation(_model._SelectFacilityId).getMasterDetailInformation(_model._CircleInformation._Level);
			// Rows are compared by their two thresholds, not by reference, so a row whose
			// thresholds both match the current tier is highlighted.
			var isCurrentData = _info._CircleLevel == currentData._CircleLevel && _info._FacilityLevel == currentData._FacilityLevel;

			if (isCurrentData) {
				_circleLevelItemBg.sprite = _onItemBg;
				_facilityLevelItemBg.sprite = _onItemBg;
				_circleLevelLine.sprite = _onLine;
				_facilityLevelLine.sprite = _onLine;
			} else {
				_circleLevelItemBg.sprite = _offItemBg;
				_facilityLevelItemBg.sprite = _offItemBg;
				_circleLevelLine.sprite = _offLine;
				_facilityLevelLine.sprite = _offLine;
			}
		}
	}
}
