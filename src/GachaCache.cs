/// <summary>
/// ガチャシーンキャッシュ
/// </summary>
public class GachaCache {

	public static void setFriendIsSkipAnim(bool isSkip) {
		Cache.getInstance().set(DefsCache.Gacha.IS_FRIEND_SKIP_ANIM, isSkip);
	}

	public static bool getFriendIsSkipAnim() {
		object isSkip = Cache.getInstance().get(DefsCache.Gacha.IS_FRIEND_SKIP_ANIM);

		// The stored bool is read through its string form, so a cached true gives "True", which
		// bool.Parse turns into true.
		if (isSkip != string.Empty && bool.Parse(isSkip.ToString())) {
			return true;
		}
		return false;
	}

}
