/// <summary>
/// 報酬の送付物ID（send_typeが"I"のときのsend_id）.
/// </summary>
public class DefsSendItemId
{
	public static readonly int FRIENDSHIP_POINT = 3;	// フレンドポイント
	public static readonly int GOLD = 4;				// ゴールド
}
