using UnityEngine;

/// <summary>
/// ログ出力
/// </summary>
public class Lg
{
	public static void d(object message)
	{
		Debug.Log(message);
	}

	public static void e(object message)
	{
		Debug.LogError(message);
	}
}
