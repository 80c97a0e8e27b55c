/*
 * A wide button node driven by a JSON model. The model reads the text, a key, the target scene and
 * an optional list of action names. create shows the text, stores the key and scene, and turns
 * each action name into the first delegate from the caller's list whose method name matches.
 * clickEvent runs those delegates with the button as argument. createNone leaves an inert,
 * transparent placeholder.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モデル
/// </summary>
public class CreateWidthLongButtonModel : Model
{
	/// <summary>エクセルのレイアウト確認</summary>
	public string _imageName { get; private set; }
	/// <summary>button画像の文字</summary>
	public string _text { get; private set; }
	/// <summary>利用用途</summary>
	public string _key { get; private set; }
	/// <summary>アクションのリスト</summary>
	public List<string> _actionNameList { get; private set; }
	/// <summary>移動先シーン名</summary>
	public SceneManager.Scenes _nextScene { get; private set; }

	/// <summary>
	/// ゲームオブジェクトを生成する際にSerializeしたDictionaryから
	/// ゲームオブジェクトへDeserializeします
	/// </summary>
	/// <param name="jsonObj">Deserializeしたjsonオブジェクト</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// The key strings come from the static constants on CreateWidthLongButton, so both classes
		// stay in step.
		_text = JsonObject.GetStringForKey(jsonObj, CreateWidthLongButton.NODE_TEXT_KEY);
		_key = JsonObject.GetStringForKey(jsonObj, CreateWidthLongButton.NODE_KEY);
		// SceneManager.getScene converts the scene name string into a Scenes value.
		_nextScene = SceneManager.getScene(JsonObject.GetStringForKey(jsonObj, CreateWidthLongButton.NODE_SCENE_KEY));

		// Actionリストに登録されたアクション限定でActionに突っ込む
		if (jsonObj.ContainsKey(CreateWidthLongButton.NODE_ACTION_KEY))
		{
			// The value under "action" must be a List<string>. Its names are copied into a new
			// list, so the model keeps no shared reference to the JSON list.
			List<string> actionNameList = jsonObj[CreateWidthLongButton.NODE_ACTION_KEY] as List<string>;
			// When the key is absent, _actionNameList stays null. create checks for this before
			// matching.
			_actionNameList = new List<string>();
			foreach (string action in actionNameList)
			{
				_actionNameList.Add(action);
			}
		}
	}

	/// <summary>
	/// Serialize
	/// </summary>
	public override Dictionary<string, object> Serialize()
	{
		// Serializing is not supported and returns null.
		return null;
	}
}

/// <summary>
/// 幅の長いボタン
/// </summary>
public class CreateWidthLongButton : NodeObject
{
	/// <summary>文字列のキー</summary>
	public static readonly string NODE_TEXT_KEY = "text";
	/// <summary>_key</summary>
	public static readonly string NODE_KEY = "key";
	/// <summary>_nextSceneのキー</summary>
	public static readonly string NODE_SCENE_KEY = "scene";
	/// <summary>_actionのキー</summary>
	public static readonly string NODE_ACTION_KEY = "action";

	////////////////////////////////////////

	/// <summary>BGの画像</summary>
	[SerializeField]
	private UnityEngine.UI.Image _bgImage;

	/// <summary>ボタンの文字列</summary>
	[SerializeField]
	private UnityEngine.UI.Text _buttonText;

	/// <summary>ボタンのオブジェクト</summary>
	[SerializeField]
	private UnityEngine.UI.Button _objButton;

	
	/// <summary>使用用途のキー</summary>
    public string _key { get; private set; }

	/// <summary>移動先シーン</summary>
	public SceneManager.Scenes _nextScene { get; private set; }

	/// <summary>アクションリスト</summary>
	private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

	/// <summary>
	/// Createメソッド
	/// 生成されるオブジェクトを作ります。
	/// </summary>
	/// <param name="obj"> 生成対象 </param>
	/// <param name="actionList">対象のアクションリスト</param>
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// This is an as-cast. A wrong type leaves model null, and the next line throws.
		CreateWidthLongButtonModel model = obj as CreateWidthLongButtonModel;

		// ボタンの文字列を設定
		_buttonText.text = model._text;
		// _nextScene and _key are public, so whoever receives the button in an action can read
		// them.
		_nextScene	= model._nextScene;
		_key		= model._key;

		// アクションを割り当て
        if (model._actionNameList != null)
        {
            // For each name, only the first delegate in actionList whose Method.Name equals it is
            // added. For example, names ["onTap","onTap"] add that delegate twice, and a name with
            // no match adds nothing. The order follows the model's name list.
            foreach (string actionName in model._actionNameList)
            {
                foreach (UnityEngine.Events.UnityAction<object> action in actionList)
                {
                    if (actionName == action.Method.Name.ToString())
                    {
                        // _actionList is never cleared. Calling create again appends more
                        // delegates to the ones already there.
                        this._actionList.Add(action);
                        break;
                    }
                }
            }
        }
	}

	/// <summary>
	/// オブジェクトを生成しないときのCreateメソッド
	/// </summary>
	public override void createNone()
	{
		// 背景の色を透明に設定する
        _bgImage.color = new Color(0, 0, 0, 0);
        
		// ボタンの文字列を無効とする
		_buttonText.enabled = false;

		// ボタンも無効とする
		_objButton.enabled = false;
	}
	
	/// <summary>
	/// クリックしたときのイベント
	/// </summary>
	public void clickEvent()
	{
		// Each stored action gets this node as its object argument. It runs in the order the
		// actions were added.
		foreach(UnityEngine.Events.UnityAction<object> action in this._actionList)
		{
			// An exception thrown by one action stops the remaining actions from running.
			action(this);
		}
	}
}
