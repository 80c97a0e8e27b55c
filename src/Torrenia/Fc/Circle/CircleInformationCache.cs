/*
 * Keeps the player's latest circle details and a membership status in the shared Cache, refreshed
 * by FetchCircleInformation through the circle detail API. Each parse sets the new status by
 * comparing its result with the previous status. A successful parse means Affiliation, and a
 * failed parse right after Affiliation means Expulsion, which the circle screens check to show
 * their expulsion popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Circle
{

/// <summary>
/// サークル情報をキャッシュする.
/// </summary>
public class CircleInformationCache
{
    /// <summary>
    /// サークルの状態.
    /// </summary>
    public enum CircleStatus
    {
        /// <summary>
        /// 未設定.
        /// </summary>
        Unassigned = 0,

        /// <summary>
        /// 所属している.
        /// </summary>
        Affiliation,

        /// <summary>
        /// 追放された.
        /// </summary>
        Expulsion,
    }

    /// <summary>
    /// サークル情報を取得.
    /// </summary>
    public static IObservable<Unit> FetchCircleInformation()
    {
        return Observable.FromCoroutine(FetchCircleInformationInternal);
    }

    private static IEnumerator FetchCircleInformationInternal()
    {
		ApiResult callback = null;
        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_DETAIL, (result) => { callback = result; });
        setCacheCircleInformation(callback);
    }

    /// <summary>
    /// サークル情報をキャッシュする.
    /// </summary>
    public static void setCacheCircleInformation(ApiResult result)
    {
        // Read before parsing, since the new status depends on the old one.
        var status = getCacheCircleInformationStatus();

        CircleInformation info = new CircleInformation();
        if (info.Deserialize(result))
        {
            status = CircleStatus.Affiliation;
            setCacheCircleInformation(info);
        }
        else
        {
            // Trace: Affiliation followed by a failed parse gives Expulsion; a further failed
            // parse gives Unassigned, since the status is no longer Affiliation.
            if (status == CircleStatus.Affiliation)
            {
                status = CircleStatus.Expulsion;
            }
            else
            {
                status = CircleStatus.Unassigned;
            }
        }

        setCacheCircleInformationStatus(status);
    }

    public static void setCacheCircleInformation(CircleInformation info)
    {
        Cache.getInstance().set(DefsCache.CircleInformation.CIRCLE_INFO, info);
    }

    private static void setCacheCircleInformationStatus(CircleStatus status)
    {
        Cache.getInstance().set(DefsCache.CircleInformation.CIRCLE_INFO_STATUS, status);
    }

    /// <summary>
    /// Only the details are removed; the status entry stays until the next
    /// setCacheCircleInformation call with an API result.
    /// </summary>
    public static void ClearCache()
    {
        Cache.getInstance().remove(DefsCache.CircleInformation.CIRCLE_INFO);
    }

    /// <summary>
    /// サークル情報があるかをチェック.
    /// </summary>
    public static bool isCacheCircleInformation()
    {
        var tmp = Cache.getInstance().get(DefsCache.CircleInformation.CIRCLE_INFO);

        return tmp != null;
    }

    /// <summary>
    /// サークル情報をキャッシュから取得.
    /// </summary>
    public static CircleInformation getCacheCircleInformation()
    {
        var obj = Cache.getInstance().get(DefsCache.CircleInformation.CIRCLE_INFO);
        if (obj == null)
        {
            return null;
        }
        return (CircleInformation)obj;
    }

    /// <summary>
    /// サークル状態をキャッシュから取得.
    /// </summary>
    public static CircleStatus getCacheCircleInformationStatus()
    {
        // An unset status entry counts as Unassigned.
        var obj = Cache.getInstance().get(DefsCache.CircleInformation.CIRCLE_INFO_STATUS);
        if (obj == null)
        {
            return CircleStatus.Unassigned;
        }
        return (CircleStatus)obj;
    }
}

} // namespace Torrenia.Fc.Circle {
