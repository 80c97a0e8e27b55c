using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// MiniJSONの辞書から型を決めて値を取り出す。キーが無いときは既定値（文字列は空、辞書はnull、リストは空）。
/// </summary>
public static class JsonObject
{
	private static object getValue(Dictionary<string, object> jsonObj, string key)
	{
		object value;
		if (jsonObj == null || key == null || !jsonObj.TryGetValue(key, out value)) {
			return null;
		}
		return value;
	}

	public static int GetIntegerForKey(this Dictionary<string, object> jsonObj, string key)
	{
		object value = getValue(jsonObj, key);
		if (value == null || value is string && ((string)value).Length == 0) {
			return 0;
		}
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	public static double GetDoubleForKey(this Dictionary<string, object> jsonObj, string key)
	{
		object value = getValue(jsonObj, key);
		if (value == null || value is string && ((string)value).Length == 0) {
			return 0;
		}
		return Convert.ToDouble(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 数値も文字列にして返す
	/// </summary>
	public static string GetStringForKey(this Dictionary<string, object> jsonObj, string key)
	{
		object value = getValue(jsonObj, key);
		return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// true、0以外の数値、"true"、"1"を真とする
	/// </summary>
	public static bool GetBooleanForKey(this Dictionary<string, object> jsonObj, string key)
	{
		object value = getValue(jsonObj, key);
		if (value is bool) {
			return (bool)value;
		}
		if (value is string) {
			return (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
		}
		return value != null && Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
	}

	public static Dictionary<string, object> GetJsonDicForKey(this Dictionary<string, object> jsonObj, string key)
	{
		return getValue(jsonObj, key) as Dictionary<string, object>;
	}

	public static List<Dictionary<string, object>> GetListJsonDicForKey(this Dictionary<string, object> jsonObj, string key)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		List<object> values = getValue(jsonObj, key) as List<object>;
		if (values != null) {
			foreach (object value in values) {
				list.Add(value as Dictionary<string, object>);
			}
		}
		return list;
	}

	public static List<int> GetListIntegerJsonDicForKey(this Dictionary<string, object> jsonObj, string key)
	{
		List<int> list = new List<int>();
		List<object> values = getValue(jsonObj, key) as List<object>;
		if (values != null) {
			foreach (object value in values) {
				list.Add(Convert.ToInt32(value, CultureInfo.InvariantCulture));
			}
		}
		return list;
	}

	public static List<string> GetListStringJsonDicForKey(this Dictionary<string, object> jsonObj, string key)
	{
		List<string> list = new List<string>();
		List<object> values = getValue(jsonObj, key) as List<object>;
		if (values != null) {
			foreach (object value in values) {
				list.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}
		return list;
	}

	/// <summary>
	/// キーが整数のJSONオブジェクトを、整数キーの辞書にして返す
	/// </summary>
	public static Dictionary<int, Dictionary<string, object>> GetDicIntegerJsonDicForKey(this Dictionary<string, object> jsonObj, string key)
	{
		Dictionary<int, Dictionary<string, object>> dic = new Dictionary<int, Dictionary<string, object>>();
		Dictionary<string, object> values = getValue(jsonObj, key) as Dictionary<string, object>;
		if (values != null) {
			foreach (KeyValuePair<string, object> pair in values) {
				dic.Add(int.Parse(pair.Key, CultureInfo.InvariantCulture), pair.Value as Dictionary<string, object>);
			}
		}
		return dic;
	}
}
