/*
 * Holds the circle facility screen state: the selected group and facility, the planned gold to
 * invest, the circle information, the group list and the possessed gold. The Fetch methods wrap
 * coroutines that call the API and unpack the results, and ExeInvest posts the selection and then
 * refetches. The views subscribe to three subjects, each created on its first subscribe; the
 * notify methods do nothing until a subscriber exists.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UniRx;

namespace Torrenia.Fc.Circle
{
/// <summary>
/// サークル拠点のモデル
/// </summary>

public class CircleFacilitiesModel
{



	// 表示したいサークルグループ のID
	private int _selectGroupId = 1;

	// つぎいこうと押下したサークルの施設ID
	private int _selectFacilityId; 

	// 消費する予定の金額
	private int _consumedGold;


	// ******** サーバから取得した情報  *******  // 

	// サークルの情報
	private CircleInformation _circleInformation;

	// 表示できる施設グループ
	private CircleFacilityGroupUserInformation[] _facilityGroupInformations;

	// 所有している金額
	private int _possessionGold;


	/// <summary>
	/// オブザーバー
	/// </summary>
	private Subject<CircleFacilityGroupUserInformation> _onUpdateCircleFacilityGroup;

	/// <summary>
	/// open(id) pushes the chosen facility's information through this subject.
	/// </summary>
	private Subject<CircleFacilityUserInformation> _onOpenCircleFacilityInformation;

	/// <summary>
	/// openCircleFacilityDetailPopup pushes the model itself through this subject, so the popup can
	/// read the selection from it.
	/// </summary>
	private Subject<CircleFacilitiesModel> _onOpenCircleFacilityDetailPopup;

	//-------------------------------------------------
	// コンストラクタ
	//-------------------------------------------------
	public	CircleFacilitiesModel( ) {
		_circleInformation = new CircleInformation ();
		var tmp = new List<CircleFacilityGroupUserInformation> ();
		// Starts with an empty array so that length checks and loops work before the first fetch.
		_facilityGroupInformations = tmp.ToArray ();

	}


	// ******** サーバから取得->展開まで *******  // 
	public IObservable<Unit> FetchMyFacilityInformation()
	{
		return Observable.FromCoroutine (FetchMyFacilityInformationInternal);
	}

	private IEnumerator FetchMyFacilityInformationInternal()
	{

		// The request's callback sets this value, and it is read only after the yield returns.
		ApiResult callback = null;
		yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_DETAIL
			, (result) => callback = result);

		// サークルの情報の展開
		setCircleInformation(callback);

		// ユーザが保有している施設の展開
		setUserFacilityInfo (callback);

		// ユーザが保有している施設のアセットバンドルの取得
		if (_facilityGroupInformations.Length > 0) {
			// Each fetch selects the first group again, including the refetch after an investment.
			_selectGroupId = _facilityGroupInformations [0]._GroupId;
			// Bundles load one at a time, and only for groups found in the cached master data.
			if (CircleFacilityMasterInformationCache.isCacheFacilityMasterInformation ()) {
				var master = CircleFacilityMasterInformationCache.getFacilityMasterInformation ();
				foreach (var tmp in _facilityGroupInformations) {
					if (master.ContainsKey (tmp._GroupId)) {
						yield return CommonObject.Instance._CircleAssetBundleManager.load(tmp._GroupId,master [tmp._GroupId]._AssetPath);
					}
				}
			}
		}
	}

	/// <summary>
	/// サークルの情報の展開 
	/// </summary>
	private void setCircleInformation(ApiResult result)
	{
		_circleInformation.Deserialize (result);
	}

	/// <summary>
	/// ユーザが保有している施設一覧の展開
	/// </summary>
	private void setUserFacilityInfo(ApiResult result) 
	{
		// 取得->展開
		var listJsonDic = JsonObject.GetListJsonDicForKey (result._data, DefsJsonKey.Circle.Facility.CIRCLE_USER_FACILITY);
		// Builds a new array on each fetch instead of merging with the old one.
		var cFGUI = new List<CircleFacilityGroupUserInformation> ();

		foreach (var tmp in listJsonDic) {
			CircleFacilityGroupUserInformation model = new CircleFacilityGroupUserInformation ();
			model.Deserialize (tmp);
			cFGUI.Add (model);
		}
		_facilityGroupInformations = cFGUI.ToArray ();
	}

	/// <summary>
	/// ユーザ情報一覧を取得する処理
	/// </summary>
	public IObservable<Unit> FetchUserInfo ()
	{
		return Observable.FromCoroutine (FetchUserInfoApi);
	}

	private IEnumerator FetchUserInfoApi()
	{
		// Waits for the main menu's user information request, then reads the money from the user
		// cache it fills.
		yield return 	SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.userInformationApi();
		var cache = UserInfoCache.getCacheUserInfoModel ();
		_possessionGold = cache._money;
	}


	// 施設の投資処理
	public IObservable<Unit> ExeInvest ()
	{
		return Observable.FromCoroutine (ExeInvestInternal);
	}

	private IEnumerator ExeInvestInternal()
	{
		// Sends the current group, facility and planned gold, so open and changeConsumedGold must
		// have set them first.
		var param = new Dictionary<string,object> {
			{ DefsJsonKey.Circle.Facility.SELECT_GROUP_ID , _selectGroupId  },
			{ DefsJsonKey.Circle.Facility.SELECT_FACILITY_ID , _selectFacilityId},
			{ DefsJsonKey.Circle.Facility.CONSUMED_GOLD , _consumedGold }
		};
		ApiResult resultAccessCheck = null;
		yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.CIRCLE_INVEST, (result) => 
			resultAccessCheck = result, param);

		// On failure nothing is refetched and the planned gold is kept.
		if (resultAccessCheck._isSuccess) {
			
			// 施設の情報のリフレッシュ
			yield return FetchMyFacilityInformationInternal();

			// ユーザ情報のリフレッシュ
			yield return FetchUserInfoApi();

			// 消費した資金のリフレッシュ
			_consumedGold = 0;
			// 表示情報の更新
			upDateView();

		}
	}


	public CircleInformation _CircleInformation   {get{ return _circleInformation; } }

	public CircleFacilityGroupUserInformation[] _FacilityGroupInformations   {get{ return _facilityGroupInformations; } }

	public int _SelectFacilityId { get{ return _selectFacilityId; } }

	public int _SelectGroupId { get{ return _selectGroupId; } }

	public int _ConsumedGold { get{ return _consumedGold; } }

	// ユーザが保有している所持金
	public int _PossessionGold {get{ return _possessionGold; } }



	// 表示中のグループ情報の取得
	public CircleFacilityGroupUserInformation getSelectCircleFacilityGroupUserInformation(){
		// Returns the first group with the selected id, or null when none matches.
		foreach (var tmp in _facilityGroupInformations) {
			if (tmp._GroupId == _selectGroupId) {
				return tmp;
			}
		}
		return null;
	}

	// 表示の更新
	public void upDateView(){
		// Does nothing when no view has subscribed or the selected group is not found.
		if (_onUpdateCircleFacilityGroup != null) {
			var groupInfo = getGroupUserInformation (_selectGroupId);
			if (groupInfo != null) {
				_onUpdateCircleFacilityGroup.OnNext (groupInfo);
			}
		}
	}

	// サークル施設の詳細開く
	public void open(int id){
		if (_onOpenCircleFacilityInformation != null) {
			var groupInfo = getGroupUserInformation (_selectGroupId);
			if (groupInfo != null) {
				// Stores the facility id and resets the planned gold whenever the group exists,
				// even if the facility is missing and no notification is sent.
				_selectFacilityId = id;
				var info = groupInfo.getUserInformation (_selectFacilityId);
				_consumedGold = 0;
				if (info != null) {
					_onOpenCircleFacilityInformation.OnNext (info);
				}
			}
		}
	}

	/// <summary>
	/// サークル施設の詳細ポップアップを開く
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void openCircleFacilityDetailPopup(int id){
		// The id is stored before notifying, so the popup can read it through _SelectFacilityId.
		_selectFacilityId = id;
		if (_onOpenCircleFacilityDetailPopup != null) {
			_onOpenCircleFacilityDetailPopup.OnNext (this);
		}
	}

	// 投入予定金額の増減
	public void changeConsumedGold( int gold , CircleFacilityUserInformation info)
	{
		// Clamps the plan between 0 and the possessed gold. With 500 held and 400 planned, adding
		// 200 gives 500; subtracting 500 gives 0.
		_consumedGold += gold;
		// 減算されすぎたら 0にする
		if (0 > _consumedGold) {
			_consumedGold = 0;
		} else if(_consumedGold > _possessionGold){
			_consumedGold = _possessionGold;
		}
		// Looks up level data for the facility's experience plus the planned gold.
		var levelInfo = info._DetailInformation.getCircleFacilityLevelUpInformation (info._Exp + _consumedGold);

		if(levelInfo._IsMaxLevel && levelInfo._NowExp >= levelInfo._NextExp){
			// At max level the plan is cut to exactly the remaining amount: with _NextExp 100 and
			// _Exp 80, it becomes 20.
			_consumedGold = levelInfo._NextExp - info._Exp;
		}
	}


	// private
	private CircleFacilityGroupUserInformation getGroupUserInformation(int groupId)
	{
		CircleFacilityGroupUserInformation groupInfo = null;
		foreach (var tmp in _facilityGroupInformations) {
			if (tmp.isCheckGroupId (_selectGroupId)) {
				groupInfo = tmp;
				break;
			}
		}
		return groupInfo;
	}
		
	// ****** observable　*****
	public IObservable<CircleFacilityGroupUserInformation> OnUpdateViewAsObservable()
	{
		// Creates the subject on the first call and returns the same instance on later calls.
		return _onUpdateCircleFacilityGroup ?? (_onUpdateCircleFacilityGroup = new Subject<CircleFacilityGroupUserInformation>());
	}

	public IObservable<CircleFacilityUserInformation> OnOpenCircleFacilityInformationAsObservable(){

		return _onOpenCircleFacilityInformation ?? (_onOpenCircleFacilityInformation = new Subject<CircleFacilityUserInformation>());
	}

	public IObservable<CircleFacilitiesModel> OnOpenCircleFacilityDetailPopupAsObservable()
	{

		return _onOpenCircleFacilityDetailPopup ?? (_onOpenCircleFacilityDetailPopup = new Subject<CircleFacilitiesModel >());
	}

}
}
