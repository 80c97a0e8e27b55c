/*
 * Holds the board gacha result, read from the shared cache.
 */
using Torrenia.Fc.BoardGameGacha;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    public class BoardGameGachaAnimModel
    {
        /// <summary>
        /// すごろくガチャの結果情報
        /// </summary>
        public BoardGameModel.SugorokuGachaResultInfo ResultInfo { get; private set; }

        public void Initialize()
        {
            // The cast with as yields null when the cache entry is missing or of another type.
            ResultInfo = Cache.getInstance().get(DefsCache.BoardGame.SUGOROKU_RESULT)
                as BoardGameModel.SugorokuGachaResultInfo;
        }
    }
}
