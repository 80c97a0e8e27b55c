using UnityEngine;

namespace Torrenia.Fc.SpriteCache
{
    using System.Collections.Generic;

    /// <summary>
    /// The thumbnail extras kept out of the common atlas: the limit-break badges.
    /// </summary>
    public class ThumbnailSpriteExpansionCache : SpriteCacheBase
    {
        private static readonly string LIMITBREAK_COUNT_PATH = "LimitBreakCount_";

        /// <summary>
        /// Keyed by limit-break count 0 to 3.
        /// </summary>
        private static Dictionary<int, Sprite> _limitBreakSpriteList = new Dictionary<int, Sprite>();

        public override void initialize()
        {
            for (int limitBreakCount = 0; limitBreakCount <= 3; limitBreakCount++)
            {
                _limitBreakSpriteList[limitBreakCount] = _atlas.GetSprite(LIMITBREAK_COUNT_PATH + limitBreakCount.ToString().PadLeft(2, '0'));
            }
        }

        /// <summary>
        /// A count at or over the max gives the full badge; null until initialize has run.
        /// </summary>
        public static Sprite getLimitBreakSprite(int limitBreakCount, int limitBreakCountMax)
        {
            Sprite sprite;
            _limitBreakSpriteList.TryGetValue(limitBreakCount >= limitBreakCountMax ? 3 : limitBreakCount, out sprite);
            return sprite;
        }

        public override void clear()
        {
            _limitBreakSpriteList.Clear();
        }
    }
}
