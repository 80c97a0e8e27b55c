using System;
using UnityEngine;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークル検索用スクロールビュー
	/// The circles of the list tab shown (search, invitations, applications); redrawn whenever
	/// the model reports a new list.
	/// </summary>
	public class SearchCircleScrollView : VirtualScroll<SearchCircleInfo>
	{
		[SerializeField]
		private Text _emptyContentsText;

		private CircleSearchTopModel _model;

		protected override SearchCircleInfo[] Contents
		{
			get { return _model.GetSearchCircleInfos(); }
		}

		/// <summary>
		/// The returned observable completes when the first setup is done; the caller yields on it.
		/// </summary>
		public IObservable<Unit> Initialize(CircleSearchTopModel model)
		{
			_model = model;

			OnCreateItemAsObservable()
				.Subscribe(x => {
					// Each item receives the model once, when it is created.
					x.GetComponent<SearchCircleScrollItemView>().setModel(_model);
				})
				.AddTo(this);

			_model.OnChangeShowTypeAsObservable()
				.Subscribe(_ => {
					_emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
					UpdateContents().ToYieldInstruction();
				})
				.AddTo(this);

			_emptyContentsText.gameObject.SetActive(Contents.IsEmpty());

			return SetupContents();
		}
	}
}
