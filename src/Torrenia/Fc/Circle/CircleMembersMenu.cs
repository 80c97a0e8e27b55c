/*
 * Runs the tab bar and invitation-code input above the member list for one CircleMembersModel.
 * initialize must run first. It subscribes to the model's view-type and approval-count streams,
 * forwards typed codes to the model, and sets up tab state by authority. Only after that does it
 * attach button handlers that ask the model to switch views. The invite tabs, code field and
 * approval badge are live only for a leader or sub-leader, and an ongoing circle event further
 * locks the inviting controls. Entering a code fetches that user and hands a prefilled invite
 * confirmation popup back through the model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Circle
{
	public class CircleMembersMenu : MonoBehaviour 
	{
		 [SerializeField]
		 private InputField _invitationCodeInputField; 
		 
		 [SerializeField]
		 private ButtonEx _invitationCodeButton; 
  
		 [SerializeField]
		 private ButtonEx _circleMembersButton; 
		  
		 [SerializeField]
		 private ButtonEx _inviteButton; 
		 
		 [SerializeField]
		 private ButtonEx _invitedButton; 
		 
		 [SerializeField]
		 private ButtonEx _approvalButton; 
		 
		 [SerializeField]
		 private ButtonExtension _circleMembersButtonExtension; 
		 
		 [SerializeField]
		 private ButtonExtension _inviteButtonExtension; 
		 
		 [SerializeField]
		 private ButtonExtension _invitedButtonExtension; 
		 
		 [SerializeField]
		 private ButtonExtension _approvalButtonExtension; 
  
		 [SerializeField]
		 private Image approvalCountImage;

		 [SerializeField]
		 private Text approvalCount; 
		 
         [SerializeField]
		 private Sprite _onSelectSprite; 
		 
		 [SerializeField]
		 private Sprite _offSelectSprite;  
		 		   
		 [SerializeField]
		 private Color _onSelectTextColor = new Color();
		 
		 [SerializeField]
		 private Color _offSelectTextColor = new Color();
		 
		 
		 private CircleMembersModel _model;
		 
		 /// <summary>
		 /// True for a leader or sub-leader. It is set in initializeView before updateView reads
		 /// it, and it decides whether the three extra tabs are restyled at all.
		 /// </summary>
		 private bool isButtonActive;
		 
		 /// <summary>
		 /// Never assigned, so it is 0, and the badge shows only for a positive count.
		 /// </summary>
		 private readonly int approvalCountZero;
		 
		 public void initialize(CircleMembersModel model)
		 {
             _model = model;
			 
             _model.OnChangeMenuViewAsObservable().Subscribe(updateView);
			 
			 // Every edit copies the full text into the model.
			 _invitationCodeInputField.onValueChanged.AddListener((x)=>
			 {
				 _model.setInvitationCode(x);
			 });

            _model.OnUpdateApproveCountAsObservable()
                .Subscribe(x =>
                {
                    if (x > approvalCountZero)
                    {
                        approvalCountImage.gameObject.SetActive(true);
                        approvalCount.text = x.ToString();
                    }
                    else
                    {
                        approvalCountImage.gameObject.SetActive(false);
                    }
                }).AddTo(this);

            initializeView(model);
			
			setButtonAction();
		 }
		 
		 private void setButtonAction()
		 {
			 _circleMembersButton.onClick.AddListener(() => 
			 {
			 	_model.updateViewType(CircleMembersViewType.Members);
			 });
			 
			 _inviteButton.onClick.AddListener(() =>
			 {
			 	_model.updateViewType(CircleMembersViewType.Invite);
			 });
			 
			 _invitedButton.onClick.AddListener(() =>
			 {
			 	_model.updateViewType(CircleMembersViewType.Invited);
			 });
			 
			 _approvalButton.onClick.AddListener(() => 
			 {
			 	_model.updateViewType(CircleMembersViewType.Approval);
			 });
			 
			 _invitationCodeButton.onClick.AddListener(()=> 
			 {

				 // Nothing is requested when the model reports no invitation code.
				 if (!_model._isNullToInvitationCode)
				 {
					 StartCoroutine(FetchUserInfoApi(OpenConfirmationUserPopUp));
				 }
			 });
		 }

		/// <summary>
		/// Sends the typed code as SCREEN_ID to GET_USER_INFO. The callback stores the result,
		/// which is read only after the request coroutine finishes. The user-info and leader-card
		/// dictionaries are then split out and passed to openPopupAction.
		/// </summary>
		private IEnumerator FetchUserInfoApi(System.Action<UserInfoModel, Dictionary<string, object>> openPopupAction)
		{
			
			var param = new Dictionary <string,object>
			{
				{DefsJsonKey.FriendListNode.SCREEN_ID, _invitationCodeInputField.text}
			};
			ApiResult apiResult = null;
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, result => apiResult = result, param));

			var userInfoModel = new UserInfoModel();
			userInfoModel.DeSerialize(JsonObject.GetJsonDicForKey(apiResult._data, DefsJsonKey.UserInfo.USER_INFO_KEY));

			Dictionary<string, object> leaderCardDic = JsonObject.GetJsonDicForKey(apiResult._data, DefsJsonKey.UserInfo.USER_CARD_INFO);
			openPopupAction(userInfoModel, leaderCardDic);
		}

		private void OpenConfirmationUserPopUp(UserInfoModel userInfoModel, Dictionary<string, object> leaderCardDic)
		{
            ConfirmationUserPopUpModel confirmationUserPopUpModel = new ConfirmationUserPopUpModel(_model, ConfirmationUserPopUpModel.ApiType.Invite, "このユーザーを勧誘しますか？");

			NotAffiliationMemberInfo notAffiliationMemberInfo = new NotAffiliationMemberInfo();

			// Rebuilds a member-style JSON dictionary from the fetched fields so
			// NotAffiliationMemberInfo can be filled through Deserialize. LAST_LOGIN is set to the
			// current time as text.
			Dictionary<string, object> userInfo = new Dictionary<string, object>
			{
				{ DefsJsonKey.UserInfo.MEMBER_ID, userInfoModel._memberId },
				{ DefsJsonKey.UserInfo.NICKNAME, userInfoModel._nickname },
				{ DefsJsonKey.UserInfo.LEVEL, userInfoModel._level },
				{ DefsJsonKey.Circle.UserInfoInCircle.LAST_LOGIN, System.DateTime.Now.ToString() },
				{ DefsJsonKey.Circle.CircleInfo.LEADER_CARD, leaderCardDic }
			};

			notAffiliationMemberInfo.Deserialize(userInfo);
			confirmationUserPopUpModel.setNotAffiliationMemberInfo(notAffiliationMemberInfo);
			
            // Opening goes through the model rather than through a popup reference held here.
            _model.OnOpenConfirmationUserPopUp(confirmationUserPopUpModel);
		}
		 
		 private void initializeView(CircleMembersModel model)
		 {
             isButtonActive = model._isLeader || model.GetIsSubLeader();
			 
			 updateView(model._CircleMembersViewType); 

			 _inviteButton.interactable = isButtonActive;
			 
			 _invitedButton.interactable = isButtonActive;  
			 
			 _approvalButton.interactable = isButtonActive;
			 
			 _invitationCodeInputField.interactable = isButtonActive;
			 
			 _invitationCodeButton.enabled = isButtonActive;

			 // The badge starts from the circle's NewApprovalMember count, and afterwards the
			 // approval-count stream keeps it current.
			 if (isButtonActive && model._CircleInformation.NewApprovalMember > 0) 
			 {
				 approvalCount.text = model._CircleInformation.NewApprovalMember.ToString();
				 approvalCountImage.gameObject.SetActive(isButtonActive);
			 }
			 else 
			 {
				 approvalCountImage.gameObject.SetActive(false);
			 }

			 // During a circle event the inviting controls enabled above are disabled again and
			 // the event check request is sent.
			 if (isButtonActive && model._CircleInformation.IsCircleEventFlg)
			 {
				 StartCoroutine(CircleEventInSession());
			 }
		 }
		 
		 /// <summary>
		 /// Highlights the tab that matches type. For ordinary members only the Members tab is
		 /// restyled, since the other tabs stay non-interactive.
		 /// </summary>
		 private void updateView(CircleMembersViewType type)
		 {
			 changeSelect(type == CircleMembersViewType.Members, _circleMembersButtonExtension);
			 
			 if (isButtonActive) 
			 {
				 changeSelect(type == CircleMembersViewType.Invite, _inviteButtonExtension); 
				  
				 changeSelect(type == CircleMembersViewType.Invited, _invitedButtonExtension); 
				 
				 changeSelect(type == CircleMembersViewType.Approval, _approvalButtonExtension); 
			 }
		 }
		 
		 private void changeSelect(bool isSelect, ButtonExtension button)
		 {				
			 button.ButtonImage.sprite = isSelect ? _onSelectSprite : _offSelectSprite;
			 
			 button.ButtonText.color = isSelect ? _onSelectTextColor : _offSelectTextColor;
		 }

		private IEnumerator CircleEventInSession()
		{
			CircleEventButtonRestriction();

            // The request passes no result callback and is yielded directly, so this coroutine
            // ends once it completes.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CHECK_CIRCLE_EVENT, null);
        }

	    private void CircleEventButtonRestriction()
	    {
		    // The approval and invited tabs keep the state initializeView gave them. Only the code
		    // field, code button and invite tab are locked.
		    _invitationCodeInputField.interactable = !_model._CircleInformation.IsCircleEventFlg;
		    _invitationCodeButton.interactable = !_model._CircleInformation.IsCircleEventFlg;
		    _inviteButton.interactable = !_model._CircleInformation.IsCircleEventFlg;
	    }
	}
}
