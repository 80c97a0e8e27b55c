/*
 * Holds the state behind the circle members screen: the viewer's member id, the circle
 * information, the affiliated member list, and a second list of non-affiliated users that is
 * reused for invite candidates, pending invites and applicants. Public methods wrap private
 * coroutines as UniRx observables; each coroutine sends a request through ApiManager, turns the
 * JSON into member info objects, loads card thumbnails for every listed id and then calls
 * UpdateInfoList. UpdateInfoList pushes an empty-list message on whichever subject matches the
 * current view type. Action methods first store their target in _memberInfo or _selectInfo, and
 * the coroutine they start reads that field. FetchUserInfo must finish before the leader and
 * sub-leader checks, because only it sets _mid and _circleInformation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Test.Card;
using UniRx;
using UnityEngine;
using Torrenia.Fc.Thumbnail;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークルのメンバー画面モデルクラス
	/// </summary>
	public class CircleMembersModel
	{
		/// <summary>
		/// 補佐長の最大値
		/// </summary>
		public readonly int SubLeaderMaxCount = 2;

		/// <summary>
		/// 攻撃兵の最大値
		/// </summary>
		public readonly int AttackerMaxCount = 3;

		/// <summary>
		/// 防衛兵の最大値
		/// </summary>
		public readonly int DefenderMaxCount = 3;

		/// <summary>
		/// 現在のサークルメンバー画面の表示タイプ
		/// </summary>
		private CircleMembersViewType _circleMembersViewType;

		/// <summary>
		/// スライドアニメーションマネージャーモデル
		/// </summary>
		private SlideAnimationManagerModel _slideAnimationManagerModel;

		/// <summary>
		/// サムネ画少キャッシュ
		/// </summary>
		private ThumbnailSpriteCache _thumbnailSpriteCache;
		
		/// <summary>
		/// 未所属メンバーリスト
		/// 勧誘者、勧誘被招待者、申請者で取得できる
		/// </summary>
		private NotAffiliationMemberInfo[] _notAffiliationMemberInfoList;

		/// <summary>
		/// サークルメンバーリスト
		/// 所属メンバーしか取れない
		/// </summary>
		private CircleMemberInfo[] _circleMemberInfoList;

		/// <summary>
		/// 一時格納用メンバー情報
		/// 一度格納して演算を行う
		/// </summary>
		private CircleMemberInfo _memberInfo;

		/// <summary>
		/// 一時格納用選択情報
		/// </summary>
		private NotAffiliationMemberInfo _selectInfo;

		/// <summary>
		/// パス用招待コード
		/// </summary>
		private string _invitationCode;
		
		/// <summary>
		/// アニメーションの実行状態
		/// </summary>
		private bool _isAnimation;
		
		/// <summary>
		/// メンバーID
		/// 自分を見つけたり、ボタンの表示非表示などに使う
		/// </summary>
		private int _mid;

		/// <summary>
		/// 補佐長の数
		/// </summary>
		private int subLeaderCount;

		/// <summary>
		/// 攻撃兵の数
		/// </summary>
		private int attackerCount;

		/// <summary>
		/// 防衛兵の数
		/// </summary>
		private int defenderCount;

		/// <summary>
		/// サークル情報
		/// ボタンの表示などに使う
		/// </summary>
		private CircleInformation _circleInformation;

        /// <summary>
        /// メンバーサーチポップアップモデル
        /// 遅延生成
        /// </summary>
        private MemberSearchPopupModel memberSearchPopupModel;

        /// <summary>
        /// 配置判断用スプライト
        /// </summary>
        private Sprite[] sprites;

        /// <summary>
        /// 配置判断用オンスプライト
        /// </summary>
        private Sprite onButtonSprite;

        /// <summary>
        /// 配置判断用オフスプライト
        /// </summary>
        private Sprite offButtonSprite;

		/// <summary>
		/// Textにセットすべき値
		/// </summary>
		private Subject<CircleMembersViewType> _onChangeMenuViewType;
		
		/// <summary>
		/// ViewType更新
		/// </summary>
		private Subject<bool> _onUpdateView;
		
		/// <summary>
		/// 確認＆実行ポップアップ表示
		/// CircleMembersPresenterで受ける
		/// </summary>
		private Subject<ConfirmationExecutionPopupModel> _onOpenConfirmationExecutionPopup;

		/// <summary>
		/// 職位変更ポップ表示
		/// </summary>
		private Subject<ConfirmationUserPopUpModel> _onOpenConfirmationUserPopUp;

		/// <summary>
		/// メンバー選択用ポップ表示
		/// ドロップダウンメニューのようなやつ
		/// </summary>
		private Subject<CircleMemberInfo> onOpenSelectPositionPopup;

		/// <summary>
		/// 職位表示ポップ表示
		/// </summary>
		private Subject<ConfirmationPositionPopupModel> onOpenConfirmationPositionAsObservable;

        /// <summary>
        /// 承認待ち人数更新
        /// </summary>
        private Subject<int> onUpdateApproveCount;

		/// <summary>
		/// 未所属リスト更新
		/// </summary>
		private Subject<string> _onUpdateNotAffiliationMemberInfoList;
		
		/// <summary>
		/// 所属リスト更新
		/// </summary>
		private Subject<string> _onUpdateCircleMemberInfoList;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="cache">サムネ画像キャッシュ</param>
		public CircleMembersModel(ThumbnailSpriteCache cache)
		{
			// Both lists start as empty arrays rather than null, so the getters, _GetCardIdList
			// and changeSortType can run before any fetch has completed.
			_notAffiliationMemberInfoList = new List<NotAffiliationMemberInfo>().ToArray();
			_circleMemberInfoList = new List<CircleMemberInfo>().ToArray();
			_thumbnailSpriteCache = cache;
			_slideAnimationManagerModel = new SlideAnimationManagerModel();
			// Every sprite under the common atlas path is loaded once per model instance and kept
			// in sprites so the two button sprites can be looked up by name below.
			sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
			// Array.Find returns null when no sprite has the given name, so OnButtonSprite can be
			// null if the atlas lacks that entry.
			onButtonSprite = Array.Find(sprites, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_M_LIGHTBLUE_DW));
			offButtonSprite = Array.Find(sprites, sprite => sprite.name.Equals(DefsClient.CommonSpriteNames.BTN_ON));
		}

		/// <summary>
		/// リスト取得APIで使うメソッド
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchUserInfo()
		{
			// Observable.FromCoroutine is cold: the coroutine starts only when the observable is
			// subscribed, and each subscription sends the request again.
			return Observable.FromCoroutine(FetchUserInfoApi);
		}
		
		/// <summary>
		/// リスト取得API
		/// </summary>
		/// <returns></returns>
		private IEnumerator FetchUserInfoApi()
		{
			// The request callback assigns this variable; the yield on the next step waits until
			// the request has finished, so it is set before the JSON is read.
			ApiResult resultAccessCheck = null;
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.GET_USER_INFO, result => { resultAccessCheck = result; });
			
			//apiを実行後、実行結果を受け取る処理を同期的に実行する
			Dictionary<string, object> json = JsonObject.GetJsonDicForKey(resultAccessCheck._data, DefsJsonKey.UserInfo.USER_INFO_KEY);
			// _mid is the viewer's own member id; _isLeader and GetIsSubLeader compare against it,
			// so they give correct answers only after this coroutine has run.
			_mid = JsonObject.GetIntegerForKey(json, DefsJsonKey.UserInfo.MEMBER_ID);
			// Waits for the shared circle information cache to refresh before reading it, so
			// _circleInformation reflects the server state rather than an older cached copy.
			yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
			// Until this assignment _circleInformation is null, and _isLeader and GetIsSubLeader
			// would throw when dereferencing it.
			_circleInformation = CircleInformationCache.getCacheCircleInformation();
		}

		/// <summary>
		/// リスト取得APIで使うメソッド
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchMemberList()
		{
			// Starts the affiliated member list fetch; when it completes the list, the role counts
			// and the thumbnails are all refreshed.
			return Observable.FromCoroutine(FetchMemberListApi);
		}
		
		/// <summary>
		/// 除名API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeExpuls()
		{
			// Expels the member stored in _memberInfo; use the overload that takes a
			// CircleMemberInfo so that field is set first.
			return Observable.FromCoroutine(ExeExpulsInternal);
		}
		
		/// <summary>
		/// 権限譲渡API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeTakeover()
		{
			// Hands leadership to the member stored in _memberInfo; the overload taking a
			// CircleMemberInfo sets that field before starting this.
			return Observable.FromCoroutine(ExeTakeoverInternal);
		}
		
		/// <summary>
		/// リスト取得API
		/// </summary>
		/// <returns></returns>
		private IEnumerator FetchMemberListApi()
		{
			// Reads the circle id from the cache that FetchUserInfoApi refreshes, so that fetch
			// should have run at least once before this one.
			ApiResult callback = null;
			CircleInformation circleInfo = CircleInformationCache.getCacheCircleInformation();
			Dictionary<string, object> param = new Dictionary<string, object> {
				{DefsJsonKey.Circle.CIRCLE_ID, circleInfo._GuildId}
			};

			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MEMBER, result => { callback = result; }, param);

			// Members are collected in display order: the leader first, then sub-leaders,
			// attackers, defenders and finally ordinary members, each tagged with its authority
			// type.
			List<CircleMemberInfo> tmpMemberInfos = new List<CircleMemberInfo>();

			// The leader comes as a single JSON object, not a list, so it is deserialized directly
			// instead of through DeserializeMemberInfo.
			Dictionary<string, object> tmpLeaderjson = JsonObject.GetJsonDicForKey(callback._data, DefsJsonKey.Circle.CircleInfo.MASTER_INFO);
			CircleMemberInfo leaderInfo = new CircleMemberInfo(CircleMemberInfo.AuthorityType.Leader);
			leaderInfo.Deserialize(tmpLeaderjson);
			tmpMemberInfos.Add (leaderInfo);
			
			List<Dictionary<string, object>> subLeaderDic = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.SUB_MASTER_LIST);
			// The role counts are taken from the raw JSON list length, so hidden entries still
			// count; IsMaxSubLeader, IsMaxAttacker and IsMaxDefender compare against these values.
			subLeaderCount = subLeaderDic.Count;
			DeserializeMemberInfo (tmpMemberInfos, subLeaderDic, CircleMemberInfo.AuthorityType.SubLeader);

			List<Dictionary<string, object>> attackerDic = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.ATTACKER_LIST);
			attackerCount = attackerDic.Count;
			DeserializeMemberInfo (tmpMemberInfos, attackerDic, CircleMemberInfo.AuthorityType.Attacker);

			List<Dictionary<string, object>> defenderDic = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.DEFENDER_LIST);
			defenderCount = defenderDic.Count;
			DeserializeMemberInfo (tmpMemberInfos, defenderDic, CircleMemberInfo.AuthorityType.Defender);

			// Ordinary members have no count field and no limit check, so only their infos are
			// added.
			List<Dictionary<string, object>> memberDic = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.CIRCLE_MEMBER_LIST);
			DeserializeMemberInfo (tmpMemberInfos, memberDic, CircleMemberInfo.AuthorityType.Member);

			// The whole array is replaced at once, so readers never see a half-built list; hidden
			// entries stay in it and are filtered by _GetCircleMemberInfoList.
			_circleMemberInfoList = tmpMemberInfos.ToArray();
			// Thumbnails are loaded for ids from both lists before the view is notified, so the
			// refreshed rows can show their card images.
			yield return openAssetBundle(callback);

			// Notifies the view only if the current view type is Members; for other types the
			// message goes to the non-affiliated list subscriber instead.
			UpdateInfoList ();
		}

		/// <summary>
		/// CircleMemberInfoの作成
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="json">JSON.</param>
		private void DeserializeMemberInfo(List<CircleMemberInfo> list, List<Dictionary<string, object>> json, CircleMemberInfo.AuthorityType type) {
			// Each JSON entry gets a fresh CircleMemberInfo carrying the same authority type,
			// appended to the shared list in source order; an empty JSON list adds nothing.
			foreach (Dictionary<string, object> dic in json) {
				CircleMemberInfo tmpMemberInfo = new CircleMemberInfo (type);
				tmpMemberInfo.Deserialize (dic);
				list.Add (tmpMemberInfo);
			}
		}

		/// <summary>
		/// 除名API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeExpulsInternal()
		{
			// The position status sent is the member's current position as an integer, taken from
			// GetNowPositionButtonType on the stored _memberInfo.
			ApiResult callback = null;
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, DefsJsonKey.Circle.ExeApiParam.EXPULS },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _memberInfo._Mid },
				{ DefsJsonKey.Circle.ExeApiParam.POSITION_STATUS, (int) _memberInfo.GetNowPositionButtonType() }
			};

			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MANAGE, result => { callback = result; }, param);
			
			// Hiding the row only matters until the refetch below rebuilds _circleMemberInfoList
			// from the server response.
			if (callback._isSuccess) {
				_memberInfo._isShow = false;
			}
			// The member list is refetched whether or not expulsion succeeded, which also
			// refreshes the role counts and notifies the view.
			yield return FetchMemberListApi();
		}
		
		/// <summary>
		/// 権限譲渡API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeTakeoverInternal()
		{
			// Takeover sends only the mode and the target member id, without a position status.
			ApiResult callback = null;
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, DefsJsonKey.Circle.ExeApiParam.TAKE_OVER },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _memberInfo._Mid }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MANAGE, result => { callback = result; }, param);
			
			// On failure nothing is emitted and no list is refetched, so the screen stays as it
			// was.
			if (callback._isSuccess) {
				// The circle information cache is refreshed first so the circle menu scene opened
				// next sees the new leader.
				yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
				ConfirmationExecutionPopupModel tmp = new ConfirmationExecutionPopupModel("権限を譲渡しました\nサークルメニューに移動します", SceneManager.Scenes.CircleMenu);
				// The popup model carries the message and the scene to move to; it reaches the
				// presenter only if it has already subscribed through
				// OnOpenConfirmationExecutionPopupAsObservable.
				openConfirmationExecutionPopup(tmp);
			}
		}
		
		/// <summary>
		/// 勧誘済みリスト取得API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchInviteList()
		{
			// Fetches invite candidates into the non-affiliated list, using the search type
			// currently set on MemberSearchPopupModel.
			return Observable.FromCoroutine(FetchInviteListApi);
		}
		
		/// <summary>
		/// サークル勧誘リスト取得API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchCircleInvitedList()
		{
			// Fetches users this circle has already invited, filling the same non-affiliated list
			// used by the other non-member views.
			return Observable.FromCoroutine(FetchCircleInvitedListInternal);
		}
		
		/// <summary>
		/// 勧誘MID指定API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeInviteToMid()
		{
			// Invites the user stored in _selectInfo by member id;
			// ExeInvite(NotAffiliationMemberInfo) sets that field before starting this.
			return Observable.FromCoroutine(ExeInviteInternalToMid);
		}
		
		/// <summary>
		/// 勧誘招待コード指定API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeInviteToInvitationCode()
		{
			// Invites by the code stored with setInvitationCode instead of by a selected row.
			return Observable.FromCoroutine(ExeInviteInternalToInvitationCode);
		}
		
		/// <summary>
		/// 勧誘キャンセルAPI
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeCancelInvite()
		{
			// Cancels the invite for the user stored in _selectInfo; the overload taking an info
			// sets that field first.
			return Observable.FromCoroutine(ExeCancelInviteApi);
		}
		
		/// <summary>
		/// 勧誘済みユーザー一覧取得API
		/// </summary>
		/// <returns></returns>
		private IEnumerator FetchInviteListApi()
		{
			// The search type enum is sent as its integer value.
			ApiResult callback = null;
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.CircleApiParam.SEARCH_TYPE, (int)MemberSearchPopupModel.NowSearchType }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_INVITATION, result => { callback = result; }, param);
			
			List<NotAffiliationMemberInfo> tmpMemberInfos = new List<NotAffiliationMemberInfo>();
			
			// Candidates are read from the invite list key, unlike the invited and applying
			// fetches, which read the circle member list key.
			List<Dictionary<string, object>> json = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.INVITE_MEMBER_LIST);
			foreach (Dictionary<string, object> dic in json) {
				NotAffiliationMemberInfo tmpMemberInfo = new NotAffiliationMemberInfo ();
				tmpMemberInfo.Deserialize (dic);
				tmpMemberInfos.Add (tmpMemberInfo);
			}
			// Entries the server marks as not shown are dropped, and the rest are sorted by
			// calculated attack, highest first; for attacks 1200, 900 and 1500 the order becomes
			// 1500, 1200, 900.
			_notAffiliationMemberInfoList = tmpMemberInfos.Where(arg => arg._isShow == true).OrderByDescending(arg => arg._ThumbnailBaseInfo._Card._CalculationCard._CalculationAttack).ToArray();
			yield return openAssetBundle(callback);
			
			// The message reaches the non-affiliated list subscriber unless the current view type
			// is Members.
			UpdateInfoList();
		}
		
		/// <summary>
		/// サークル勧誘者一覧取得API
		/// </summary>
		/// <returns></returns>
		private IEnumerator FetchCircleInvitedListInternal()
		{
			// The stat parameter makes the same member endpoint return invited users instead of
			// affiliated ones.
			ApiResult callback = null;
			CircleInformation circleInfo = CircleInformationCache.getCacheCircleInformation();
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.CIRCLE_ID, circleInfo._GuildId },
				{ DefsJsonKey.Circle.CircleApiParam.STAT, DefsJsonKey.Circle.CircleApiParam.INVITE }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MEMBER, result => { callback = result; }, param);
			
			List<NotAffiliationMemberInfo> tmpMemberInfos = new List<NotAffiliationMemberInfo>();
			
			List<Dictionary<string, object>> json = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.CIRCLE_MEMBER_LIST);
			foreach (Dictionary<string, object> dic in json) {
				NotAffiliationMemberInfo tmpMemberInfo = new NotAffiliationMemberInfo ();
				tmpMemberInfo.Deserialize (dic);
				tmpMemberInfos.Add (tmpMemberInfo);
			}
			// Same filter and descending attack sort as the candidate list, so all three
			// non-affiliated views open in the same order.
			_notAffiliationMemberInfoList = tmpMemberInfos.Where(arg => arg._isShow == true).OrderByDescending(arg => arg._ThumbnailBaseInfo._Card._CalculationCard._CalculationAttack).ToArray();
			yield return openAssetBundle(callback);
			
			UpdateInfoList();
		}
		
		/// <summary>
		/// MID指定勧誘実行API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeInviteInternalToMid()
		{
			// Invites by member id use API mode 0, the same mode as the code-based invite; the
			// cancel call uses mode 1.
			ApiResult callback = null;
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, 0 },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _selectInfo._Mid }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_INVITATION_EXE, result => { callback = result; }, param);
			
			// The successful row is only hidden here, not removed; it drops out of
			// _notAffiliationMemberInfoList on the next changeSortType or fetch, which filter on
			// _isShow.
			if (callback._isSuccess) {
				_selectInfo._isShow = false;
			}

			// No list is refetched after an invite, so the view is notified with the list as it
			// stands.
			UpdateInfoList ();
		}
		
		/// <summary>
		/// 招待コード指定勧誘実行API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeInviteInternalToInvitationCode()
		{
			// Sends whatever setInvitationCode last stored; _isNullToInvitationCode reports
			// whether that value is null or empty.
			ApiResult callback = null;
			// A successful call hides the row selected earlier, if one was.
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, 0 },
				{ DefsJsonKey.Circle.ExeApiParam.INVITE_CODE, _invitationCode }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_INVITATION_EXE, result => { callback = result; }, param);
			
			if (callback._isSuccess && _selectInfo != null) {
				_selectInfo._isShow = false;
			}
			
			// The view is notified whether or not the invite succeeded.
			UpdateInfoList ();
		}
		
		/// <summary>
		/// 勧誘キャンセルAPI
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeCancelInviteApi()
		{
			// Cancelling uses API mode 1 with the selected user's member id.
			ApiResult callback = null;
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, 1 },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _selectInfo._Mid }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_INVITATION_EXE, result => { callback = result; }, param);
			
			// As with invites, a successful cancel only hides the selected row; no refetch
			// follows.
			if (callback._isSuccess) {
				_selectInfo._isShow = false;
			}
			
			UpdateInfoList ();
		}
		
		/// <summary>
		/// 承認待ちユーザー一覧取得API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> FetchApplyingMemberList()
		{
			// Fetches users applying to join, and also reports their count through
			// OnUpdateApproveCountAsObservable.
			return Observable.FromCoroutine(FetchApplyingMemberListApi);
		}
		
		/// <summary>
		/// 承認API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeApprove()
		{
			// Approves the applicant stored in _selectInfo; ExeApprove(NotAffiliationMemberInfo)
			// sets that field first.
			return Observable.FromCoroutine(ExeApproveApi);
		}
		
		/// <summary>
		/// 拒否API
		/// </summary>
		/// <returns></returns>
		public IObservable<Unit> ExeDenial()
		{
			// Denies the applicant stored in _selectInfo; ExeDenial(NotAffiliationMemberInfo) sets
			// that field first.
			return Observable.FromCoroutine(ExeDenialInternal);
		}
		
		/// <summary>
		/// 承認待ちユーザー一覧取得API
		/// </summary>
		/// <returns></returns>
		private IEnumerator FetchApplyingMemberListApi()
		{
			ApiResult callback = null;
			// The stat parameter makes the member endpoint return applicants.
			CircleInformation circleInfo = CircleInformationCache.getCacheCircleInformation();
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.CIRCLE_ID, circleInfo._GuildId },
				{ DefsJsonKey.Circle.CircleApiParam.STAT, DefsJsonKey.Circle.CircleApiParam.APPLYING }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MEMBER, result => { callback = result; }, param);
			
			List<NotAffiliationMemberInfo> tmpMemberInfos = new List<NotAffiliationMemberInfo>();
			List<Dictionary<string, object>> json = JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.Circle.MemberList.CIRCLE_MEMBER_LIST);
			foreach (Dictionary<string, object> dic in json) {
				NotAffiliationMemberInfo tmpMemberInfo = new NotAffiliationMemberInfo ();
				tmpMemberInfo.Deserialize (dic);
				tmpMemberInfos.Add (tmpMemberInfo);
			}

            // The pending count is emitted only once something has subscribed, and it counts every
            // entry in the response, including ones the _isShow filter below drops.
            if (onUpdateApproveCount != null)
            {
                onUpdateApproveCount.OnNext(json.Count);
            }

			// Applicants get the same filter and descending attack sort as the other
			// non-affiliated lists.
			_notAffiliationMemberInfoList = tmpMemberInfos.Where(arg => arg._isShow == true).OrderByDescending(arg => arg._ThumbnailBaseInfo._Card._CalculationCard._CalculationAttack).ToArray();
			yield return openAssetBundle(callback);

			UpdateInfoList();
		}
		
		/// <summary>
		/// 承認API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeApproveApi()
		{
			ApiResult callback = null;
			// Approval and denial both send a position status of 1 together with the mode and the
			// applicant's member id.
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, DefsJsonKey.Circle.ExeApiParam.APPROVE },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _selectInfo._Mid },
				{ DefsJsonKey.Circle.ExeApiParam.POSITION_STATUS, 1 }
			};

			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MANAGE, result => { callback = result; }, param);
			
			if (callback._isSuccess) {
				_selectInfo._isShow = false;
			}
			// Refetching the applicant list updates both the list and the pending count, and
			// notifies the view; the call after it notifies the view once more.
			yield return FetchApplyingMemberListApi();
			UpdateInfoList ();
		}
		
		/// <summary>
		/// 拒否API
		/// </summary>
		/// <returns></returns>
		private IEnumerator ExeDenialInternal()
		{
			ApiResult callback = null;
			// Denial differs from approval only in the mode value sent.
			Dictionary<string, object> param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.ExeApiParam.API_MODE, DefsJsonKey.Circle.ExeApiParam.DENIAL },
				{ DefsJsonKey.UserInfo.MEMBER_ID, _selectInfo._Mid },
				{ DefsJsonKey.Circle.ExeApiParam.POSITION_STATUS, 1 }
			};
			
			// api実行部分
			yield return ApiManager.Instance.requestApi(Api.Url.CIRCLE_MANAGE, result => { callback = result; }, param);
			
			if (callback._isSuccess) {
				_selectInfo._isShow = false;
			}
			// Refetched whether or not denial succeeded, so the list always matches the server
			// afterwards.
			yield return FetchApplyingMemberListApi();
			UpdateInfoList ();
		}

		/// <summary>
		/// リスト取得APIの後に使うメソッド
		/// AssetBundleからThumbnailに必要なデータを吸い出して、Textureを切り出す
		/// </summary>
		/// <param name="result">Result.</param>
		private IEnumerator openAssetBundle(ApiResult result)
		{
			// The result argument is not read; the ids come from _GetCardIdList, so both lists
			// must already be assigned before this runs.
			yield return SpriteCacheManager._ThumbnailSpriteCache.loadCardSprite(_GetCardIdList);
		}

		/// <summary>
		/// 現在のサークルメンバー画面の表示タイプを取得するゲッター
		/// </summary>
		/// <value>CircleMembersViewType.</value>
		public CircleMembersViewType _CircleMembersViewType
		{
			get { return _circleMembersViewType; }
		}
		
		/// <summary>
		/// スライドアニメーションマネージャーモデルを取得するゲッター
		/// </summary>
		/// <value>SlideAnimationManagerModel.</value>
		public SlideAnimationManagerModel _SlideAnimationManagerModel
		{
			get { return _slideAnimationManagerModel; }
		}
		
		/// <summary>
		/// サムネ画少キャッシュを取得するゲッター
		/// </summary>
		/// <value>ThumbnailSpriteCache.</value>
		public ThumbnailSpriteCache _ThumbnailSpriteCache
		{
			get { return _thumbnailSpriteCache; }
		}
		
		/// <summary>
		/// 未所属メンバーリストを取得するゲッター
		/// </summary>
		/// <value>List<NotAffiliationMemberInfo>.</value>
		public NotAffiliationMemberInfo[] _GetNotAffiliationMemberInfoList
		{
			get { return _notAffiliationMemberInfoList; }
		}
		
		/// <summary>
		/// サークルメンバーリストを取得するゲッター
		/// </summary>
		/// <value>List<CircleMemberInfo>.</value>
		public CircleMemberInfo[] _GetCircleMemberInfoList
		{
			// Builds a new array on every read, leaving out members whose _isShow is false, such
			// as one just hidden by a successful expulsion.
			get { return _circleMemberInfoList.Where(arg => arg._isShow == true).ToArray(); }
		}
		
		/// <summary>
		/// キャッシュからカードのIDを引き出すゲッター
		/// </summary>
		/// <value>List<int>.</value>
		private List<int> _GetCardIdList
		{
			get {
				List<int> resultList = new List<int>();
				// Ids are taken from the full affiliated array, including hidden entries, so their
				// thumbnails are still loaded.
				List<int> tmpList = _circleMemberInfoList.Select(arg => arg._ThumbnailBaseInfo._Id).ToList();
				tmpList.AddRange(_notAffiliationMemberInfoList.Select(arg => arg._ThumbnailBaseInfo._Id));
				// Duplicates are removed so each card sprite is requested once; member ids 5 and 7
				// with non-affiliated ids 7 and 9 give 5, 7, 9.
				resultList = tmpList.Distinct().ToList();
				return resultList;
			}
		}
		
		/// <summary>
		/// 招待コードが解放されているかを取得するゲッター
		/// </summary>
		/// <value>bool.</value>
		public bool _isNullToInvitationCode
		{
			// True when no code has been stored or the stored code is an empty string.
			get { return String.IsNullOrEmpty(_invitationCode); }
		}
		
		/// <summary>
		/// IDを取得するゲッター
		/// </summary>
		/// <value>int.</value>
		public int Mid
		{
			get { return _mid; }
		}
		
		/// <summary>
		/// リーダーであるかを取得するゲッター
		/// </summary>
		/// <value>bool.</value>
		public bool _isLeader
		{
			// Compares the viewer's id with the leader id from the circle information; requires
			// FetchUserInfo to have completed first.
			get { return _mid == _circleInformation._LeaderMid; }
		}
		
		/// <summary>
		/// 補佐長の数を取得するゲッター
		/// </summary>
		/// <value>int.</value>
		public int SubLeaderCount
		{
			get { return subLeaderCount; }
		}
		
		/// <summary>
		/// 攻撃兵の数を取得するゲッター
		/// </summary>
		/// <value>int.</value>
		public int AttackerCount
		{
			get { return attackerCount; }
		}
		
		/// <summary>
		/// 防衛兵を取得するゲッター
		/// </summary>
		/// <value>int.</value>
		public int DefenderCount
		{
			get { return defenderCount; }
		}
		
		/// <summary>
		/// サークル情報を取得するゲッター
		/// </summary>
		/// <value>CircleInformation.</value>
		public CircleInformation _CircleInformation
		{
			get { return _circleInformation; }
		}

        /// <summary>
        /// メンバーサーチポップアップモデルを取得するゲッター
        /// </summary>
        /// <value>MemberSearchPopupModel.</value>
        public MemberSearchPopupModel MemberSearchPopupModel
        {
            // Created on first access and reused afterwards, so every caller shares one search
            // popup model.
            get { return memberSearchPopupModel ?? (memberSearchPopupModel = new MemberSearchPopupModel()); }
        }
        
        /// <summary>
        /// 配置判断用オンスプライトを取得するゲッター
        /// </summary>
        /// <value>Sprite.</value>
        public Sprite OnButtonSprite
        {
        	get { return onButtonSprite; }
        }
        
        /// <summary>
        /// 配置判断用オフスプライトを取得するゲッター
        /// </summary>
        /// <value>Sprite.</value>
        public Sprite OffButtonSprite
        {
        	get { return offButtonSprite; }
        }
        
		#region サークルリーダーが持つ権限

		/// <summary>
		/// 補佐長であるかを取得する
		/// </summary>
		/// <returns>The sub leader.</returns>
		public bool GetIsSubLeader()
		{
			// Scans the sub-leader id list for the viewer's own id and stops at the first match;
			// with ids 12 and 40 and _mid 40 it returns true.
			bool resultBool = false;
			foreach (int SubLeaderMid in _circleInformation.SubLeaderMidList) {
				if (_mid == SubLeaderMid) {
					resultBool = true;
					break;
				}
			}
			
			return resultBool;
		}
		
		/// <summary>
		/// 補佐長の人数が上限に達したかを取得する
		/// </summary>
		/// <returns>The max sub leader.</returns>
		public bool IsMaxSubLeader()
		{
			// Uses the count from the last member list fetch; with 2 sub-leaders and a limit of 2
			// the limit is reached.
			return subLeaderCount >= SubLeaderMaxCount;
		}
		
		#endregion

		#region サークルリーダー・補佐が持つ権限

		/// <summary>
		/// 攻撃兵の人数が上限に達したかを取得する
		/// </summary>
		/// <returns>The max attacker.</returns>
		public bool IsMaxAttacker()
		{
			// With the limit of 3, a fetched list of 3 attackers reports the limit as reached.
			return attackerCount >= AttackerMaxCount;
		}
		
		/// <summary>
		/// 防衛兵の人数が上限に達したかを取得する
		/// </summary>
		/// <returns>The max defender.</returns>
		public bool IsMaxDefender()
		{
			// With the limit of 3, 2 defenders still leaves room for one more.
			return defenderCount >= DefenderMaxCount;
		}

		#endregion

		/// <summary>
		/// アニメーションのフラグを更新する
		/// </summary>
		/// <param name="isAnimation">If set to <c>true</c> is animation.</param>
		public void setAnimationFlg(bool isAnimation)
		{
			// While this flag is true, updateViewType ignores requests to change the view type.
			_isAnimation = isAnimation;
		}
		
		/// <summary>
		/// 招待コードを格納する
		/// </summary>
		/// <param name="str">String.</param>
		public void setInvitationCode(string str)
		{
			// Stored for the code-based invite request; passing null or an empty string makes
			// _isNullToInvitationCode true.
			_invitationCode = str;
		}

		/// <summary>
		/// ソートタイプを変更する
		/// </summary>
		/// <param name="type">Type.</param>
		public void changeSortType(Test.Card.CardSort.CardSortType type) {
			// Sorting also drops rows hidden by a successful invite, cancel, approval or denial,
			// because it filters on _isShow before ordering by the chosen sort key, highest first.
			_notAffiliationMemberInfoList = _notAffiliationMemberInfoList.Where(arg => arg._isShow == true).OrderByDescending(arg => Test.Card.CardSort.getSortToInt(type, arg._ThumbnailBaseInfo._Card)).ToArray();

			if (_onUpdateNotAffiliationMemberInfoList != null) {
				// Sends an empty message rather than the empty-list text that UpdateInfoList would
				// choose.
				_onUpdateNotAffiliationMemberInfoList.OnNext(string.Empty);
			}
		}

		/// <summary>
		/// サークルメンバー画面のタイプが変更された時に、Viewに通知
		/// </summary>
		/// <param name="type">Type.</param>
		public void updateViewType(CircleMembersViewType type) {
			// A request for the type already shown, or one made during an animation, is ignored;
			// asking for Invite while animating leaves the type unchanged.
			if (type != _circleMembersViewType && !_isAnimation) {
				_circleMembersViewType = type;
				if (_onUpdateView != null) {
					// Because of the guard above, the value sent here is always false.
					_onUpdateView.OnNext(_isAnimation);
				}
			}
		}

		/// <summary>
		/// ViewTypeが変更された時に、textにセットすべきValueを引数に、_onChangeMenuViewTypeを発火するメソッド
		/// </summary>
		public void OnUpdateMenu() {
			// Sends the current view type to the menu subscriber; nothing happens if no one has
			// subscribed yet.
			if (_onChangeMenuViewType != null) {
				_onChangeMenuViewType.OnNext(_circleMembersViewType);
			}
		}

		/// <summary>
		/// 表示中のリストの更新
		/// </summary>
		public void UpdateInfoList(){
			// The message is the text to show when the list turns out empty; it is sent whether or
			// not the list is empty, and the subscriber decides.
			string message = string.Empty;
			switch (_circleMembersViewType) {
			case CircleMembersViewType.Members:
				message = "メンバーがいません";
				break;
			case CircleMembersViewType.Invite:
				message = "勧誘できるユーザーがいません";
				break;
			case CircleMembersViewType.Invited:
				message = "勧誘しているユーザーがいません";
				break;
			case CircleMembersViewType.Approval:
				message = "申請しているユーザーがいません";
				break;
			default:
				message = string.Empty;
				break;
			}
			
			// Members goes to the affiliated list subscriber; every other type, including the
			// default with an empty message, goes to the non-affiliated list subscriber.
			if (_circleMembersViewType == CircleMembersViewType.Members) {
				if (_onUpdateCircleMemberInfoList != null) {
					_onUpdateCircleMemberInfoList.OnNext(message);
				}
			} else {
				if (_onUpdateNotAffiliationMemberInfoList != null) {
					_onUpdateNotAffiliationMemberInfoList.OnNext(message);
				}
			}
		}

		/// <summary>
		/// MID指定て勧誘する
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeInvite(NotAffiliationMemberInfo info) {
			// The target is stored before the request starts because the coroutine reads
			// _selectInfo instead of taking a parameter.
			_selectInfo = info;
			// ToYieldInstruction subscribes to the observable, which starts the request; the
			// instruction is not kept, so this method returns without waiting for it to finish.
			ExeInviteToMid ().ToYieldInstruction ();
		}

		/// <summary>
		/// 勧誘をキャンセルする
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeCancelInvite(NotAffiliationMemberInfo info) {
			// Stores the target for the cancel coroutine, then starts it without waiting.
			_selectInfo = info;
			ExeCancelInvite ().ToYieldInstruction ();
		}

		/// <summary>
		/// 申請を承認する
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeApprove(NotAffiliationMemberInfo info) {
			// Stores the applicant for the approval coroutine, then starts it without waiting.
			_selectInfo = info;
			ExeApprove ().ToYieldInstruction ();
		}

		/// <summary>
		/// 申請を拒否する
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeDenial(NotAffiliationMemberInfo info) {
			// Stores the applicant for the denial coroutine, then starts it without waiting.
			_selectInfo = info;
			ExeDenial ().ToYieldInstruction ();
		}

		/// <summary>
		/// メンバーを除名する
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeExpuls(CircleMemberInfo info) {
			// Stores the member for the expulsion coroutine, which reads _memberInfo for its id
			// and position.
			_memberInfo = info;
			ExeExpuls ().ToYieldInstruction ();
		}

		/// <summary>
		/// メンバーに権限を譲渡する
		/// </summary>
		/// <param name="info">Info.</param>
		public void ExeTakeover(CircleMemberInfo info) {
			_memberInfo = info;
			// Starts the takeover without waiting; its result reaches the view only through the
			// confirmation execution popup subject.
			ExeTakeover ().ToYieldInstruction ();
		}
		
		/// <summary>
		/// _onOpenConfirmationExecutionPopupを受け取るメソッド
		/// </summary>
		/// <returns>The confirmation execution popup as observable.</returns>
		public IObservable<ConfirmationExecutionPopupModel> OnOpenConfirmationExecutionPopupAsObservable()
		{
			// The subject is created on first request, so the presenter must call this before
			// openConfirmationExecutionPopup can deliver anything.
			return _onOpenConfirmationExecutionPopup ?? (_onOpenConfirmationExecutionPopup = new Subject<ConfirmationExecutionPopupModel>());
		}
		
		/// <summary>
		/// _onOpenConfirmationExecutionPopupを発火するメソッド
		/// </summary>
		public void openConfirmationExecutionPopup(ConfirmationExecutionPopupModel model)
		{
			// Until a subscriber has asked for the observable the subject is null and the model is
			// dropped.
			if (_onOpenConfirmationExecutionPopup != null) {
				_onOpenConfirmationExecutionPopup.OnNext(model);
			}
		}
		
		/// <summary>
		/// _onOpenConfirmationUserPopUpを発火するメソッド
		/// </summary>
		public void OnOpenConfirmationUserPopUp(ConfirmationUserPopUpModel model)
		{
			// The user popup model is dropped unless OnOpenConfirmationUserPopUpAsObservable has
			// already been called.
			if (_onOpenConfirmationUserPopUp != null) {
				_onOpenConfirmationUserPopUp.OnNext(model);
			}
		}
		
		/// <summary>
		/// onOpenSelectPositionPopupを発火するメソッド
		/// </summary>
		public void OnOpenSelectPositionPopup(CircleMemberInfo info)
		{
			// The selected member is dropped unless OnOpenSelectPositionPopupAsObservable has
			// already been called.
			if (onOpenSelectPositionPopup != null) {
				onOpenSelectPositionPopup.OnNext(info);
			}
		}
		
		/// <summary>
		/// onOpenConfirmationPositionAsObservableを発火するメソッド
		/// </summary>
		public void OnOpenConfirmationPositionPopup(ConfirmationPositionPopupModel model)
		{
			// The position popup model is dropped unless OnOpenConfirmationPositionAsObservable
			// has already been called.
			if (onOpenConfirmationPositionAsObservable != null) {
				onOpenConfirmationPositionAsObservable.OnNext(model);
			}
		}
		
		/// <summary>
		/// onUpdateApproveCountを受け取るメソッド
		/// </summary>
		/// <returns>The update approve count as observable.</returns>
		public IObservable<int> OnUpdateApproveCountAsObservable()
		{
			// Subscribing here before fetching applicants is what lets FetchApplyingMemberListApi
			// report its count.
			return onUpdateApproveCount ?? (onUpdateApproveCount = new Subject<int>());
		}

		/// <summary>
		/// _onUpdateViewを受け取るメソッド
		/// </summary>
		/// <returns>The update view as observable.</returns>
		public IObservable<bool> OnUpdateViewAsObservable()
		{
			// Must be subscribed before updateViewType is used, or view type changes happen
			// without notifying anyone.
			return _onUpdateView ?? (_onUpdateView = new Subject<bool>());
		}

		/// <summary>
		/// _onChangeMenuViewTypeを受け取るメソッド
		/// </summary>
		/// <returns>The change menu view as observable.</returns>
		public IObservable<CircleMembersViewType> OnChangeMenuViewAsObservable()
		{
			// Created lazily and returned again on later calls, so every subscriber shares one
			// subject.
			return _onChangeMenuViewType ?? (_onChangeMenuViewType = new Subject<CircleMembersViewType>());
		}
		
		/// <summary>
		/// _onUpdateCircleMemberInfoListを受け取るメソッド
		/// </summary>
		/// <returns>The update circle member info list as observable.</returns>
		public IObservable<string> OnUpdateCircleMemberInfoListAsObservable()
		{
			// UpdateInfoList sends on this subject only while the view type is Members.
			return _onUpdateCircleMemberInfoList ?? (_onUpdateCircleMemberInfoList = new Subject<string>());
		}

		/// <summary>
		/// _onUpdateNotAffiliationMemberInfoListを受け取るメソッド
		/// </summary>
		/// <returns>The update not affiliation member info list as observable.</returns>
		public IObservable<string> OnUpdateNotAffiliationMemberInfoListAsObservable()
		{
			// Receives UpdateInfoList messages for every view type except Members, and the empty
			// message from changeSortType.
			return _onUpdateNotAffiliationMemberInfoList ?? (_onUpdateNotAffiliationMemberInfoList = new Subject<string>());
		}
		
		/// <summary>
		/// _onOpenConfirmationUserPopUpを受け取る
		/// </summary>
		/// <returns>The confirmation user pop up as observable.</returns>
		public IObservable<ConfirmationUserPopUpModel> OnOpenConfirmationUserPopUpAsObservable()
		{
			// Lazily creates the subject that OnOpenConfirmationUserPopUp sends on.
			return _onOpenConfirmationUserPopUp ?? (_onOpenConfirmationUserPopUp = new Subject<ConfirmationUserPopUpModel>());
		}
		
		/// <summary>
		/// onOpenSelectPositionPopupを受け取る
		/// </summary>
		/// <returns>The select position popup as observable.</returns>
		public IObservable<CircleMemberInfo> OnOpenSelectPositionPopupAsObservable()
		{
			// Lazily creates the subject that OnOpenSelectPositionPopup sends on.
			return onOpenSelectPositionPopup ?? (onOpenSelectPositionPopup = new Subject<CircleMemberInfo>());
		}
		
		/// <summary>
		/// onOpenConfirmationPositionAsObservableを受け取る
		/// </summary>
		/// <returns>The confirmation position as observable.</returns>
		public IObservable<ConfirmationPositionPopupModel> OnOpenConfirmationPositionAsObservable()
		{
			// Lazily creates the subject that OnOpenConfirmationPositionPopup sends on.
			return onOpenConfirmationPositionAsObservable ?? (onOpenConfirmationPositionAsObservable = new Subject<ConfirmationPositionPopupModel>());
		}
	}
}
