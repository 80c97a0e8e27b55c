/*
 * Reads a sort button's label, sort type and callback names from a JSON dictionary for
 * CreateSortButtonNode. Serialize returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateSortButtonModel:Model
{
	public override void DeSerialize(Dictionary<string, System.Object> jsonObj)
	{
		_buttonText = JsonObject.GetStringForKey (jsonObj, "text");
		if (jsonObj.ContainsKey ("type")) {
			// The value under "type" must be a boxed int, because unboxing a long or any other
			// type throws. The int is then converted to the enum.
			_sortType = (ThumbnailSortType)(int)jsonObj ["type"];
		}
		
		//アクション名
		_actionNameList = new List<string> ();
		// The list is created before this key check, so without "action" it is empty rather than
		// null.
		if(jsonObj.ContainsKey("action")){
			List<string> action = jsonObj["action"] as List<string>;
			foreach(var actionName in action)
			{
				_actionNameList.Add(actionName);
			}
		}
	}
	
	public override Dictionary<string, System.Object> Serialize()
	{
		Dictionary<string, System.Object> jsonObj = new Dictionary<string, System.Object>();
		
		Lg.d ("現在使われておりません");
		return jsonObj;
	}
	
	/// <summary>
	/// タブのテキスト
	/// </summary>
	public string _buttonText {get; private set;}
	
	/// <summary>
	/// ソートタイプ
	/// </summary>
	public ThumbnailSortType _sortType { get; private set; }
	
	public List<string> _actionNameList { get; private set;}
	
}
