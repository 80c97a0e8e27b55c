/*
 * Shows one battle history row: a title built from the user name, the log message, a card
 * thumbnail and the battle time. To draw the thumbnail, the model's card id and limit-break count
 * are packed into a dictionary shaped like thumbnail JSON. That dictionary is deserialized with
 * CreateThumbnailNodeModel and handed to the embedded CreateThumbnailHistoryNode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class CreateTacticalSituationNode : NodeObject
{
	/// <summary>
	/// サムネイル
	/// </summary>
	[SerializeField]
	CreateThumbnailHistoryNode _thumbnail;

	/// <summary>
	/// 勝負した時間
	/// </summary>
	[SerializeField]
	private Text _attack_time;
	
	/// <summary>
	/// 敵の名前
	/// </summary>
	[SerializeField]
	private Text _user_name;
	
	/// <summary>
	/// メッセージ
	/// </summary>
	[SerializeField]
	private Text _log_message;

	public override void create (object obj, List<UnityAction<object>> actionList)
	{
		CreateTacticalSituationNodeModel model = obj as CreateTacticalSituationNodeModel;
		//ユーザー名
		_user_name.text = model._user_name + "が勝負";

		//ログ
		_log_message.text = model._log_message;
		
		//サムネイルのJSONオブジェクト
		Dictionary<string, System.Object> userCardJson = new Dictionary<string, object> () {
					{ DefsJsonKey.Thumbnail.CARD_ID,			model._card_id},
					{ DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT,	model._limit_break_cnt},
				}; 
		//リストオブジェクトのJSON
		Dictionary<string, System.Object> thumbnailJson = new Dictionary<string, object> () {
			{ DefsJsonKey.Thumbnail.USER_CARD_LIST,	userCardJson},
			}; 
		
		CreateThumbnailNodeModel tmbModel = new CreateThumbnailNodeModel ();
		tmbModel.DeSerialize (thumbnailJson);

		// No callback list is passed to the thumbnail.
		_thumbnail.create (tmbModel, null);

		//勝負した時間
		DateTime attack_time = DateTime.Parse(model._attack_time);
		// DateTime.Parse above uses the current culture and throws FormatException for text it
		// cannot read. The format gives month and day without leading zeros and a 24-hour time.
		// The separators come from the current culture.
		_attack_time.text = attack_time.ToString ("M/d H:mm");

	}
	
	public override void createNone ()
	{
	}
}
