using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One open gacha of the list: its group and banner. Once the banner texture has been loaded,
/// setTexture builds the model of its banner button.
/// </summary>
public class GachaOpenModel : Model
{
	public int _gachaGroupId { get; private set; }
	public string _startTime { get; private set; }
	public string _endTime { get; private set; }
	public string _bannerImg { get; private set; }
	public CreateGachaBannerButtonModel _bannerbuttonmodel { get; private set; }

	private Dictionary<string, object> _jsonObj;

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			_jsonObj = jsonObj;
			_gachaGroupId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaOpenList.GROUP_ID);
			_startTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaOpenList.START_TIME);
			_endTime = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaOpenList.END_TIME);
			_bannerImg = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaOpenList.BANNER_IMG);
		}
	}

	/// <summary>
	/// A null texture gives the button a null sprite. The button also reads the entry's group id
	/// and its "scene".
	/// </summary>
	public void setTexture(Texture2D texture)
	{
		Sprite sprite = null;
		if (texture != null)
		{
			sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
		}
		Dictionary<string, object> buttonJson = new Dictionary<string, object>(_jsonObj);
		buttonJson["sprite"] = sprite;
		_bannerbuttonmodel = new CreateGachaBannerButtonModel();
		_bannerbuttonmodel.DeSerialize(buttonJson);
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
