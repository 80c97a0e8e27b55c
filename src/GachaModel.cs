using System.Collections.Generic;
/// <summary>
/// ガチャのコンテンツ説明
/// </summary>
public class GachaModel : Model
{
	/// <summary>
	/// ガチャ区分
	/// </summary>
	public enum Category : int {
		None = 0,
		/// <summary>
		/// ガチャポイント区分
		/// </summary>
		POINT = 1,
		/// <summary>
		/// ガチャチケット区分
		/// </summary>
		WALLET = 2,
	};

	/// <summary>
	/// ガチャ実行ボタンの位置
	/// </summary>
	public enum ExecutionButtonPosition : int {
		/// <summary>
		/// 左上
		/// </summary>
		UpperLeft = 1,
		/// <summary>
		/// 右上
		/// </summary>
		UpperRight = 2,
		/// <summary>
		/// 左下
		/// </summary>
		LowerLeft = 3,
		/// <summary>
		/// 右下
		/// </summary>
		LowerRight = 4,
	};

	/// <summary>
	/// ガチャ状態
	/// </summary>
	public enum GachaStatus : int {
		/// <summary>
		/// 非アクティブ
		/// </summary>
		Inactive = 0,
		/// <summary>
		/// アクティブ
		/// </summary>
		Activity = 1,
	};

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
