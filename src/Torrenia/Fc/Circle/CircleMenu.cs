/*
 * Runs the circle menu screen. openScene refreshes the cached circle information and stops early
 * if the status is Expulsion. Otherwise it builds a CircleMenuModel, loads the user's member id
 * and position, routes the model's popup requests to the confirmation popup, and then initializes
 * the view and popups behind a loading indicator. openAnimation then either clears the cache and
 * shows a popup leading Home (on expulsion) or plays the slide-in. The model's discharge and
 * dissolution requests push a popup model through its subject, and that popup then moves to Home.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Circle
{
    public class CircleMenu : MonoBehaviourBase
    {
        [SerializeField] private SlideItem _objSlideItem;
        [SerializeField] private CircleMenuView _menuView;
        [SerializeField] private ChangeCircleInformationPopUp _changeCircleInformationPopUp;
        [SerializeField] private ConfirmationDissolutionPopUp _confirmationDissolutionPopUp;
        [SerializeField] private ConfirmationWithdrawalPopUp _confirmationWithdrawalPopUp;
        [SerializeField] private ConfirmationExecutionPopup _confirmationExecutionPopup;

        private CircleMenuModel _model;

        public override IEnumerator openScene()
        {
            // Initialized before the expulsion check, so openAnimation can still open this popup
            // when openScene exits early.
            _confirmationExecutionPopup.initialize ();

            SingletonMonoBehaviour<SceneManager>.Instance.
                       _ObjMainMenu.slideIn(false,true);
            yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();

            // On expulsion the coroutine stops before the loading indicator starts, so no
            // endLoading call is left owed; openAnimation handles the expulsion popup.
            if(CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion){
                yield break;
            }

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

            _model = new CircleMenuModel ();
            _model.initialize ();

            // Must finish before any role query, since isLeader and IsSubLeader compare against
            // the member id this call stores.
            yield return _model.FetchUserInfo ().ToYieldInstruction();

            // Subscribed only after the model exists; the subscription is disposed with this
            // component through AddTo.
            _model.OnOpenConfirmationExecutionPopupAsObservable()
                .Subscribe(_confirmationExecutionPopup.open)
                .AddTo(this);

            yield return SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi();

            _menuView.setModel( _model, _changeCircleInformationPopUp, _confirmationDissolutionPopUp, _confirmationWithdrawalPopUp );
            _menuView.initialize ();

            _confirmationExecutionPopup.initialize ();

            yield return StartCoroutine (_changeCircleInformationPopUp.initialize ());
            yield return StartCoroutine (_confirmationDissolutionPopUp.initialize (_model));
            yield return StartCoroutine (_confirmationWithdrawalPopUp.initialize (_model));

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            // Waits for the duration returned by the slide-out animation before sliding the main
            // menu back in.
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
            SingletonMonoBehaviour<SceneManager>.Instance.
                       _ObjMainMenu.slideIn(true,true);
            // Clears the information-change popup so its state does not carry over to the next
            // visit.
            _changeCircleInformationPopUp.clear ();
        }
        public override IEnumerator openAnimation ()
        {
            // Reads the status cached by openScene; on expulsion the slide-in is skipped and the
            // cache is cleared before the popup sends the user Home.
            if(CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion){
                CircleInformationCache.ClearCache();

                ConfirmationExecutionPopupModel model = new ConfirmationExecutionPopupModel("サークルが解散されたか\nサークルから除名されました\nホームに移動します"
                    ,SceneManager.Scenes.Home);

                _confirmationExecutionPopup.open(model);
            }
            else{
                _objSlideItem.animetionInSide ();
            }
            yield return true;
        }
    }

    public class CircleMenuModel
    {
        private CircleInformation _circleInformation;
        /// <summary>
        /// Created lazily by OnOpenConfirmationExecutionPopupAsObservable; stays null until
        /// something asks for the observable.
        /// </summary>
        private Subject<ConfirmationExecutionPopupModel> _onOpenConfirmationExecutionPopup;

        private int _mid;
        /// <summary>
        /// Filled from the user's circle status in FetchUserInfoApi and sent back as the position
        /// status when discharging.
        /// </summary>
        private int positionTypeNum;

        public IObservable<Unit> FetchUserInfo()
        {
            return Observable.FromCoroutine(FetchUserInfoApi);
        }

        // ユーザ情報取得
        private IEnumerator FetchUserInfoApi()
        {
            // Stays default until the request callback assigns the result, which is read only
            // after the request has been yielded.
            var resultAccessCheck = default(ApiResult);

            yield return SingletonMonoBehaviour<ApiManager>.Instance
                .requestApi(Api.Url.GET_USER_INFO, result => {
                    resultAccessCheck = result;
                });

            // The member id and circle status are both read from the nested user info object, not
            // from the top level of the response data.
            var json = JsonObject.GetJsonDicForKey(resultAccessCheck._data, DefsJsonKey.UserInfo.USER_INFO_KEY);

            _mid = JsonObject.GetIntegerForKey(
                json,DefsJsonKey.UserInfo.MEMBER_ID);

            positionTypeNum = JsonObject.GetIntegerForKey(
                json,DefsJsonKey.Circle.UserInfoInCircle.CIRCLE_STATUS);
        }

        //退団する
        public IObservable<Unit> ExeDischarge()
        {
            return Observable.FromCoroutine(ExeDischargeInternal);
        }

        /// <summary>
        /// 退団
        /// </summary>
        private IEnumerator ExeDischargeInternal()
        {
            var callback = default(ApiResult);
            // A discharge sends the mode plus the caller's position; a dissolution sends only the
            // mode.
            var param = new Dictionary<string, object>
            {
                {DefsJsonKey.Circle.ExeApiParam.API_MODE,DefsJsonKey.Circle.ExeApiParam.DISCHARGE},
                {DefsJsonKey.Circle.ExeApiParam.POSITION_STATUS,positionTypeNum}
            };


            yield return SingletonMonoBehaviour<ApiManager>.Instance
                .requestApi(Api.Url.CIRCLE_MANAGE, result => {
                    callback = result;
                },param);

            // Uses _circleInformation, so initialize must have run. When the event flag is set, a
            // successful request leaves the cache and popup untouched.
            if (callback._isSuccess && !_circleInformation.IsCircleEventFlg)
            {
                CircleInformationCache.ClearCache();
                ConfirmationExecutionPopupModel model = new ConfirmationExecutionPopupModel("サークルを退団しました\nホームに移動します"
                    ,SceneManager.Scenes.Home);

                openConfirmationExecutionPopup(model);
            }
        }

        //解散する
        public IObservable<Unit> ExeDissolution()
        {
            return Observable.FromCoroutine(ExeDissolutionInternal);
        }

        /// <summary>
        /// 解散
        /// </summary>
        private IEnumerator ExeDissolutionInternal()
        {
            var callback = default(ApiResult);
            var param = new Dictionary<string, object>
            {
                {DefsJsonKey.Circle.ExeApiParam.API_MODE,DefsJsonKey.Circle.ExeApiParam.BREAK}
            };


            yield return SingletonMonoBehaviour<ApiManager>.Instance
                .requestApi(Api.Url.CIRCLE_MANAGE, result => {
                    callback = result;
                },param);

            // Same rule as discharge: success with the event flag clear clears the cache and
            // requests the Home popup.
            if (callback._isSuccess && !_circleInformation.IsCircleEventFlg)
            {
                CircleInformationCache.ClearCache();
                ConfirmationExecutionPopupModel model = new ConfirmationExecutionPopupModel("サークルを解散しました\nホームに移動します"
                    ,SceneManager.Scenes.Home);

                openConfirmationExecutionPopup(model);
            }
        }

        public CircleInformation _CircleInformation
        {
            get { return _circleInformation; }
        }

        public void initialize()
        {
            // Takes whatever circle information is currently cached, so openScene fetches it
            // first.
            _circleInformation = CircleInformationCache.getCacheCircleInformation();
        }

        public bool isLeader()
        {
            // Before FetchUserInfo completes, _mid is still 0, so this compares the leader id
            // against 0.
            return (_circleInformation._LeaderMid == _mid);
        }

        public bool IsSubLeader()
        {
            bool IsSubLeader = false;
            // Stops at the first match; an empty list gives false.
            foreach (int mid in _circleInformation.SubLeaderMidList)
            {
                if (mid == _mid)
                {
                    IsSubLeader = true;
                    break;
                }
            }

            return IsSubLeader;
        }

        public int NewApprovalMemberNum()
        {
            // Returns NewApprovalFlag as the count of new members awaiting approval.
            return _CircleInformation.NewApprovalFlag;
        }

        public void openConfirmationExecutionPopup(ConfirmationExecutionPopupModel model)
        {
            // If nothing has requested the observable yet, the subject is null and the model is
            // dropped without any popup.
            if (_onOpenConfirmationExecutionPopup != null)
            {
                _onOpenConfirmationExecutionPopup.OnNext(model);
            }
        }

        public IObservable<ConfirmationExecutionPopupModel> OnOpenConfirmationExecutionPopupAsObservable()
        {
            // Repeat calls return the same subject, so every subscriber receives the same popup
            // requests.
            return _onOpenConfirmationExecutionPopup
                ?? (_onOpenConfirmationExecutionPopup = new Subject<ConfirmationExecutionPopupModel>());
        }
    }
}
