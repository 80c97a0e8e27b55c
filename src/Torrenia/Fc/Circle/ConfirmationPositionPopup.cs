/*
 * Popup that confirms granting a position to a member and then reports the result. Initialize
 * subscribes to the model's position-confirmation notification, which opens the popup with the
 * decision button visible, and wires the decision and close buttons. Deciding closes the popup and
 * posts the add-position request with the circle id, member id, the member's current position and
 * the chosen role. On success it refetches the member list, refreshes the model's arrays and waits
 * for the close animation. It then reopens the same popup with the decision button hidden, as a
 * result notice.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
    /// <summary>
    /// ポジションに関するポップアップ
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class ConfirmationPositionPopup : MonoBehaviour
    {
        [SerializeField] private Camera popupCamera;

        [SerializeField] private Text userName;
        [SerializeField] private Text description;
        [SerializeField] private Text rest;
        [SerializeField] private Test.Thumbnail.Thumbnail thumbnail;
        [SerializeField] private ButtonEx decisionButton; // 決定ボタン
        [SerializeField] private ButtonEx closeButton; // 閉じるボタン
    
        private Animator animator;
        private CircleMembersModel circleMembersModel;
        private CircleMemberInfo selectedInfo;
        private ConfirmationPositionPopupModel confirmationPositionPopupModel;
        /// <summary>
        /// Written only by ExeAddPositionApi and read right after it to decide whether to refresh.
        /// </summary>
        private bool isPositionAdded;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">CircleMembersModel</param>
        public void Initialize(CircleMembersModel model)
        {
            animator = GetComponent<Animator>();
            circleMembersModel = model;

            // ポジション詳細ボタンクリック通知
            circleMembersModel.OnOpenConfirmationPositionAsObservable()
                .Subscribe(popupModel =>
                {
                    decisionButton.gameObject.SetActive(true);
                    this.Open(popupModel, "権限を付与しますか？");
                })
                .AddTo(this);

            // 決定ボタン
            decisionButton.onClick.AddListener(() =>
            {
                StartCoroutine(OnClickDecisionButton());
            });

            // 閉じるボタン
            closeButton.onClick.AddListener(() => { this.Close(); });
        }

        /// <summary>
        /// 決定ボタンを押したときの挙動
        /// </summary>
        /// <returns></returns>
        public IEnumerator OnClickDecisionButton()
        {
            // This starts the close animation, which WaitAnimation waits out before the result
            // popup can open.
            Close();

            // 選択ユーザー情報のポジション情報を更新
            yield return ExeAddPositionApi();
            // A refused request changed nothing, so nothing is fetched or announced.
            if (!isPositionAdded) yield break;
            // ユーザー情報配列を再取得
            yield return circleMembersModel.FetchMemberList().ToYieldInstruction();
            // 情報取得をした情報配列を更新
            circleMembersModel.UpdateInfoList();

            // ポップアップのアニメーションが終了するまで待機
            yield return WaitAnimation();
            
            // 増えた状態を見せたいので遅らせます
            decisionButton.gameObject.SetActive(false);
            
            // 変更成功ポップアップ表示
            Open(confirmationPositionPopupModel, "に任命されました");
        }

        /// <summary>
        /// ポジション情報を更新する
        /// </summary>
        /// <returns></returns>
        private IEnumerator ExeAddPositionApi()
        {
            ApiResult apiResult = null;

            // The current status comes from the member info held in the popup model, before any
            // refetch.
            int gid = circleMembersModel._CircleInformation._GuildId; //circleId
            int mid = confirmationPositionPopupModel.CircleMemberInfo._Mid;
            int status = (int) confirmationPositionPopupModel.CircleMemberInfo.GetNowPositionButtonType();
            int role = (int) confirmationPositionPopupModel.CirclePositionButtonType;

            // api
            var param = new Dictionary<string, object>
            {
                {DefsJsonKey.Circle.CIRCLE_ID, gid},
                {DefsJsonKey.UserInfo.MEMBER_ID, mid},
                {DefsJsonKey.Circle.ExeApiParam.POSITION_STATUS, status},
                {DefsJsonKey.Circle.ExeApiParam.ROLE, role}
            };


            // The callback stores the result; requestApi is yielded, so apiResult is read only
            // after the request coroutine ends.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_CIRCLE_ADD_POSITION,
                (result) => { apiResult = result; }, param);
            // Success needs both the success flag and an OK process status; any other outcome
            // leaves isPositionAdded false.
            isPositionAdded = apiResult._isSuccess && apiResult._processStatus == ApiResult.PROCESS_STATUS.OK;
        }

        /// <summary>
        /// アニメーションの完了まで待機
        /// </summary>
        /// <returns></returns>
        private IEnumerator WaitAnimation()
        {
            // do-while yields one frame before checking, so the state started by CrossFade is in
            // effect when normalizedTime is read.
            do
            {
                yield return null;
            } while (IsPlayAnimation());
        }

        /// <summary>
        /// 残りのポジション(文言:枠)
        /// </summary>
        /// <param name="type">現在選択している</param>
        /// <returns></returns>
        private string GetRestPositionString(CirclePositionButtonType type)
        {
            // Any type other than the three cases below returns an empty string.
            var restString = string.Empty;
            int restCount = 0;

            switch (type)
            {
                case CirclePositionButtonType.SubLeader:
                    // Remaining equals max minus current. For example, a max of 3 with 1 assigned
                    // gives "残り : 2 / 3".
                    restCount = circleMembersModel.SubLeaderMaxCount - circleMembersModel.SubLeaderCount;
                    restString = "残り : " + restCount + " / " + circleMembersModel.SubLeaderMaxCount;
                    break;

                case CirclePositionButtonType.Attacker:
                    restCount = circleMembersModel.AttackerMaxCount - circleMembersModel.AttackerCount;
                    restString = "残り : " + restCount + " / " + circleMembersModel.AttackerMaxCount;
                    break;
                
                case CirclePositionButtonType.Defender:
                    restCount = circleMembersModel.DefenderMaxCount - circleMembersModel.DefenderCount;
                    restString = "残り : " + restCount + " / " + circleMembersModel.DefenderMaxCount;
                    break;
            }

            return restString;
        }
        
        /// <summary>
        /// 表示処理
        /// </summary>
        public void Open(ConfirmationPositionPopupModel model, string descriptionStr)
        {
            // A call made during any animation is dropped entirely, including the model swap, so
            // the stored model and the displayed texts change together.
            if (!IsPlayAnimation())
            {
                confirmationPositionPopupModel = model;
                selectedInfo = model.CircleMemberInfo;

                userName.text = this.selectedInfo._Name;
                // The chosen position's label is prefixed to descriptionStr, which serves both as
                // the question and as the result notice.
                description.text = model.CirclePositionButtonType.ToLabelName() + descriptionStr;
                // Counts are read from the model when the popup opens; for the result notice that
                // happens after the refetch and UpdateInfoList.
                rest.text = GetRestPositionString(model.CirclePositionButtonType);

                thumbnail.UpdateContents(selectedInfo._ThumbnailBaseInfo);
                thumbnail.OtherExpansionController.UpdateContentsCard(selectedInfo._ThumbnailBaseInfo._Card);

                // Open enables the camera; Close does not disable it.
                popupCamera.gameObject.SetActive(true);
                animator.CrossFade("OpenAnimation", 0f);
            }
        }

        /// <summary>
        /// 閉じる処理
        /// </summary>
        public void Close()
        {
            if (!IsPlayAnimation())
            {
                animator.CrossFade("CloseAnimation", 0f);
            }
        }

        /// <summary>
        /// アニメーションが再生中かどうか
        /// </summary>
        /// <returns></returns>
        public bool IsPlayAnimation()
        {
            // Layer 0 counts as playing until its current state's normalizedTime reaches 1, which
            // is one full pass.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                return true;
            }

            return false;
        }
    }
}
