/*
 * Passes the chat model to every serialized icon view, then fills the first four icons with stamp
 * groups 1 to 4 taken from the model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Chat
{
	public class StampIconListView : MonoBehaviour
	{
		// アイコン用の配列
		[SerializeField]
		private List<StampIconView> _iconViewList;

		private ChatFunctionModel _chatFunctionModel;

		public void Initialize(ChatFunctionModel model)
		{
			_chatFunctionModel = model;
			foreach (var iconView in _iconViewList) {
				iconView.Initialize(_chatFunctionModel);
			}
		}

		/// <summary>
		/// アイコンのビュー情報の更新
		/// </summary>
		public void UpdateContents()
		{
			// Group index i goes to slot i - 1, so the list needs at least four views.
			for(int i = 1 ; i <= 4; i++){
				_iconViewList[i - 1].UpdateContents (_chatFunctionModel.getSelectStampGroupInformation (i));
			}
		}
	}
}
