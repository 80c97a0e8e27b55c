/*
 * Shows a virtual-scroll row that holds two stamp cells. setModel passes the model to both cells
 * once, and UpdateContents fills each cell from the row's stamp array or clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.UI;
using Modules.UI.VirtualScroll;

namespace Torrenia.Fc.Chat
{
	public class StampScrollItemView : VirtualScrollItem <StampInformationList> 
	{
		// ウィンドウの項目を一つにするためのリスト
		[SerializeField]
		private List<StampScrollItem> _stamps;

		// スタンプの表示モデル
		private ChatFunctionModel _model;

		// スタンプの情報
		private StampInformationList _info;

		// アイテムにモデル情報を登録する
		public void setModel(ChatFunctionModel model) {
			// 二重登録防止
			if (_model == null) {
				_model = model;
				for (int i = 0; i < 2; i++) {
					_stamps [i].setModel (model);
				}
			}
		}

		// アイテム情報を更新する
		protected override void UpdateContents (StampInformationList content) {
			_info = content;
			for (int i = 0; i < 2; i++) {
				// With a one-element array, cell 0 shows the stamp and cell 1 is cleared.
				if (_info._StampInformations.Length > i) {
					_stamps [i].UpdateContents (_info._StampInformations[i]);
				} else {
					_stamps [i].UpdateContentsNone ();
				}
			}
		}
	}

}
