/*
 * Shows one stamp cell. setModel attaches a click handler only once, and that handler sends the
 * current stamp's group and id to the model. UpdateContents shows the stamp's sprite, while
 * UpdateContentsNone hides the cell and disables it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// スタンプビュースクロール表示の 一項目
	/// </summary>
	public class StampScrollItem : MonoBehaviour 
	{
		// スタンプの画像
		[SerializeField]
		private Image _stampImage;

		// スタンプタップで選択するためのボタン
		[SerializeField]
		private ButtonEx _button;

		// スタンプのモデル
		private ChatFunctionModel _model;

		// スタンプの情報
		private StampInformation _info;

		// アイテムにモデル情報を登録する
		public void setModel(ChatFunctionModel model) {
			// 二重登録防止
			if (_model == null) {
				_model = model;
				// The handler reads _info when clicked, so it always sends the most recently shown
				// stamp.
				_button.onClick.AddListener (() => {
					_model.setMessageToStamp (_info._GroupId,_info._Id);
				});
			}
		}

		// アイテム情報を更新する
		public void UpdateContents(StampInformation info) {
			_info = info;
			_button.enabled = true;
			_stampImage.enabled = true;
			List<Sprite> stampSprites = CommonObject.Instance._ChatAssetBundleManager.getStampListSprite(_info._GroupId);
			// Picks the sprite whose name is the id padded to four digits: id 7 matches "0007". If
			// no sprite matches, the result is null.
			_stampImage.sprite = System.Array.Find(stampSprites.ToArray(), (Sprite sprite) => sprite.name.Equals(_info._Id.ToString("0000")));
		}

		// 空の情報で更新する
		public void UpdateContentsNone(){
			_button.enabled = false;
			_stampImage.enabled = false;

		}
	}
}
