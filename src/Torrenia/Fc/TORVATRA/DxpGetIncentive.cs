/*
 * Receives incentive results as an IOnGetIncentiveListener. On success it parses the message and,
 * if any incentive exists, starts one DXP API request per entry with that entry's fromAppId. Each
 * response callback sets IS_GET_INCENTIVE in Cache. The other callbacks only log.
 */
using UnityEngine;
using System.Collections;
using TORVATRA.Games.Dxp;
using System.Collections.Generic;

namespace Torrenia.Fc.TORVATRA {
        
        public class DxpGetIncentive : MonoBehaviour, IOnGetIncentiveListener {

        public void OnGetIncentiveSuccess(string message) {
            var model = GetIncentiveResponseModel.Parse(message);
            // With no incentive, the method logs an error and returns, so no request is sent and
            // the cache flag is not set.
            if (!model.ExistsIncentive()) {
                Lg.e("OnGetIncentiveSuccess: incentive does not exist");
                return;
            }

                foreach (var item in model.data) {
                    Lg.d(string.Format("OnGetIncentiveSuccess userId:{0} fromAppId:{1}", item.userId, item.fromAppId));
                // Each entry starts its own coroutine, so several requests can be in flight at
                // once.
                StartCoroutine (DxpApi (item.fromAppId));
                }
        }

        public void OnGetIncentiveNoConversion(string message) {
            Lg.d("OnGetIncentiveNoConversion:" + message);
        }

        public void OnGetIncentiveError(string message) {
            Lg.e("OnGetIncentiveError:" + message);
        }

        public void OnWallConversion(string message) {
            Lg.d(message);
        }

        IEnumerator DxpApi (string id) {
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {"from_app_id", id}
            };

            yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (
                Api.Url.DXP, result => {
                    // The result is not read; the flag is set to true whenever this callback runs.
                    Cache.getInstance().set (DefsCache.Home.IS_GET_INCENTIVE, true);
                }, param));
        }
    }
}
