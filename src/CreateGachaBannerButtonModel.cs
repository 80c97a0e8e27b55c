/*
 * Holds data for one gacha banner. DeSerialize takes the sprite object straight from the
 * dictionary, reads the group id, and maps a scene name through SceneManager.getScene. Action
 * names are not read by DeSerialize; they must be supplied through setActionNameList, and they
 * stay null until then. Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateGachaBannerButtonModel : Model
{
	// プロパティ
	public UnityEngine.Sprite _sprite { get; private set; }
	public int _gachaGroupId { get; private set; }
	public List<string> _actionNameList { get; private set; }

	/// <summary>
	/// プロパティ
	/// 次の遷移するシーン
	/// </summary>
	public SceneManager.Scenes _nextScene { get; private set; }

	/// <summary>
	/// モデルをセットアップする
	/// </summary>
	/// <param name="jsonObj">JSONオブジェクト</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// The indexer throws KeyNotFoundException when "sprite" is missing; a value that is not a
		// Sprite becomes null through the as-cast.
		_sprite = jsonObj["sprite"] as Sprite;
		_gachaGroupId = JsonObject.GetIntegerForKey(jsonObj, "gacha_group_id");
		_nextScene = SceneManager.getScene(JsonObject.GetStringForKey(jsonObj, "scene"));
	}

	/// <summary>
	/// The given list reference is stored as is; null leaves the button with no actions.
	/// </summary>
	public void setActionNameList(List<string> aciton)
	{
		_actionNameList = aciton;
	}

	/// <summary>
	/// JSONオブジェクトを作成して返す
	/// </summary>
	/// <returns>JSONオブジェクト</returns>
	public override Dictionary<string, object> Serialize()
	{
		// Serialize returns null, not a dictionary.
		return null;
	}
}
