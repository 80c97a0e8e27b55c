/*
 * Lazily creates one shared instance whose public list all callers read and change.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectableObject {

	private static SelectableObject _instance;
	
	public List<object> objList = new List<object>();
	
	/// <summary>
	/// Private, so only Instance creates objects.
	/// </summary>
	private SelectableObject() {}
	
	public static SelectableObject Instance
	{
		get 
		{
			if (_instance == null) { _instance = new SelectableObject();}
			return _instance;
		}
	}
}
