/*
 * Scroll list of all effect tiers for the facility chosen in CircleFacilitiesModel. It takes its
 * items from the cached master data. Initialize stores the model and the master map, hands the
 * model to each row as it is created, toggles the empty-list text and returns the setup
 * observable. The master cache must be filled before Initialize runs.
 */
using System;
using System.Collections.Generic;
using Extensions;
using Modules.UI.VirtualScroll;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Circle
{
	public class FacilityDetailScrollView : VirtualScroll<CircleFacilityMasterDetailInformation> {
		
		[SerializeField]
		private Text _emptyContentsText;

		private CircleFacilitiesModel _model;
		private Dictionary<int, CircleFacilityMasterInformation> _master;

		protected override CircleFacilityMasterDetailInformation[] Contents 
		{ 
			get
			{
				// Rebuilt on every read from the current selection, so a changed group or facility
				// takes effect on the next refresh. An unknown group id makes the indexer throw.
				return _master[_model._SelectGroupId].getCircleFacilityDetailInformation(_model._SelectFacilityId)._DetailInformations.ToArray();
			}
		}

		public IObservable<Unit> Initialize(CircleFacilitiesModel model)
		{
			_model = model;
			_master = CircleFacilityMasterInformationCache.getFacilityMasterInformation();
			
			// Each row gets the model when it is created. The subscription ends with this
			// component.
			OnCreateItemAsObservable().Subscribe(x => {
				var obj = UnityUtility.GetComponent<FacilityDetailScrollItemView>(x);
				obj.setModel(_model);
			}).AddTo(this);

			// The empty-list text shows only when the selected facility has no tiers.
			UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());

			return SetupContents();
		}
	}
}
