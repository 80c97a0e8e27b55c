/*
 * Loads the player's missions from the server, keeps the current list and the selected mission
 * category, and turns missions into scene jumps, reward claims and countdown texts for the views.
 * A fetch runs the mission API coroutine, stores the results that have not expired, notifies
 * update subscribers, and then loads card and item thumbnail bundles for the rewards. Claiming a
 * reward refetches the list before announcing the claim. Events go out through subjects created
 * lazily by their AsObservable methods, so nothing is emitted until something has asked for that
 * stream. Methods that read the list expect a fetch to have finished first.
 */
using Torrenia.Fc.Gacha;
using Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Mission
{
    public class MissionModel : LifetimeDisposable
    {
        public const int MissionRewardMax = 4;

        /// <summary>
        /// Scene to push for each transition type. None maps to Scenes.None so that no scene is
        /// pushed, and several types share a scene and are told apart by cache values set in
        /// TransitionMission.
        /// </summary>
        private readonly Dictionary<MissionTransitionType, SceneManager.Scenes> TransitionTable = new Dictionary<MissionTransitionType, SceneManager.Scenes>()
        {
            { MissionTransitionType.None, SceneManager.Scenes.None },
            { MissionTransitionType.Quest, SceneManager.Scenes.Quest },
            { MissionTransitionType.QuestEvent, SceneManager.Scenes.Quest },
            { MissionTransitionType.Battle, SceneManager.Scenes.UserBattleSelectOpponent },
            { MissionTransitionType.Gacha, SceneManager.Scenes.GachaDetail },
            { MissionTransitionType.FriendGacha, SceneManager.Scenes.GachaDetail },
            { MissionTransitionType.PowerUp, SceneManager.Scenes.CardComposition },
            { MissionTransitionType.LimitBreak, SceneManager.Scenes.CardComposition },
            { MissionTransitionType.Evolution, SceneManager.Scenes.CardComposition },
            { MissionTransitionType.CircleSearch, SceneManager.Scenes.CircleSearchTop },
            { MissionTransitionType.CircleHome, SceneManager.Scenes.CircleHome }
        };

        private MissionType missionType = MissionType.Daily;
        /// <summary>
        /// Null until the first fetch completes, yet GetSelectionMissionInfos, UpdateMissionInfos,
        /// IsMissionExist and FetchAssetBundles enumerate it directly.
        /// </summary>
        private MissionInfo[] missionInfos;

        public MissionType CurrentMissionType
        {
            get
            {
                return this.missionType;
            }
        }

        public MissionInfo[] CurrentMissionInfos
        {
            get
            {
                return this.missionInfos;
            }
        }

        /// <summary>
        /// Emits a single Unit after both steps finish: the list fetch runs first, then the
        /// thumbnail bundle loads, which read the list the fetch has just stored.
        /// </summary>
        public IObservable<Unit> FetchMissionInfos()
        {
            return Observable.FromCoroutine<MissionInfo[]>((observer) => this.FetchMissionInfosInternal(observer))
                .SelectMany(_ => Observable.FromCoroutine(() => FetchAssetBundles()))
                .AsUnitObservable();
        }

        private IEnumerator FetchMissionInfosInternal(IObserver<MissionInfo[]> observer)
        {
            var result = new List<MissionInfo>();
            ApiResult request = null;
            var param = new Dictionary<string, object>();
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_MISSION_INFO, x => request = x, param);

            // On a failed request the list is replaced with an empty array, and subscribers are
            // still notified with it.
            if (request._isSuccess)
            {
                var responses = request.getResult<FetchMissionInfosResponse[]>("mission");
                foreach (var response in responses)
                {
                    var missionInfo = new MissionInfo(
                        type: response.type,
                        id: response.mission_id,
                        endDate: response.end_date,
                        title: response.title,
                        hint: response.detail,
                        progress: response.user.point,
                        required: response.max_point,
                        transitionId: response.transition_id,
                        sortKey: response.sort_key,
                        status: response.user.flag,
                        rewardInfos: response.item.Select(x => new MissionRewardInfo(x.item_type, x.item_id, x.item_name)).ToArray()
                    );
                    // Missions whose end date has already passed are left out, so an expired
                    // mission never reaches the views; an end date of 12:00 fetched at 12:00 or
                    // later is skipped.
                    if (missionInfo.EndDate != null &&
                        DateTime.Now >= missionInfo.EndDate.Value)
                    {
                        continue;
                    }

                    result.Add(missionInfo);
                }
            }

            this.missionInfos = result.ToArray();

            // Raised only if some view has asked for the stream, because otherwise the subject
            // does not exist yet.
            if (this.onUpdateMission != null)
            {
                this.onUpdateMission.OnNext(this.missionInfos);
            }

            observer.OnNext(this.missionInfos);
            observer.OnCompleted();
        }

        public IObservable<Unit> ReceiveRewardRequest(int missionId)
        {
            return Observable.FromCoroutine(() => ReceiveRewardRequestInternal(missionId));
        }

        /// <summary>
        /// Claims one mission's reward. The list is refetched and the reward event raised only on
        /// success, and a failed request ends the coroutine quietly, which still completes the
        /// observable returned to the caller.
        /// </summary>
        private IEnumerator ReceiveRewardRequestInternal(int missionId)
        {
            var param = new Dictionary<string, object>()
            {
                { "type", "SINGLE" },
                { "pid", missionId }
            };

            ApiResult request = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_MISSION_REWARD, result => request = result, param);
            if (request._isSuccess)
            {
                yield return this.FetchMissionInfos().ToYieldInstruction();
                if (onReceivedReward != null)
                {
                    onReceivedReward.OnNext(Unit.Default);
                }
            }
        }

        public IObservable<Unit> ReceiveAllRewardRequest()
        {
            return Observable.FromCoroutine(() => ReceiveAllRewardRequestInternal());
        }

        /// <summary>
        /// Follows the same flow as the single claim, but asks the server for every claimable
        /// reward at once, with no mission id.
        /// </summary>
        private IEnumerator ReceiveAllRewardRequestInternal()
        {
            var apiParams = new Dictionary<string, object>
            {
                { "type", "ALL_GET" }
            };

            ApiResult request = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_MISSION_REWARD, result => request = result, apiParams);
            if (request._isSuccess)
            {
                yield return this.FetchMissionInfos().ToYieldInstruction();
                if (onReceivedReward != null)
                {
                    onReceivedReward.OnNext(Unit.Default);
                }
            }
        }

        /// <summary>
        /// Collects distinct reward ids per type across all missions and preloads their thumbnail
        /// bundles, cards first and then items. Two missions that both reward card 10 request it
        /// only once.
        /// </summary>
        private IEnumerator FetchAssetBundles()
        {
            var cardIds = missionInfos.SelectMany(x => x.RewardInfos).Where(x => x.RewardType == MissionRewardInfo.MissionRewardType.Character).Select(x => x.Id).Distinct().ToList();
            yield return Observable.FromCoroutine(() => CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds, true)).ToYieldInstruction();

            var itemIds = missionInfos.SelectMany(x => x.RewardInfos).Where(x => x.RewardType == MissionRewardInfo.MissionRewardType.Item).Select(x => x.Id).Distinct().ToList();
            yield return Observable.FromCoroutine(() => CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIds, true)).ToYieldInstruction();
        }

        /// <summary>
        /// Shape of one entry in the server's mission array; field names follow the response keys,
        /// and the user block carries this player's progress and status.
        /// </summary>
        public class FetchMissionInfosResponse
        {
            public int mission_id;
            public MissionType type;
            public string end_date = string.Empty;
            public string title = string.Empty;
            public string detail = string.Empty;
            public int transition_id;
            public int max_point;
            public int sort_key;
            public RewardItemInfo[] item;

            public UserInfo user;

            public class RewardItemInfo
            {
                public int item_id;
                public string item_type = string.Empty;
                public string item_name = string.Empty;
            }

            public class UserInfo
            {
                public int point;
                public MissionInfo.MissionStatus flag;
            }
        }

        /// <summary>
        /// Resets the selected category to Daily; MissionScene calls it right after construction.
        /// </summary>
        public void Initialize()
        {
            missionType = MissionType.Daily;
        }

        /// <summary>
        /// Types missing from TransitionTable fall back to the startup scene. Before pushing, the
        /// switch leaves hints in caches for the target scene: which quest list to open, which
        /// gacha group to select or clear, or which composition mode to start. None returns before
        /// any push, and the circle types only push their scene.
        /// </summary>
        public void TransitionMission(MissionInfo missionInfo)
        {
            var gachaCache = new GachaCache();

            var transition = TransitionTable.GetValueOrDefault(missionInfo.Transition, SceneManager.Scenes.GameStartup);
            switch (missionInfo.Transition)
            {
                case MissionTransitionType.None:
                    return;
                case MissionTransitionType.Quest:
                    Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, Torrenia.Fc.QuestSelection.SelectionType.NormalQuest);
                    break;
                case MissionTransitionType.QuestEvent:
                    Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, Torrenia.Fc.QuestSelection.SelectionType.EventQuest);
                    break;
                case MissionTransitionType.Battle:
                    break;
                case MissionTransitionType.Gacha:
                    gachaCache.removeSelectGachaGroupId();
                    break;
                case MissionTransitionType.FriendGacha:
                    gachaCache.setSelectGachaGroupId(1);
                    break;
                case MissionTransitionType.PowerUp:
                    CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.PowerUp);
                    break;
                case MissionTransitionType.LimitBreak:
                    CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.LimitBreak);
                    break;
                case MissionTransitionType.Evolution:
                    CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Evolution);
                    break;
            }

            if (transition != SceneManager.Scenes.None)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(transition);
            }
        }

        /// <summary>
        /// Returns the missions of the selected category with unfinished ones first and cleared
        /// ones after, each group ordered by SortKey from high to low and then by Id from low to
        /// high. For example, Progress (key 5, id 2), Receive (key 5, id 1) and Clear (key 9, id 3)
        /// come out as id 1, id 2, id 3.
        /// </summary>
        public MissionInfo[] GetSelectionMissionInfos()
        {
            var sortMissionInfos = missionInfos.Where(x => x.Type == this.CurrentMissionType).ToArray();
            var progressMissionInfos = sortMissionInfos.Where(x => x.Status != MissionInfo.MissionStatus.Clear)
                .OrderByDescending(x => x.SortKey).ThenBy(x => x.Id).ToArray();
            var clearMissionInfos = sortMissionInfos.Where(x => x.Status == MissionInfo.MissionStatus.Clear)
                .OrderByDescending(x => x.SortKey).ThenBy(x => x.Id).ToArray();

            return progressMissionInfos.Concat(clearMissionInfos).ToArray();
        }

        public void UpdateMissionInfos()
        {
            // Skips the check while an API call or a scene load is running.
            if (SingletonMonoBehaviour<Loading>.Instance._getApiLoading.IsLoading())
            {
                return;
            }
            if (SingletonMonoBehaviour<Loading>.Instance._getSceneLoading.IsLoading)
            {
                return;
            }

            // Refetches once any held mission has passed its end date. Because the fetch drops
            // expired missions, later calls trigger again only when another one expires, and the
            // subscription lives as long as this model's lifetime disposables.
            bool needsUpdate = false;
            foreach (var missionInfo in missionInfos)
            {
                if (missionInfo.EndDate != null && missionInfo.EndDate.Value < DateTime.Now)
                {
                    needsUpdate = true;
                    break;
                }
            }

            if (needsUpdate)
            {
                FetchMissionInfos().Subscribe().AddTo(LifetimeDisposables);
            }
        }

        /// <summary>
        /// Main and Beginer missions, cleared missions and missions without an end date get no
        /// text. Otherwise the remaining time is shown in its largest nonzero unit, truncated: 2
        /// days 5 hours gives the day form with 2, 1 hour 59 minutes gives the hour form with 1,
        /// and 40 seconds gives the second form. Past the end date every unit is negative, so the
        /// time lands in the seconds branch and is clamped to 0.
        /// </summary>
        public string GetLimitTimeText(MissionInfo missionInfo)
        {
            var text = string.Empty;
            if (missionInfo.Type == MissionType.Main)
            {
                return string.Empty;
            }
            if (missionInfo.Type == MissionType.Beginer)
            {
                return string.Empty;
            }

            bool needsDisplay = missionInfo.Status == MissionInfo.MissionStatus.Progress || missionInfo.Status == MissionInfo.MissionStatus.Receive;
            if (needsDisplay)
            {
                if (missionInfo.EndDate != null)
                {
                    var currentLimitTime = missionInfo.EndDate.Value - DateTime.Now;
                    if (0 < currentLimitTime.Days)
                    {
                        text = string.Format("あと{0}日", currentLimitTime.Days);
                    }
                    else if (0 < currentLimitTime.Hours)
                    {
                        text = string.Format("あと{0}時間", currentLimitTime.Hours);
                    }
                    else if (0 < currentLimitTime.Minutes)
                    {
                        text = string.Format("あと{0}分", currentLimitTime.Minutes);
                    }
                    else
                    {
                        text = string.Format("あと{0}秒", currentLimitTime.Seconds < 0 ? 0 : currentLimitTime.Seconds);
                    }
                }
            }

            return text;
        }

        private Subject<MissionInfo> openMissionDetail;
        /// <summary>
        /// Forwards a request to open the detail window to whoever subscribed through
        /// OpenMissionDetailAsObservable, and with no subscriber yet the request is dropped.
        /// </summary>
        public void OpenMissionDetailWindow(MissionInfo missionInfo)
        {
            if (openMissionDetail != null)
            {
                openMissionDetail.OnNext(missionInfo);
            }
        }

        public IObservable<MissionInfo> OpenMissionDetailAsObservable()
        {
            return openMissionDetail ?? (openMissionDetail = new Subject<MissionInfo>());
        }

        private Subject<MissionType> onUpdateMissionType;
        /// <summary>
        /// Stores the new category before notifying, so subscribers that read CurrentMissionType or
        /// GetSelectionMissionInfos see the new value.
        /// </summary>
        public void UpdateMissionType(MissionType selection)
        {
            this.missionType = selection;
            if (this.onUpdateMissionType != null)
            {
                this.onUpdateMissionType.OnNext(selection);
            }
        }
        public bool IsMissionExist(MissionType missionType)
        {
            return missionInfos.Any(data => data.Type == missionType);
        }

        public IObservable<MissionType> OnUpdateMissionTypeAsObservable()
        {
            return onUpdateMissionType ?? (onUpdateMissionType = new Subject<MissionType>());
        }

        private Subject<MissionInfo[]> onUpdateMission;

        public IObservable<MissionInfo[]> OnUpdateMissionAsObservable()
        {
            return onUpdateMission ?? (onUpdateMission = new Subject<MissionInfo[]>());
        }

        /// <summary>
        /// Raised after a successful claim, once the refreshed list is already in place.
        /// </summary>
        private Subject<Unit> onReceivedReward;

        public IObservable<Unit> OnReceivedRewardAsObservable()
        {
            return onReceivedReward ?? (onReceivedReward = new Subject<Unit>());
        }
    }
}
