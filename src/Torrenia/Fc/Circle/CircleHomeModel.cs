/*
 * Holds the circle details and the per-group facility list for the circle home screen, and tells
 * subscribed views when they change. FetchMyCircleInformation requests the circle detail API and
 * fills both from the one response. It then selects the first facility group and loads asset
 * bundles for groups found in the cached facility master. initializeUpdate and
 * chanegFacilityGroupView push the current data through two lazily created subjects, which exist
 * only after a view has asked for the matching observable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UniRx;

namespace Torrenia.Fc.Circle
{

/// <summary>
/// サークルホーム画面のモデル.
/// </summary>
public class CircleHomeModel
{
// ----------------------------------
// values.
// ----------------------------------
    /// <summary>
    /// サークル情報.
    /// </summary>
    private CircleInformation _circleInformation;

    /// <summary>
    /// サークル施設情報のリスト.
    /// </summary>
    private CircleFacilityGroupUserInformation[] _facilityGroupInformations;

    /// <summary>
    /// 選択された施設のグループID.
    /// </summary>
    private int _selectGroupId;

    /// <summary>
    /// サークル情報更新のイベント通知処理.
    /// </summary>
    private Subject<CircleInformation> _onUpdateCircleInformationView;

    /// <summary>
    /// サークル施設情報更新のイベント通知処理.
    /// </summary>
    private Subject<CircleFacilityGroupUserInformation> _onUpdateFacilityGroupView;

// ------------------------------------
// Player methods.
// ------------------------------------
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CircleHomeModel()
    {
        // Starting with an empty info object and an empty array lets Length checks and property
        // reads succeed before any fetch.
        _circleInformation = new CircleInformation();
        List<CircleFacilityGroupUserInformation> list = new List<CircleFacilityGroupUserInformation>();
        _facilityGroupInformations = list.ToArray();
    }

    /// <summary>
    /// サーバーからサークル情報を取得.
    /// </summary>
    public IObservable<Unit> FetchMyCircleInformation()
    {
        return Observable.FromCoroutine(myCircleInformationApi);
    }

    private IEnumerator myCircleInformationApi()
    {
		ApiResult callback = null;
        // The callback captures the API result, and both setters below parse that same result.
        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_DETAIL, (result) => { callback = result; });
        setCircleInformation(callback);
        setUserFacilityInfo(callback);

        // With no facility groups, _selectGroupId keeps its previous value (0 on a new model) and
        // no bundles load.
        if (_facilityGroupInformations.Length > 0)
        {
            _selectGroupId = _facilityGroupInformations[0]._GroupId;
            if (CircleFacilityMasterInformationCache.isCacheFacilityMasterInformation())
            {
                var facilityMasterInfo = CircleFacilityMasterInformationCache.getFacilityMasterInformation();
                foreach (var info in _facilityGroupInformations)
                {
                    if (facilityMasterInfo.ContainsKey(info._GroupId))
                    {
                        // Bundles load one group after another, each waited on before the next;
                        // groups missing from the master are skipped.
                        yield return CommonObject.Instance._CircleAssetBundleManager.load(info._GroupId, facilityMasterInfo[info._GroupId]._AssetPath);
                    }
                }
            }
        }
    }

    private void setCircleInformation(ApiResult result)
    {
        // Deserializes into the existing instance, so any holder of _CircleInformation sees the
        // new values.
        _circleInformation.Deserialize(result);
    }

    private void setUserFacilityInfo(ApiResult result)
    {
        List<Dictionary<string, object>> jsonArray = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Circle.Facility.CIRCLE_USER_FACILITY);

        List<CircleFacilityGroupUserInformation> infoList = new List<CircleFacilityGroupUserInformation>();
        foreach (var jsonObj in jsonArray)
        {
            var facilityGroupUserInfo = new CircleFacilityGroupUserInformation();
            facilityGroupUserInfo.Deserialize(jsonObj);
            infoList.Add(facilityGroupUserInfo);
        }

        // The array is replaced as a whole on each fetch and keeps the response's order.
        _facilityGroupInformations = infoList.ToArray();
    }

// ------------------------------------
// Comon methods.
// ------------------------------------
    /// <summary>
    /// サークル情報を取得.
    /// </summary>
    public CircleInformation _CircleInformation
    {
        get
        {
            return _circleInformation;
        }
    }

    /// <summary>
    /// サークル施設グループ情報リストを取得.
    /// </summary>
    public CircleFacilityGroupUserInformation[] _FacilityGroupInformations
    {
        get
        {
            return _facilityGroupInformations;
        }
    }

    /// <summary>
    /// 選択されたサークル施設グループのIDを取得.
    /// </summary>
    public int _SelectGroupId
    {
        get
        {
            return _selectGroupId;
        }
    }

    /// <summary>
    /// 画面遷移した際の更新処理.
    /// </summary>
    public void initializeUpdate()
    {
        // 画面更新イベント通知.
        if (_onUpdateCircleInformationView != null)
        {
            _onUpdateCircleInformationView.OnNext(_circleInformation);
        }
        // The selected group is looked up by id; if no entry has that id, no facility update is
        // sent.
        if (_onUpdateFacilityGroupView != null && _facilityGroupInformations.Length > 0)
        {
            CircleFacilityGroupUserInformation info = null;
            foreach (var tmp in _facilityGroupInformations)
            {
                if (tmp._GroupId == _selectGroupId)
                {
                    info = tmp;
                    break;
                }
            }

            if (info != null)
            {
                _onUpdateFacilityGroupView.OnNext(info);
            }
        }
    }

    /// <summary>
    /// サークル施設グループをいずれかの施設に切り替えた時の非同期通知処理.
    /// </summary>
    public void chanegFacilityGroupView(int selectGroupCount)
    {
        // selectGroupCount is an index into the facility array, not a group id, and must be in
        // range or the indexer throws. The selected id is stored even when nobody listens.
        _selectGroupId = _facilityGroupInformations[selectGroupCount]._GroupId;
        // 画面更新イベント通知.
        if (_onUpdateFacilityGroupView != null)
        {
            _onUpdateFacilityGroupView.OnNext(_facilityGroupInformations[selectGroupCount]);
        }
    }

    /// <summary>
    /// サークル情報更新の通知処理を取得.
    /// </summary>
    public IObservable<CircleInformation> OnUpdateViewAsObservable()
    {
        // Created on first request; updates sent before then are dropped by the null checks in the
        // notify methods.
        return _onUpdateCircleInformationView ?? (_onUpdateCircleInformationView = new Subject<CircleInformation>());
    }

    /// <summary>
    /// サークル施設グループ情報更新の通知処理を取得.
    /// </summary>
    public IObservable<CircleFacilityGroupUserInformation> OnUpdateFacilityGroupViewAsObservable()
    {
        return _onUpdateFacilityGroupView ?? (_onUpdateFacilityGroupView = new Subject<CircleFacilityGroupUserInformation>());
    }
}

} // namespace Torrenia.Fc.Circle {
