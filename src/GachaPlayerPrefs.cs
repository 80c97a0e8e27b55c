/*
 * Stores the friend-gacha skip-animation flag in PlayerPrefs as the string form of a bool, writing
 * only when the value changes.
 */
using System;
using UnityEngine;

public class GachaPlayerPrefs
{
	public static void setFriendIsSkipAnim(object isSkip) {
		//	nullなら終了
		if (isSkip == null) {
			return;
		}

		setFriendIsSkipAnim (Boolean.Parse (isSkip.ToString ()));
	}

	public static void setFriendIsSkipAnim(bool isSkip) {
		//	キャッシュ情報と同じなら、保存する必要がない
		if (isSkip == getFriendIsSkipAnim ()) {
			return;
		}

		PlayerPrefs.SetString (Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.GACHA_FRIEND_SKIP_ANIM.ToString (), isSkip.ToString ());
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// An unset key reads as an empty string and gives false.
	/// </summary>
	public static bool getFriendIsSkipAnim() {
		var gacha_friend_skip_anim = PlayerPrefs.GetString (Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.GACHA_FRIEND_SKIP_ANIM.ToString ());

		return gacha_friend_skip_anim != string.Empty && Boolean.Parse (gacha_friend_skip_anim.ToString());
	}
}
