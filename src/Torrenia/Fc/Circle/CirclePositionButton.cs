/*
 * One button in the position picker, bound to a single CirclePositionButtonType that Initialize
 * stores and shows as the label. A click passes that type to the action given to SetButtonAction.
 * The two ChangeButtonInteractable overloads disable the button when its type matches the member's
 * position or when that position is full.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// ポジションボタン
    /// </summary>
    [RequireComponent(typeof(ButtonEx))]
    public class CirclePositionButton : MonoBehaviour
    {
        [SerializeField] private Text nameText;
        [SerializeField] private ButtonEx button;
        [SerializeField] private Image buttonImage;
        
        private CirclePositionButtonType circlePositionButtonType;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="type">自身のポジション</param>
        public void Initialize(CirclePositionButtonType type)
        {
            circlePositionButtonType = type;
            nameText.text = type.ToLabelName();
        }
        
        /// <summary>
        /// ポジション変更用アクション
        /// </summary>
        /// <param name="type"></param>
        public void ChangeButtonInteractable(CirclePositionButtonType type)
        {
            // The button is disabled when its own type equals the one passed, and enabled
            // otherwise.
            var interactable = circlePositionButtonType != type;
            button.interactable = interactable;
        }

        /// <summary>
        /// ポジション変更用アクション
        /// </summary>
        /// <param name="isMaxPosition">上限に到達しているか？</param>
        public void ChangeButtonInteractable(bool isMaxPosition)
        {
            // A false value leaves interactable unchanged, so this must come after the type
            // overload to keep a full position disabled.
            if (isMaxPosition)
            {
                button.interactable = false;
            }
        }


        /// <summary>
        /// ボタンのアクションを設定
        /// </summary>
        /// <param name="action"></param>
        public void SetButtonAction(System.Action<CirclePositionButtonType> action)
        {
            button.onClick.AddListener(() => { action(circlePositionButtonType); });
        }
    }
}
