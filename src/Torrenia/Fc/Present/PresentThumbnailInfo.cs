namespace Torrenia.Fc.Present
{
    /// <summary>
    /// Maps the server type letter to a thumbnail kind; only "C" and "I" are recognised.
    /// </summary>
    public class PresentThumbnailInfo{

        #region Constants

        //------------------------------------
        //	サムネイルのタイプ
        //------------------------------------
        public enum PresentThumbnailType{ CARD = 0, ITEM }
        #endregion

        #region Privates(static)

        private const string PresentItemIdentifier = "I";
        private const string PresentCardIdentifier = "C";

        #endregion

        #region Properties

        public PresentThumbnailType ThumbnailType { get; private set; }
        public int Id { get; private set; }
        public string Name { get; private set; }
        public int? Rarity { get; private set; }
        public int? Element { get; private set; }
        #endregion

        #region Public(PresentThumbnailInfo)

        public PresentThumbnailInfo (string type, int id, string name)
        {
            Id = id;
            Name = name;
            // Any other letter, including equipment, leaves ThumbnailType at its default CARD.
            switch(type){
                case PresentCardIdentifier:
                    ThumbnailType = PresentThumbnailType.CARD;
                    break;
                case PresentItemIdentifier:
                    ThumbnailType = PresentThumbnailType.ITEM;
                    break;
            }
        }

        #endregion
    }
}
