/*
 * Holds the callback names for the self-introduction input field, read from a JSON dictionary.
 * DeSerialize copies the strings under "action". Without that key _actionNameList stays null,
 * which the node checks. Serialize returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateSelfIntroductionInputFieldModel:Model
{
	public override void DeSerialize(Dictionary<string, System.Object> jsonObj)
	{
		
		if(jsonObj.ContainsKey("action")){
			List<string> action = jsonObj["action"] as List<string>;
			
			_actionNameList = new List<string> ();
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
	
	public List<string> _actionNameList { get; private set; }
	
}
