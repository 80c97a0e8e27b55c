/*
 * Login bonus popup node. It shows the bonus message and an image for what is sent: a card
 * thumbnail for card sends, otherwise an item icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
/// <summary>
/// ポップアップ表示の通常ログインボーナスモデルの作成通知スクリプト
/// </summary>
public class CreateLoginNomalNode : NodeObject
{
	[SerializeField]
	private Text _message;

	[SerializeField]
	private Image _image;

	public int _mid{
		get; private set;
	}

	public Dictionary<string,object> _leaderCard{
		get; private set;
	}
	#region  public メソッド
	
	/// <summary>
	/// NodeObjectデータ作成時の処理
	/// </summary>
	/// <param name="obj">ノード内のデータモデル.</param>
	/// <param name="callBackList">サムネイルアクションのコールバック.</param>
	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		//モデルに変換
		LoginBonusPopupInfoModel model = obj as LoginBonusPopupInfoModel;

		//アイコンのセット
		Sprite[] icons = Resources.LoadAll<Sprite> ("Atlas/ItemIconAtlas");
		// With a _sendId of 0 or less, neither the message nor the image is set.
		if (model._detail._sendId > 0) {       
			_message.text = model._message;
			if (model._detail._IsSendTypeCard) {
				_image.sprite = CardAssetBundleManager.getCardThumbnailSprite (model._detail._sendId);

			} else {
				_image.sprite = Array.Find (icons, (sprite) => {
					// Item sprites are looked up by the id padded to four digits, so id 12 looks
					// up "0012". Ids longer than four digits are used unchanged.
					return sprite.name.Equals (model._detail._sendId.ToString ().PadLeft (4, '0'));
				});
			}
		}
	}
	
	/// <summary>
	/// ノードがリストのデータ以上になったときのノード生成処理
	/// </summary>
	public override void createNone ()
	{
		
	}

	#endregion
}
