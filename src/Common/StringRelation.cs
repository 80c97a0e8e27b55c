using System.Collections.Generic;

namespace Common
{
	/// <summary>
	/// 文字列の分割・加工
	/// </summary>
	public class StringRelation
	{
		private static readonly string[] LINE_FEED_CODES = { "\r\n", "\r", "\n" };

		/// <summary>
		/// 改行で分割
		/// </summary>
		public static string[] splitLineFeedCode(string text)
		{
			return text.Split(LINE_FEED_CODES, System.StringSplitOptions.None);
		}

		/// <summary>
		/// startIndexから count 文字ずつに分割
		/// </summary>
		public static List<string> substringAtCount(string text, int count, int startIndex = 0)
		{
			List<string> list = new List<string>();
			for (int i = startIndex; i < text.Length; i += count) {
				list.Add(text.Substring(i, System.Math.Min(count, text.Length - i)));
			}
			return list;
		}

		/// <summary>
		/// 右から length 文字
		/// </summary>
		public static string substringRight(string text, int length)
		{
			return length < text.Length ? text.Substring(text.Length - length) : text;
		}

		/// <summary>
		/// カラーコードのタグで囲む
		/// </summary>
		public static string replaceColorCode(string colorCode, string text)
		{
			return "<color=" + colorCode + ">" + text + "</color>";
		}

		/// <summary>
		/// 改行コードを"\n"に揃える
		/// </summary>
		public static string convert(string text)
		{
			return string.Join("\n", splitLineFeedCode(text));
		}
	}
}
