using UnityEngine;

namespace UserBattleAnimAsset
{
    /// <summary>
    /// Values set in the inspector that UserBattleAnimView shows in debug mode in place of the
    /// model: who scores, who is in front, both points and the buoy number.
    /// </summary>
    public class DebugAnimation : MonoBehaviour
    {
        public UserBattleFlyingCircusModel.PlayerType _getPointPlayer = UserBattleFlyingCircusModel.PlayerType.USER;
        public UserBattleFlyingCircusModel.PlayerType _frontPlayer = UserBattleFlyingCircusModel.PlayerType.USER;
        public int _playerPoint;
        public int _enemyPoint;
        public int _buoyNumber = 1;

        /// <summary>
        /// 得点したプレイヤーに1点加える
        /// </summary>
        public void getPoint()
        {
            if (_getPointPlayer == UserBattleFlyingCircusModel.PlayerType.USER)
            {
                _playerPoint++;
            }
            else
            {
                _enemyPoint++;
            }
        }
    }
}
