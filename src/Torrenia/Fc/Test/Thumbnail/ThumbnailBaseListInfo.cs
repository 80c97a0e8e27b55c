namespace Torrenia.Fc.Test.Thumbnail
{
    /// <summary>
    /// The thumbnails of one row of a thumbnail scroll.
    /// </summary>
    public class ThumbnailBaseListInfo
    {
        private ThumbnailBaseInfo[] _infoList = new ThumbnailBaseInfo[0];

        public ThumbnailBaseInfo[] _getInfoList
        {
            get { return _infoList; }
        }

        public void setInfo(ThumbnailBaseInfo[] infoList)
        {
            _infoList = infoList;
        }
    }
}
