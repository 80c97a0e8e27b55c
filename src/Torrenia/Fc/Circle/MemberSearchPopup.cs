using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// 勧誘メンバー検索ポップアップ
    /// Opened by the search button of the invite list; picking a kind of user (recommended,
    /// friends, battle opponents) closes it and fetches the invite list again for that kind.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class MemberSearchPopup : MonoBehaviour
    {
        [SerializeField] private Camera popupCamera;

        [SerializeField] private ButtonEx searchButton; // 検索ボタン(開く)
        /// <summary>
        /// One button per MemberInviteType, in the enum's order.
        /// </summary>
        [SerializeField] private List<ButtonEx> searchTypeButtons;
        [SerializeField] private ButtonEx closeButton; // 閉じるボタン

        private Animator animator;
        private CircleMembersModel circleMembersModel;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">CircleMembersModel</param>
        public void Initialize(CircleMembersModel model)
        {
            animator = GetComponent<Animator>();
            circleMembersModel = model;

            var types = (MemberInviteType[])System.Enum.GetValues(typeof(MemberInviteType));
            for (int i = 0; i < searchTypeButtons.Count && i < types.Length; i++)
            {
                var type = types[i];
                searchTypeButtons[i].onClick.AddListener(() => StartCoroutine(Search(type)));
            }

            searchButton.onClick.AddListener(Open);
            closeButton.onClick.AddListener(Close);
        }

        private IEnumerator Search(MemberInviteType type)
        {
            Close();
            circleMembersModel.MemberSearchPopupModel.changeSearchType(type);
            yield return circleMembersModel.FetchInviteList().ToYieldInstruction();
        }

        public void Open()
        {
            var nowType = MemberSearchPopupModel.NowSearchType;
            var types = (MemberInviteType[])System.Enum.GetValues(typeof(MemberInviteType));
            for (int i = 0; i < searchTypeButtons.Count && i < types.Length; i++)
            {
                // The kind shown now cannot be picked again.
                searchTypeButtons[i].interactable = types[i] != nowType;
            }
            popupCamera.gameObject.SetActive(true);
            animator.CrossFade("OpenAnimation", 0f);
        }

        public void Close()
        {
            animator.CrossFade("CloseAnimation", 0f);
        }
    }
}
