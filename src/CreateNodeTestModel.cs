/*
 * Test node data that holds only the image name read from the "image" key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test版のNodeObjectのモデル
/// </summary>
public class CreateNodeTestModel : Model
{
	public string _imageName{
		get; private set;
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		_imageName = JsonObject.GetStringForKey (jsonObj, "image");
	}

	public override Dictionary<string, object> Serialize ()
	{
		// Serialize returns an empty dictionary.
		Dictionary<string, object> json = new Dictionary<string, object> ();
		Lg.d ("現在使われておりません");
		return json;
	}
}
