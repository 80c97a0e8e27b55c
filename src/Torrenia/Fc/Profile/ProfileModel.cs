/*
 * Fetches one user's profile from the server and keeps the latest result. FetchProfileInfo wraps a
 * coroutine in an observable that reads the target id from the cache, calls the profile API and
 * loads the card and equipment thumbnail bundles. It then replaces ProfileInfo, Mid and
 * FriendConfirmationModel together. The observable emits once and completes whether or not the
 * request succeeded, so callers read the properties afterwards. IsMineProfile depends on the mid
 * stored by that fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.UI;

namespace Torrenia.Fc.Profile {

    public class ProfileModel
    {
        // プロフィールレスポンス
        public class ProfileInfoResponse
        {
            // 装備情報
            public class Equipment
            {
                public int equipment_id;
                public string equipment_asset_url = string.Empty;
                public int rarity;
                public int limit_break_cnt;

                public Equipment(Dictionary<string, object> json)
                {
                    // A null or empty dictionary leaves every field at its default, so
                    // equipment_id 0 stands for a user without equipment.
                    if (json != null && json.Count > 0)
                    {
                        equipment_id = json.GetIntegerForKey("equipment_id");
                        rarity = json.GetIntegerForKey("rarity");
                        equipment_asset_url = json.GetStringForKey("equipment_asset_url");
                        limit_break_cnt = json.GetIntegerForKey("limit_break_cnt");
                    }
                }
            }

            // カード情報
            public class LeaderCardInfo
            {
                /// <summary>
                /// Read from the leader_card_info part of the response.
                /// </summary>
                public string card_asset_url = string.Empty;
                public int card_id;
                public int limit_max_cnt;
                public int limit_break_cnt;
                public int user_card_id;
                public int card_level;
            }

            // ユーザー情報
            public class UserInfo
            {
                /// <summary>
                /// Counts stay strings here and are passed to ProfileInfo unchanged; ProfileInfo
                /// turns friend_flg into a bool.
                /// </summary>
                public string book_reg_cnt = string.Empty;
                public string friend_cnt = string.Empty;
                public int friend_flg;
                public string guild_name = string.Empty;
                public string nickname = string.Empty;
                public string play_day_cnt = string.Empty;
                public string profile_text = string.Empty;
                public int rank_id;
                public string screen_id = string.Empty;
                public int level;
            }
        }

        // プロフィール情報
        private ProfileInfo profileInfo;
        public ProfileInfo ProfileInfo
        {
            get { return profileInfo; }
        }

        private ProfileFriendConfirmationModel friendConfirmationModel;
        public ProfileFriendConfirmationModel FriendConfirmationModel
        { 
            get { return friendConfirmationModel; }
        }

        private int mid;            // プロフィール対象のユーザID
        public int Mid
        {
            get { return mid; }
        }

        public IObservable<Unit> FetchProfileInfo()
        {
            return Observable.FromCoroutine<Unit>((observer) => FetchProfileInfoInternal(observer)).AsUnitObservable();
        }

        /// <summary>
        /// Before the first successful fetch mid is still 0, so this also returns true then.
        /// </summary>
        public bool IsMineProfile()
        {
            // This is true whenever no mid was cached at the last successful fetch.
            return (mid == 0);
        }

        private IEnumerator FetchProfileInfoInternal(IObserver<Unit> observer)
        {
            ApiResult apiResult = null;
            Dictionary<string, object> param = new Dictionary<string, object>();
            // targetMid is 0 when the cache holds no MID, and in that case no mid parameter is
            // sent at all.
            int targetMid;
            //キャッシュにmidが無ければ0にする
            if (Cache.getInstance().get(DefsCache.Profile.MID) == null)
            {
                targetMid = 0;
            }
            else
            {
                targetMid = Cache.getInstance().get<int>(DefsCache.Profile.MID);
                param.Add("mid", targetMid);
            }

            // The callback stores the ApiResult so the success flag can be checked after the
            // request coroutine ends.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PROFILE_INFO, result => {
                apiResult = result;
            },param);

            // On failure, mid, profileInfo and friendConfirmationModel keep their values from the
            // previous fetch.
            if (apiResult._isSuccess)
            {
                // mid is updated before the confirmation model is built below, because that model
                // depends on it.
                mid = targetMid;
                var leaderCardInfo = apiResult.getResult<ProfileInfoResponse.LeaderCardInfo>("leader_card_info");
                var userInfo = apiResult.getResult<ProfileInfoResponse.UserInfo>("user_info");
                // The equipment part is always wrapped, so equip is never null even when the
                // response has no equipment.
                var equip = new ProfileInfoResponse.Equipment(apiResult._data.GetJsonDicForKey("equipment"));
                // Both thumbnail bundles are loaded one after the other and have finished before
                // profileInfo is replaced.
                yield return Observable.FromCoroutine(() => {
                    return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, leaderCardInfo.card_id);
                }).ToYieldInstruction();

                yield return Observable.FromCoroutine(() => {
                    return CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, equip.equipment_id);
                }).ToYieldInstruction();

                profileInfo = new ProfileInfo(
                    leaderCardInfo.card_asset_url,
                    leaderCardInfo.card_id,
                    leaderCardInfo.limit_max_cnt,
                    leaderCardInfo.limit_break_cnt,
                    userInfo.book_reg_cnt,
                    userInfo.friend_cnt,
                    userInfo.friend_flg,
                    userInfo.guild_name,
                    userInfo.nickname,
                    userInfo.play_day_cnt,
                    userInfo.profile_text,
                    userInfo.screen_id);

                // For mid 0, which IsMineProfile treats as the viewer's own profile, there is no
                // friend confirmation, so Profile.OnClickFriendApplyButton stops early.
                if (mid == 0)
                { 
                    friendConfirmationModel = null;
                }
                else
                {
                    friendConfirmationModel = new ProfileFriendConfirmationModel(
                    mid
                    , leaderCardInfo 
                    , userInfo
                    , equip
                    );
                }
            }

            // Emitted in both branches, so a failed request still lets the waiting coroutine
            // continue.
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }
    }    
}
