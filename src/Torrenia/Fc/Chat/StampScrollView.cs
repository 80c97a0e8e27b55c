/*
 * Shows rows of stamps in a virtual scroll list, taking its contents from the model on each read,
 * so Initialize must set the model first. Initialize gives each created row the model and
 * subscribes to stamp list updates. On each update it sets the empty-text visibility and refreshes
 * the list, with no value check and no scroll adjustment.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// スタンプビューのスクロール表示
	/// </summary>
	public class StampScrollView : VirtualScroll<StampInformationList>
	{

		protected override StampInformationList[] Contents { get { return _model.getStampInformationList (); } }

		// 表示モデル
		private ChatFunctionModel _model;

		// スタンプが空だったときに表示するテキスト
		[SerializeField]
		private Text _emptyContentsText;

		// Use this for initialization
		public  IObservable<Unit>  Initialize (ChatFunctionModel model) {
			_model = model;
			// アイテムの初期化
			OnCreateItemAsObservable ()
				.Subscribe (x => {
					StampScrollItemView StampScrollItemView = x.GetComponent<StampScrollItemView>();
					StampScrollItemView.setModel(_model);
				})
				.AddTo (this);

			// スタンプ更新Observerの登録
			_model.OnUpdateStmapViewListAsObservable ()
				.Subscribe (x => {
					_emptyContentsText.gameObject.gameObject.SetActive (Contents.IsEmpty ());
					// The subscription starts the refresh immediately; the handler does not wait
					// for it.
					UpdateContents().ToYieldInstruction();
				})
				.AddTo (this);

			// スタンプなし用テキスト表示の調整
			_emptyContentsText.gameObject.gameObject.SetActive (Contents.IsEmpty ());

			// アイテムの更新
			return SetupContents();
		}
	}

}
