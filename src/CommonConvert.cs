using System;
using System.Globalization;

/// <summary>
/// サーバーの値の変換
/// </summary>
public class CommonConvert
{
	/// <summary>
	/// "yyyy-MM-dd HH:mm:ss"などの日時文字列をDateTimeにする。読めなければnull。
	/// </summary>
	public static DateTime? getConvertDateTimeFromString(string str)
	{
		DateTime dateTime;
		if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)) {
			return dateTime;
		}
		return null;
	}
}
