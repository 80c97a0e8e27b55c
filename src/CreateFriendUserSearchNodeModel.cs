/*
 * Model whose DeSerialize reads nothing and only writes a debug log, and whose Serialize logs and
 * returns a new empty dictionary.
 */
using System.Collections.Generic;

public class CreateFriendUserSearchNodeModel : Model
{
	/// <summary>
	/// モデルをセットアップする
	/// </summary>
	/// <param name="jsonObj">JSONオブジェクト</param>
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		Lg.d("仮");
	}

	/// <summary>
	/// JSONオブジェクトを作成して返す
	/// </summary>
	/// <returns>JSONオブジェクト</returns>
	public override Dictionary<string, object> Serialize()
	{
		// JSONオブジェクトを返す
		Dictionary<string, object> jsonObj = new Dictionary<string, object>();
		Lg.d("現在使われておりません");
		return jsonObj;
	}
}
