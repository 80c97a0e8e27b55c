using System.Collections.Generic;

/// <summary>
/// サーバーのJSON（MiniJSONの辞書）を読み書きするモデルの基底クラス
/// </summary>
public abstract class Model
{
	public abstract void DeSerialize(Dictionary<string, object> jsonObj);

	public abstract Dictionary<string, object> Serialize();
}
