/*
 * Holds one fetched profile as read-only values. ProfileModel builds it from the leader card and
 * user parts of the response, and Profile.InitializeView copies the fields into its texts and
 * images.
 */
namespace Torrenia.Fc.Profile {
    public class ProfileInfo
    {
        public ProfileInfo(
        string cardAssetUrl, 
        int cardId, 
        int limitMaxCnt, 
        int limitBreakCnt,
        string bookRegCnt,
        string friendCnt, 
        int friendFlg,
        string guildName,
        string nickname,
        string playDayCnt,
        string profileText,
        string screenId
        )
        {
            CardAssetUrl = cardAssetUrl;
            CardId = cardId;
            // LimitBreakCnt and LimitMaxCnt are passed together to pick the limit break sprite.
            LimitMaxCnt = limitMaxCnt;
            LimitBreakCnt = limitBreakCnt;
            // Counts arrive as strings and are kept unparsed, so the screen appends units such as
            // 人 and 日 directly.
            BookRegCnt = bookRegCnt;
            FriendCnt = friendCnt;
            // Only the value 1 becomes true; 0, 2 or any other number gives false.
            FriendFlg = (friendFlg == 1);
            GuildName = guildName;
            Nickname = nickname;
            PlayDayCnt = playDayCnt;
            ProfileText = profileText;
            ScreenId = screenId;
        }

        /// <summary> カードアセット名 </summary>
        public string CardAssetUrl { get; private set; }
        /// <summary> カードid </summary>
        public int CardId { get; private set; }
        /// <summary> 最大凸数 </summary>
        public int LimitMaxCnt { get; private set; }
        /// <summary> 凸数 </summary>
        public int LimitBreakCnt { get; private set; }
        /// <summary> 図鑑登録枚数 </summary>
        public string BookRegCnt { get; private set; }
        /// <summary> フレンド数 </summary>
        public string FriendCnt { get; private set; }
        /// <summary> フレンド申請中か </summary>
        public bool FriendFlg { get; private set; }
        /// <summary> サークル名 </summary>
        public string GuildName { get; private set; }
        /// <summary> ニックネーム </summary>
        public string Nickname { get; private set; }
        /// <summary> ログイン日数 </summary>
        public string PlayDayCnt { get; private set; }
        /// <summary> 自己紹介文 </summary>
        public string ProfileText { get; private set; }
        public string ScreenId { get; private set; }
    }
}
