/*
 * Shows one notice banner row and holds the data it is built from. DeSerialize fills
 * CreateBannerModel from a parsed JSON dictionary. create then copies the model's title, update
 * time, key and unread flag into the UI, and keeps those offered actions whose method names the
 * model lists. A click runs the kept actions in order, passing each one this node. createNone
 * turns the row into an empty slot that cannot be clicked.
 */
using UnityEngine;
using Torrenia.Fc;
using Extensions;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// バナー表示用のノードui
/// </summary>
public class CreateBanner : NodeObject {
    /// <summary>
    /// タイトル
    /// </summary>
	[SerializeField]
	private UnityEngine.UI.Text _title = null;
	
    /// <summary>
    /// 更新の日時
    /// </summary>
	[SerializeField]
	private UnityEngine.UI.Text _upDateTime = null;
	
    /// <summary>
    /// ボタン
    /// </summary>
	[SerializeField]
	private ButtonEventController _button = null;
	
    /// <summary>
    /// 未読
    /// </summary>
	[SerializeField]
	private UnityEngine.UI.Image _new = null;
    
    /// <summary>
    ///　お知らせデータ
    /// </summary>
	private CreateBannerModel model = null;
	
    /// <summary>
    /// モデルのアクション
    /// </summary>
	private List<UnityAction<object>> _actionList = new List<UnityAction<object>> ();
    
    /// <summary>
    /// ノードid
    /// </summary>
	public string _key { get; private set;}
	
    /// <summary>
    /// 未読か調べる
    /// </summary>
	public bool _isUnread {
		get{ 
			// False until create has stored a model, so a fresh or empty-slot node never counts as
			// unread.
			return model != null ? model._unreadFlg : false;
		}
	}
	
    /// <summary>
    /// 生成したときに呼ぶ
    /// </summary>
    /// <param name="obj">オブジェ</param>
    /// <param name="actionList">アクション</param>
	public override void create(object obj, List<UnityAction<object>> actionList)
	{
		model = obj as CreateBannerModel;
		
		_title.text = model._title;
		_upDateTime.text = model._updateTime;
		_key = model._key;
		_new.SetActive(model._unreadFlg);
		
		// The list is null when the JSON had no "action" key, and then the banner gets no click
		// actions.
		if (model._actionNameList != null)
		{
			foreach(var actionName in model._actionNameList)
			{
				foreach(var action in actionList)
				{	
					// Matches on the delegate's target method name and keeps the first match for
					// each listed name. Names with no match are dropped, and a name listed twice
					// adds its action twice. Entries are only appended, so a second create call
					// adds after the earlier ones.
					if(actionName == action.Method.Name.ToString())
					{
						_actionList.Add(action);
						break;
					}
				}
			}
		}
		
		_button.setAction(clickEvent);
	}

    public override void createNone ()
    {
        var img = gameObject.GetComponent<UnityEngine.UI.Image>();
        img.color = new Color(0, 0, 0, 0);//<-- a（アルファ値を0にして非表示にする）

        var btn = gameObject.GetComponent<UnityEngine.UI.Button>(); 
        // Disabling only the Button component stops clicks while the object stays in the layout.
        btn.enabled = false;

    }
    
    /// <summary>
    /// ボタンを押したとき
    /// </summary>
    private void clickEvent()
	{
		foreach(var action in _actionList)
		{
			// Each action gets this node, so a handler can read _key or _isUnread to tell which
			// banner was pressed.
			action(this);
		}
	}
}

/// <summary>
/// バナーのデータモデル
/// </summary>
public class CreateBannerModel : Model
{
	/// <summary>
	/// タイトル
	/// </summary>
	public string _title {get;private set;}
	
	/// <summary>
	/// 未読フラグ
	/// </summary>
	public bool _unreadFlg {get;private set;}
	
	/// <summary>
	/// 詳細
	/// </summary>
	public string _detail {get;private set;}
	
	/// <summary>
	/// 画像のURL
	/// </summary>
	public string _imageUrl {get;private set;}
	
	/// <summary>
	/// 更新日時
	/// </summary>
	public string _updateTime {get;private set;}
	
	/// <summary>
	/// アクション名のリスト
	/// </summary>
	public List<string> _actionNameList {get;private set;}
	
	/// <summary>
	/// キーID
	/// </summary>
	public string _key {get;private set;}
	
	/// <summary>
	/// デシリアライズ
	/// </summary>
	override public void DeSerialize(Dictionary<string, object> jsonObj)
    {
		_title = JsonObject.GetStringForKey(jsonObj, "title");
		_unreadFlg = JsonObject.GetBooleanForKey(jsonObj, "unread_flg");
		_detail = JsonObject.GetStringForKey(jsonObj, "detail");
		_imageUrl = JsonObject.GetStringForKey(jsonObj, "image_url");
		_updateTime = JsonObject.GetStringForKey(jsonObj, "update_time");
		_key = JsonObject.GetStringForKey(jsonObj, "key");

		if(jsonObj.ContainsKey("action"))
		{
			// Copied into a fresh list, so later changes to the parsed JSON list do not reach the
			// model.
			var tmpActionList =  (jsonObj["action"] as List<string>);
	
			_actionNameList = new List<string>();
			
			foreach(var str in tmpActionList)
			{
				_actionNameList.Add(str);
			}
		}
	}

	/// <summary>
	/// シリアライズ
	/// </summary>
	override public Dictionary<string, object> Serialize ()
    {	
    	var dic = new Dictionary<string, object>();
		// Always returns an empty dictionary; nothing from the model is written.
		Lg.d("現在使われておりません");
		return dic;
	}
}
