/*
 * Shows chat messages in a virtual scroll list whose rows come from the model's item view model on
 * each read of Contents, so Initialize must set the model before anything reads Contents.
 * Initialize gives each created row the model, subscribes to reload notifications, sets the
 * empty-text visibility and returns the observable that fills the list.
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
	/// チャットメッセージスクロール表示
	/// </summary>
	public class ChatMessageScrollView : VirtualScroll<ChatMessageInfo>
	{

		protected override ChatMessageInfo[] Contents { get { return _model._ChatMessageScrollItemViewModel.GetChatMessageInfos (); } }

		// 表示モデル
		private ChatFunctionModel _model;

		// メッセージが空だったときに表示するテキスト
		[SerializeField]
		private Text _emptyContentsText;

		// Use this for initialization
		public IObservable<Unit> Initialize(ChatFunctionModel model)
		{
			_model = model;
			// アイテムの初期化
			OnCreateItemAsObservable ()
				.Subscribe (x => {
				ChatMessageScrollItemView ChatMessageScrollItemView = x.GetComponent<ChatMessageScrollItemView>();
				ChatMessageScrollItemView.setModel(_model);
			})
				.AddTo (this);

			// メッセージ更新Observerの登録
			_model._ChatMessageScrollItemViewModel.OnReloadMessageAsObservable ()
				.Subscribe (x => {
				if(x){
					_emptyContentsText.gameObject.gameObject.SetActive (Contents.IsEmpty ());
					// ToYieldInstruction subscribes right away, so the refresh starts here without
					// this handler waiting for it to finish.
					UpdateContents().ToYieldInstruction();
					// 表示場所の調整
					if(Contents.Length > ListItems.Length - 3){
						CenterToItem(Contents.Length);
					}
				}
			})
				.AddTo (this);

			// メッセージなし用テキスト表示の調整
			_emptyContentsText.gameObject.gameObject.SetActive (Contents.IsEmpty ());

			// アイテムの更新
			return SetupContents();
		}
	}

}
