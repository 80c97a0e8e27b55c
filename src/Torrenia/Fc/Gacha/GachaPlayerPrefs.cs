/*
 * Keeps one boolean option, whether friend gacha animations are skipped, in Unity PlayerPrefs as
 * the string form of the bool. The setters write and save only when the new value differs from the
 * stored one, and the getter reads a missing key as false.
 */
using System;
using UnityEngine;

namespace Torrenia.Fc.Gacha {

	/// <summary>
	/// ガチャのユーザプリファレンスを管理する
	/// </summary>
	public class GachaPlayerPrefs {

		/// ===================================================================================
		/// ===================================================================================
		///  フレンドガチャのアニメスキップオプション
		/// ===================================================================================
		/// ===================================================================================

		/// <summary>
		/// フレンドガチャのアニメスキップ
		/// </summary>
		/// <param name="isSkip">true:スキップをする</param>
		public void setFriendIsSkipAnim(object isSkip)
		{
			if (isSkip != null)
			{
				// Accepts any object whose ToString parses as a bool, such as "True" or "false".
				// Other text throws FormatException.
				setFriendIsSkipAnim(bool.Parse(isSkip.ToString()));
			}
		}

		/// <summary>
		/// フレンドガチャのアニメスキップ
		/// </summary>
		/// <param name="isSkip">true:スキップをする</param>
		public void setFriendIsSkipAnim(bool isSkip)
		{
			if (isSkip != this.getFriendIsSkipAnim())
			{
				//  保存する
				PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.GACHA_FRIEND_SKIP_ANIM.ToString(), isSkip.ToString());
				// Skipped when the value is unchanged, so repeated calls with the same value cause
				// no write.
				PlayerPrefs.Save();
			}
		}
		
		/// <summary>
		/// フレンドガチャのアニメスキップ
		/// </summary>
		/// <return>bool true:スキップする false:スキップしない</return>
		public bool getFriendIsSkipAnim()
		{
			//  ここで読み出して返す
			string value = PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.GACHA_FRIEND_SKIP_ANIM.ToString());
			// An empty or missing entry reads as false. Stored values come from bool.ToString,
			// which gives "True" or "False", and bool.Parse reads those back.
			return !value.Equals(string.Empty) && bool.Parse(value.ToString());
		}
	}
}
