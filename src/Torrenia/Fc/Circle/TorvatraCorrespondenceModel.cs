/*
 * Shared state between TorvatraCorrespondence and its callers: the text IDs returned for chat,
 * circle name and circle comment, plus a success flag that the sending coroutines wait on.
 */
namespace Torrenia.Fc.Circle
{
    public class TorvatraCorrespondenceModel
    {
        #region 変数

        /// <summary>
        /// A callback sets this to true when an ID arrives, and the waiting coroutine sets it back
        /// to false, so each wait needs a new true.
        /// </summary>
        private bool isSucces = false;                                            //送信成功フラグ

        private string chatTextId = string.Empty;                           //チャットのテキストID
        private string circleNameTextId = string.Empty;                 //クラブ名のテキストID
        private string circleCommentTextId = string.Empty;       //クラブのコメントのテキストID

        #endregion

        #region プロパティ

        public string ChatTextId
        {
            set { chatTextId = value; }
            get { return chatTextId; }
        }

        public string CircleNameTextId
        {
            set { circleNameTextId = value; }
            get { return circleNameTextId; }
        }

        public string CircleCommentTextId
        {
            set { circleCommentTextId = value; }
            get { return circleCommentTextId; }
        }

        public bool IsSucces
        {
            set { isSucces = value; }
            get { return isSucces; }
        }

        #endregion

    }
}
