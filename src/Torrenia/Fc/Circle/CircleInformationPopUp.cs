using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// サークル情報ポップアップ
    /// Opened from a circle of the search list: fetches that circle's detail by its id and shows
    /// it until the close button is tapped.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class CircleInformationPopUp : MonoBehaviour
    {
        [SerializeField] private Camera popupCamera;
        [SerializeField] private Text nameText;
        [SerializeField] private Text levelText;
        [SerializeField] private Text memberCountText;
        [SerializeField] private Text policyText;
        [SerializeField] private Text leaderNameText;
        [SerializeField] private Text commentText;
        [SerializeField] private ButtonEx closeButton; // 閉じるボタン

        private Animator animator;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">CircleSearchTopModel</param>
        public void initialize(CircleSearchTopModel model)
        {
            animator = GetComponent<Animator>();
            model.OnOpenCircleInformationPopUpAsObservable().Subscribe(guildId => StartCoroutine(Open(guildId))).AddTo(this);
            closeButton.onClick.AddListener(Close);
        }

        private IEnumerator Open(int guildId)
        {
            ApiResult callback = null;
            var param = new Dictionary<string, object>
            {
                { DefsJsonKey.Circle.CIRCLE_ID, guildId }
            };
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_DETAIL, (result) => { callback = result; }, param);

            var info = new CircleInformation();
            // A circle that can no longer be read is not shown.
            if (!info.Deserialize(callback))
            {
                yield break;
            }
            nameText.text = info._Name;
            levelText.text = "Lv." + info._Level;
            memberCountText.text = info._MemberCount + "/" + info._MemberSlot;
            string policy;
            policyText.text = CircleSearchTopModel._searchTypeLabelList.TryGetValue((SearchType)info._PolicyType, out policy) ? policy : string.Empty;
            leaderNameText.text = info._LeaderInfo._Name;
            commentText.text = info._Comment;

            popupCamera.gameObject.SetActive(true);
            animator.CrossFade("OpenAnimation", 0f);
        }

        public void Close()
        {
            animator.CrossFade("CloseAnimation", 0f);
        }
    }
}
