/*
 * Supplies thumbnail sprite names: three fixed names, plus getLimitBreak, which builds a
 * limit-break icon name from a count.
 */
namespace DefsClient
{
    public class ThumbnailSpriteNames
    {
        /// <summary>
        /// 枠なし状態のスプライト名
        /// </summary>
        public static readonly string UNSET_THUMBNAIL_FRAME = "UnsetThumbnailFrame";
        /// <summary>
        /// 設定なしのスプライト名
        /// </summary>
        public static readonly string NOSETTINGS_THUMBNAIL = "Nosettings";
        /// <summary>
        /// 不明のスプライト名（表示しない）
        /// </summary>
        public static readonly string UNKNOWN_THUMBNAIL = "Unknown";

        /// <summary>
        /// 限界突破アイコンのスプライト名
        /// </summary>
        private static readonly string LIMITBREAK_COUNT_ICON = "LimitBreak";

        /// <summary>
        /// 数値に応じた限界突破アイコンを取得する
        /// </summary>
        /// <param name="limitBreakCount"></param>
        /// <returns>限界突破アイコンのスプライト名</returns>
        public static string getLimitBreak(int limitBreakCount, int limitBreakCountMax)
        {
            // 上限値を超える場合は上限値に丸めて返す
            if (limitBreakCount >= limitBreakCountMax)
            {
                // Clamp case: any count at or over limitBreakCountMax yields "LimitBreak03", the
                // same suffix whatever the maximum; count 4 with max 3 gives LimitBreak03.
                return LIMITBREAK_COUNT_ICON + "03";
            }

            // Zero-pads to two digits: count 1 gives "LimitBreak01", count 0 "LimitBreak00";
            // PadLeft never truncates, so 123 would stay "LimitBreak123".
            return LIMITBREAK_COUNT_ICON + limitBreakCount.ToString().PadLeft(2, '0');
        }
    }
}
