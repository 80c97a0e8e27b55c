using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// ポジション選択ポップアップ
    /// Lists the positions for the chosen member. The member's own position and the full ones
    /// cannot be picked; picking another one closes this and asks for confirmation.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class SelectPositionPopup : MonoBehaviour
    {
        [SerializeField] private Camera popupCamera;

        [SerializeField] private Text userName;
        /// <summary>
        /// One button per CirclePositionButtonType, in the enum's order.
        /// </summary>
        [SerializeField] private List<CirclePositionButton> positionButtons;
        [SerializeField] private ButtonEx closeButton; // 閉じるボタン

        private Animator animator;
        private CircleMembersModel circleMembersModel;
        private CircleMemberInfo selectedInfo;
        private CirclePositionButtonType[] types;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">CircleMembersModel</param>
        public void Initialize(CircleMembersModel model)
        {
            animator = GetComponent<Animator>();
            circleMembersModel = model;

            types = (CirclePositionButtonType[])System.Enum.GetValues(typeof(CirclePositionButtonType));
            for (int i = 0; i < positionButtons.Count && i < types.Length; i++)
            {
                positionButtons[i].Initialize(types[i]);
                positionButtons[i].SetButtonAction(OnSelectPosition);
            }

            // ポジション追加ボタンクリック通知
            circleMembersModel.OnOpenSelectPositionPopupAsObservable()
                .Subscribe(Open)
                .AddTo(this);

            // 閉じるボタン
            closeButton.onClick.AddListener(() => { this.Close(); });
        }

        private void OnSelectPosition(CirclePositionButtonType type)
        {
            Close();
            circleMembersModel.OnOpenConfirmationPositionPopup(new ConfirmationPositionPopupModel(selectedInfo, type));
        }

        /// <summary>
        /// 表示処理
        /// </summary>
        public void Open(CircleMemberInfo info)
        {
            selectedInfo = info;
            userName.text = info._Name;

            var nowType = info.GetNowPositionButtonType();
            for (int i = 0; i < positionButtons.Count && i < types.Length; i++)
            {
                // Resets the button from the member's position first; a full position then
                // disables it.
                positionButtons[i].ChangeButtonInteractable(nowType);
                positionButtons[i].ChangeButtonInteractable(IsMaxPosition(types[i]));
            }

            popupCamera.gameObject.SetActive(true);
            animator.CrossFade("OpenAnimation", 0f);
        }

        private bool IsMaxPosition(CirclePositionButtonType type)
        {
            switch (type)
            {
                case CirclePositionButtonType.SubLeader:
                    return circleMembersModel.IsMaxSubLeader();
                case CirclePositionButtonType.Attacker:
                    return circleMembersModel.IsMaxAttacker();
                case CirclePositionButtonType.Defender:
                    return circleMembersModel.IsMaxDefender();
            }
            return false;
        }

        /// <summary>
        /// 閉じる処理
        /// </summary>
        public void Close()
        {
            animator.CrossFade("CloseAnimation", 0f);
        }
    }
}
