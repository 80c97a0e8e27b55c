using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// サークル検索ポップアップ
    /// Opened by the search button of the circle list; picking a policy closes it and fetches the
    /// circle list again for that policy.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class CircleSearchPopup : MonoBehaviour
    {
        [SerializeField] private Camera popupCamera;

        [SerializeField] private ButtonEx searchButton; // 検索ボタン(開く)
        /// <summary>
        /// One button per policy, in the order of CircleSearchTopModel._searchTypeLabelList.
        /// </summary>
        [SerializeField] private List<ButtonEx> searchTypeButtons;
        [SerializeField] private ButtonEx closeButton; // 閉じるボタン

        private Animator animator;
        private CircleSearchTopModel circleSearchTopModel;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">CircleSearchTopModel</param>
        public void initialize(CircleSearchTopModel model)
        {
            animator = GetComponent<Animator>();
            circleSearchTopModel = model;

            var types = CircleSearchTopModel._searchTypeLabelList.Keys.ToArray();
            for (int i = 0; i < searchTypeButtons.Count && i < types.Length; i++)
            {
                var type = types[i];
                searchTypeButtons[i].onClick.AddListener(() => StartCoroutine(Search(type)));
            }

            searchButton.onClick.AddListener(Open);
            closeButton.onClick.AddListener(Close);
        }

        private IEnumerator Search(SearchType type)
        {
            Close();
            circleSearchTopModel.changeSearchType(type);
            yield return circleSearchTopModel.FetchCircleInfos().ToYieldInstruction();
        }

        public void Open()
        {
            var nowType = circleSearchTopModel._CircleSearchPopupModel._NowSearchType;
            var types = CircleSearchTopModel._searchTypeLabelList.Keys.ToArray();
            for (int i = 0; i < searchTypeButtons.Count && i < types.Length; i++)
            {
                // The policy shown now cannot be picked again.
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
