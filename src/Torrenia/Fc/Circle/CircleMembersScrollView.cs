/*
 * Virtual scroll of circle members, with rows taken directly from the model's member array.
 * Initialize binds each created row to the model. Whenever the model announces a new list, it
 * redraws and toggles the empty-list message. It returns the initial setup observable for the
 * caller to await.
 */
using System;
using UnityEngine;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークルメンバー用スクロービュー
	/// </summary>
	public class CircleMembersScrollView : VirtualScroll<CircleMemberInfo>
	{
		[SerializeField]
		private Text _emptyContentsText;
		
		private CircleMembersModel _model;

		protected override CircleMemberInfo[] Contents
		{
			get { return _model._GetCircleMemberInfoList; }
		}

		public IObservable<Unit> Initialize(CircleMembersModel model)
		{
			_model = model;

			OnCreateItemAsObservable()
				.Subscribe(x => {
					var scrollItem = x.GetComponent<CircleMembersScrollItemView>();
					scrollItem.setModel(_model);
				})
				.AddTo(this);

			// 表示用情報配列更新通知
			_model.OnUpdateCircleMemberInfoListAsObservable()
				.Subscribe(x => {
					// The notification value is used as the empty-list message text, and the
					// message is shown only when the array is empty.
					_emptyContentsText.text = x;
					_emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
					UpdateContents().ToYieldInstruction();
				})
				.AddTo(this);
			
			_emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
			
			return SetupContents();
		}
	}
}
