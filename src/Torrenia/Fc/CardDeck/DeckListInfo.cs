/*
 * Holds the deck state for every team: each team's DeckInfo, the cost limit, the main and
 * currently selected deck indexes, and the selected card. Values are changed only through the set
 * methods and read through the matching properties. Both indexes start at -1 until they are set,
 * so _NowSelectDeckCost needs setDeckListInfo and setNowSelectDeck to have been called with a
 * valid index first.
 */
namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// 全チーム分のデッキ情報を持つクラスです。
    /// </summary>
    public class DeckListInfo
    {
        /// <summary>
        /// 各チームのデッキ情報。
        /// </summary>
        private DeckInfo[] _infoList;

        /// <summary>
        /// デッキの最大コスト。
        /// </summary>
        private int _maxDeckCost;

        /// <summary>
        /// 選択中のカードの情報。
        /// </summary>
        private Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo _selectCardInfo;

        /// <summary>
        /// メインデッキの番号。
        /// </summary>
        private int _mainDeckNum = -1;

        /// <summary>
        /// 現在選択中のデッキの番号。
        /// </summary>
        private int _nowSelectDeck = -1;

        /// <summary>
        /// Returns the stored array itself, so changes made to its DeckInfo entries are seen by
        /// everyone holding this object.
        /// </summary>
        public DeckInfo[] _getDeckInfoList { get { return _infoList; } }

        /// <summary>
        /// Stays -1 until setMainDeckNum is called.
        /// </summary>
        public int _MainDeckNum { get { return _mainDeckNum; } }

        /// <summary>
        /// Stays -1 until setNowSelectDeck is called, and reading _NowSelectDeckCost at that point
        /// would throw.
        /// </summary>
        public int _NowSelectDeck { get { return _nowSelectDeck; } }

        /// <summary>
        /// 現在選択中のデッキのコスト。
        /// </summary>
        public int _NowSelectDeckCost { get { return _infoList[_nowSelectDeck]._CalculationCost; } }

        public int _MaxDeckCost { get { return _maxDeckCost; } }

        public Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo _SelectCardInfo { get { return _selectCardInfo; } }

        /// <summary>
        /// The value is stored as given, without any range check.
        /// </summary>
        public void setMainDeckNum(int mainDeckNum)
        {
            _mainDeckNum = mainDeckNum;
        }

        /// <summary>
        /// Keeps the caller's array reference instead of a copy.
        /// </summary>
        public void setDeckListInfo(DeckInfo[] list)
        {
            _infoList = list;
        }

        public void setNowSelectDeck(int nowSelectDeck)
        {
            _nowSelectDeck = nowSelectDeck;
        }

        /// <summary>
        /// The value is stored as given, without any check.
        /// </summary>
        public void setMaXDeckCost(int maxDeckCost)
        {
            _maxDeckCost = maxDeckCost;
        }

        /// <summary>
        /// Replaces the selected card info, which can also be set to null.
        /// </summary>
        public void setSelectCard(Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo selectCardInfo)
        {
            _selectCardInfo = selectCardInfo;
        }
    }
}
