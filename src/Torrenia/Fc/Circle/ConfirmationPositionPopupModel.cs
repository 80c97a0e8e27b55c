/*
 * Fixed pair of the member a position popup is about and the position chosen for them.
 * ConfirmationPositionPopup reads both to fill its texts and to build the add-position request.
 */
namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// ポジションに関するポップアップモデル
    /// </summary>
    public class ConfirmationPositionPopupModel
    {
        private CircleMemberInfo circleMemberInfo;
        private CirclePositionButtonType circlePositionButtonType;

        /// <summary>
        /// Both values are set only here; there are no setters.
        /// </summary>
        public ConfirmationPositionPopupModel(CircleMemberInfo info, CirclePositionButtonType type)
        {
            this.circleMemberInfo = info;
            this.circlePositionButtonType = type;
        }

        /// <summary>
        /// ユーザー情報
        /// </summary>
        public CircleMemberInfo CircleMemberInfo
        {
            get { return circleMemberInfo; }
        }
        
        /// <summary>
        /// ポジションボタンの種別
        /// </summary>
        public CirclePositionButtonType CirclePositionButtonType
        {
            get { return circlePositionButtonType; }
        }
    }
}
