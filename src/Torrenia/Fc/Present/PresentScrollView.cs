/*
 * Virtual list of presents whose rows come from PresentModel.GetPresentInfos on each read of
 * Contents. Initialize hooks the model's tab stream to redraw, hands the model to every newly
 * created row, and sets the empty-list text before the first layout.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Present
{
	public class PresentScrollView : global::Modules.UI.VirtualScroll.VirtualScroll<PresentInfo>
	{
		#region Variables Serialize Field

        [SerializeField] private Text _emptyContentsText;

        #endregion

        protected override PresentInfo[] Contents{
			#region Variables
			get { return _presentModel.GetPresentInfos(); }

			#endregion
		}

		#region Variables


		private PresentModel _presentModel;

		#endregion

		#region Functions

		public IObservable<Unit> Initialize( PresentModel presentModel)
		{
			_presentModel = presentModel;

			//------------------------------------
			//      画面切り替え
			//------------------------------------
			_presentModel.OnUpdatePresentTypeAsObservable().Subscribe(x =>
			{
                // Checked before redrawing so the empty message matches the list just fetched.
                _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());

                this.UpdateContents()
				    .Subscribe()
				    .AddTo(this);
			}).AddTo(this);

			// Rows are created once and then recycled, so each one needs the model only at
			// creation.
			OnCreateItemAsObservable().Subscribe(x =>
			{
				var item = x.GetComponent<PresentScrollItemView>();
				item.setModel(_presentModel);
			}).AddTo(this);

            _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());

            return SetupContents();
		}

		#endregion
	}
}
