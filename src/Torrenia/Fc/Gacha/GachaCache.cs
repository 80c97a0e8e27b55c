/*
 * Typed wrappers over the shared Cache singleton for gacha state; the stored gacha result is the
 * data GachaAnimation.openAnimation reads.
 */
using System;
using System.Collections.Generic;

namespace Torrenia.Fc.Gacha
{
    public class GachaCache
    {
        public void setFriendIsSkipAnim(bool isSkip)
        {
            Cache.getInstance().set(DefsCache.Gacha.IS_FRIEND_SKIP_ANIM, isSkip);
        }

        public bool getFriendIsSkipAnim()
        {
            object value = Cache.getInstance().get(DefsCache.Gacha.IS_FRIEND_SKIP_ANIM);

            // An unset value gives false; a stored value is parsed from its string form.
            return value != null && bool.Parse(value.ToString());
        }

        public int getSelectGachaGroupId()
        {
            object value = Cache.getInstance().get(DefsCache.Gacha.SELECT_GROUP_ID);

            // An unset value gives 0.
            return value != null ? Convert.ToInt32(value) : 0;
        }

        public void setSelectGachaGroupId(int id = 0)
        {
            // Ids of 0 or less are ignored and leave any stored id in place; only
            // removeSelectGachaGroupId clears it.
            if (0 < id)
            {
                Cache.getInstance().set(DefsCache.Gacha.SELECT_GROUP_ID, id);
            }
        }

        public void removeSelectGachaGroupId()
        {
            Cache.getInstance().remove(DefsCache.Gacha.SELECT_GROUP_ID);
        }

        public void setGachaResultData(Dictionary<string, object> data = null)
        {
            // A null result is ignored, so an earlier result stays cached.
            if (data != null)
            {
                Cache.getInstance().set(DefsCache.ApiResultData.GACHA_RESULT, data);
            }
        }
    }
}
