/*
 * Fetches the facility master data from the API and stores it, keyed by group id, in a shared
 * cache under one fixed key. The other members read, test or clear that cache entry.
 * FetchFacilityMasterInformation must have completed before the getters return anything, and
 * callers such as user-facility parsing depend on that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Circle
{
    public class CircleFacilityMasterInformationCache
    {
        /// <summary>
        /// サークル施設のマスター情報を取得してキャッシュする
        /// </summary>
        public static IObservable<Unit> FetchFacilityMasterInformation()
        {
            // Wraps the coroutine as an observable, so the request starts when something
            // subscribes.
            return Observable.FromCoroutine(FetchFacilityMasterInformationInternal);
        }

        private static IEnumerator FetchFacilityMasterInformationInternal()
        {
            // The request callback stores the result here, and it is read after the yield returns.
            ApiResult callback = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_FACILITY, 
                (result) => 
                {
                    callback = result;
                });

            setCacheFacilityMasterInformation(callback._data);
        }

        /// <summary>
        /// サークル施設情報をキャッシュする
        /// </summary>
        private static void setCacheFacilityMasterInformation(Dictionary<string, object> json)
        {
            // The old entry is removed before parsing, so the previous data is gone from the cache
            // while the new set is built.
            ClearCache();
            var infos = JsonObject.GetListJsonDicForKey(json,"facility_info_list");

            var _facilityMasterInformation = new Dictionary<int, CircleFacilityMasterInformation>();
            foreach(var x in infos)
            {
                CircleFacilityMasterInformation info = new CircleFacilityMasterInformation();
                info.Deserialize(x);
                // Groups are keyed by group_id, and a repeated group_id makes Dictionary.Add
                // throw.
                _facilityMasterInformation.Add(info._Id, info);
            }
            setFacilityMasterInformation(_facilityMasterInformation);
        }

        /// <summary>
        /// サークル施設情報をキャッシュする
        /// </summary>
        private static void setFacilityMasterInformation(Dictionary<int, CircleFacilityMasterInformation> infos)
        {
            Cache.getInstance().set(DefsCache.CircleInformation.CIRCLE_FACILITY_MASTER, infos);
        }

        /// <summary>
        /// キャッシュを削除する
        /// </summary>
        public static void ClearCache()
        {
            Cache.getInstance().remove(DefsCache.CircleInformation.CIRCLE_FACILITY_MASTER);
        }

        /// <summary>
        /// キャッシュされているか
        /// </summary>
        public static bool isCacheFacilityMasterInformation()
        {
            object info = Cache.getInstance().get(DefsCache.CircleInformation.CIRCLE_FACILITY_MASTER);
            return info != null;
        }

        /// <summary>
        /// サークル施設情報を取得する
        /// </summary>	
        public static Dictionary<int, CircleFacilityMasterInformation> getFacilityMasterInformation()
        {
            // Returns null when nothing is cached, and otherwise casts the stored object back to
            // the group map.
            object info = Cache.getInstance().get(DefsCache.CircleInformation.CIRCLE_FACILITY_MASTER);
            if(info == null)
            {
                return null;
            }

            return (Dictionary<int, CircleFacilityMasterInformation>)info;
        }
    }
}
