/*
 * A view model for a communication event screen. It sends quest ("training") and talk
 * ("communication") requests to the server, turns each response into a result object, and updates
 * shared state: fever state, open talk id, communication level and points, and user status. After
 * each response it rebuilds a queue of screen actions, raises an event for listeners, and then
 * shows the first queued action; views call RequestNextView to step through the rest. Initialize
 * must run before anything else, because it creates the queue and item list and starts the
 * per-frame fever countdown. Whether the next step is a talk or more training depends on
 * CommunicationId, which quest responses set and talk responses clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Communication
{
	public class CommunicationQuestModel : ViewModel
	{
		public UserStatusInfo UserStatusInfo { get; private set; }

		public FeverType FeverState { get; private set; }

		/// <summary>
		/// Set only while IsFever is true and the response gave a limit time; null at all other
		/// times.
		/// </summary>
		public DateTime? FeverEndTime { get; private set; }

		public int TicketItemId { get; private set; }

		public int UseActionPt { get; private set; }

		/// <summary>
		/// Builds a new array on each read. Its elements are the same DropItemInfo objects that
		/// AquireDropItems keeps adding to.
		/// </summary>
		public DropItemInfo[] AcquiredItems => acquiredItems.ToArray();

		/// <summary>
		/// Null until the first response. ToCommunicationInfo compares against this value to detect
		/// a level up.
		/// </summary>
		public int? CommunicationLevel { get; private set; }

		public int MaxCommunicationLevel { get; private set; }

		/// <summary>
		/// Adds up drop_comm_pt from every quest response and is not reset anywhere in this class.
		/// </summary>
		public int CommunicationPoint { get; private set; }

		/// <summary>
		/// Non-null means a talk is open, so the next queued step is a talk instead of training.
		/// </summary>
		public int? CommunicationId { get; private set; }

		public string BackgroundAssetUrl { get; private set; }

		public string CharacterAssetUrl { get; private set; }

		public string TalkmanualAssetUrl { get; private set; }

		public ActionType CurrentAction { get; private set; }

		public ActionType PrevAction { get; private set; }

		/// <summary>
		/// Peeks without removing the action, and gives None when the queue is empty.
		/// </summary>
		public ActionType NextAction => actionQueue.Any() ? actionQueue.Peek() : ActionType.None;

		/// <summary>
		/// Start and Fever both count as fever; Finish, Default and None do not.
		/// </summary>
		public bool IsFever => FeverState == FeverType.Start || FeverState == FeverType.Fever;

		public Sprite ManualItemSprite { get; private set; }


		/// <summary>
		/// Asset URLs and limits are copied once from CacheInstance. The per-frame subscription
		/// lives until LifetimeDisposables is disposed.
		/// </summary>
		public override void Initialize()
		{
			actionQueue = new Queue<ActionType>();

			acquiredItems = new List<DropItemInfo>();

			BackgroundAssetUrl = CacheInstance.backgroundAssetUrl;
			CharacterAssetUrl = CacheInstance.characterAssetUrl;
			TalkmanualAssetUrl = CacheInstance.talkmanualAssetUrl;
			TicketItemId = CacheInstance.ticketItemId;
			MaxCommunicationLevel = CacheInstance.maxCommunicationLevel;
			PrevAction = ActionType.None;
			CurrentAction = ActionType.None;

			Observable
				.EveryUpdate()
				.Subscribe(_ => UpdateFeverTime())
				.AddTo(LifetimeDisposables);
		}


		/// <summary>
		/// Runs every frame. Once the end time plus 2 seconds has passed, it refetches quest data a
		/// single time, and only when no actions are still queued. Example: with end time T, the
		/// threshold is T+2s. The first frame after that point with an empty queue sees fetchTime
		/// (MinValue) earlier than T+2s, so it fetches and sets fetchTime past the threshold, which
		/// blocks another fetch until a new end time arrives.
		/// </summary>
		private void UpdateFeverTime()
		{
			if (IsFever && FeverEndTime != null)
			{
				var nowTime = DateTime.Now;
				var feverEndTime = FeverEndTime.Value.AddSeconds(2);
				if (fetchTime < feverEndTime && feverEndTime < nowTime && actionQueue.IsEmpty())
				{
					FetchQuestData()
						.Subscribe()
						.AddTo(LifetimeDisposables);

					fetchTime = nowTime;
				}

				if (onUpdateFeverTime != null)
				{
					// The remaining time goes negative once the end time has passed and stays so
					// until the refetch changes the fever state.
					onUpdateFeverTime.OnNext(FeverEndTime.Value - nowTime);
				}
			}
			else
			{
				if (onUpdateFeverTime != null)
				{
					// Null tells listeners that there is no countdown to show.
					onUpdateFeverTime.OnNext(null);
				}
			}
		}


		/// <summary>
		/// Each call consumes one action. If that action equals CurrentAction, no event fires and
		/// PrevAction stays as it was; for example, a fetch that enqueues Training while Training
		/// is already current.
		/// </summary>
		public void RequestNextView()
		{
			if (actionQueue.IsEmpty())
			{
				return;
			}

			var actionType = actionQueue.Dequeue();
			if (CurrentAction != actionType)
			{
				PrevAction = CurrentAction;
				CurrentAction = actionType;
				if (onRequestNextView != null)
				{
					onRequestNextView.OnNext(CurrentAction);
				}
			}
		}


		/// <summary>
		/// The request enumerator is created at call time and stored in api; it runs when the
		/// returned observable is subscribed. The previous EventItem count is kept, so
		/// UserStatusInfo must already be set by an earlier response before this response arrives.
		/// </summary>
		public IObservable<Unit> FetchUserInfo()
		{
			ApiResult apiResult = null;
			api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_SIMPLE_INFO, result => apiResult = result);
			return Observable.FromCoroutine(() => api, false)
				.Do(_ => 
				{
					var response = apiResult.getResult<UserStatusInfoResponse>("user_info");
					if (response != null)
					{
						UpdateUserStatusInfo(response, UserStatusInfo.EventItem);
					}
				})
				.Do(_ => api = null)
				.AsUnitObservable();
		}


		/// <summary>
		/// Sends a quest request with no menu_id, which loads the current state without training.
		/// The queue is rebuilt to a single action, then shown.
		/// </summary>
		public IObservable<Unit> FetchQuestData()
		{
			return ExecTraining(TrainingType.None)
				.Do(resultInfo =>
				{
					BuildAfterFetchQuestDataActions(resultInfo);

					if (onFetchQuestData != null)
					{
						onFetchQuestData.OnNext(resultInfo);
					}

					// The event fires before the view changes, so listeners hold the result before
					// the first queued view asks for it.
					RequestNextView();
				})
				.AsUnitObservable();
		}


		/// <summary>
		/// The queue becomes Talk (if there are words), Result, UpdateInfo, then either a talk or
		/// more training, and the first of these is shown at once.
		/// </summary>
		public IObservable<Unit> Training(TrainingType trainingType)
		{
			return ExecTraining(trainingType)
				.Do(resultInfo =>
				{
					BuildAfterTrainingActions(resultInfo);

					if (onAfterTraining != null)
					{
						onAfterTraining.OnNext(resultInfo);
					}

					RequestNextView();
				})
				.AsUnitObservable();
		}


		public IObservable<Unit> Communication(TalkType talkType)
		{
			return ExecCommunication(talkType)
				.Do(resultInfo =>
				{
					// A null result (no talk open, or no data in the answer) leaves the views as they are.
					if (resultInfo == null)
					{
						return;
					}

					BuildAfterCommunicationActions(resultInfo);

					if (onAfterCommunication != null)
					{
						onAfterCommunication.OnNext(resultInfo);
					}

					RequestNextView();
				})
				.AsUnitObservable();
		}


		/// <summary>
		/// Merges entries by ItemId alone. Duplicates inside one call merge too, because the first
		/// entry added is found by later ones. A newly seen entry is stored as given, so later
		/// AddNum calls change the caller's object.
		/// </summary>
		public void AquireDropItems(DropItemInfo[] dropItemInfos)
		{
			foreach (var dropItemInfo in dropItemInfos)
			{
				var acquiredItem = acquiredItems.FirstOrDefault(x => x.Item.ItemId == dropItemInfo.Item.ItemId);
				if (acquiredItem != null)
				{
					acquiredItem.AddNum(dropItemInfo.Num);
				}
				else
				{
					acquiredItems.Add(dropItemInfo);
				}
			}

			if (onAquireDropItems != null)
			{
				onAquireDropItems.OnNext(Unit.Default);
			}
		}


		/// <summary>
		/// Example: needing 3 while holding 2 raises onRequireManual and returns false; needing 2
		/// while holding 2 returns true.
		/// </summary>
		public bool ConfirmationManualNum(int manualNum)
		{
			if (manualNum <= UserStatusInfo.EventItem)
			{
				return true;
			}

			if (onRequireManual != null)
			{
				onRequireManual.OnNext(Unit.Default);
			}
			return false;
		}


		/// <summary>
		/// Only relays the finish to listeners; no state changes here.
		/// </summary>
		public void TalkFinish()
		{
			if (onTalkFinish != null)
			{
				onTalkFinish.OnNext(Unit.Default);
			}
		}


		/// <summary>
		/// menu_id is sent only for a real training type, so None becomes the plain state fetch
		/// used by FetchQuestData. The result is emitted only after the drop items' asset bundles
		/// have loaded.
		/// </summary>
		private IObservable<TrainingResultInfo> ExecTraining(TrainingType trainingType)
		{
			ApiResult apiResult = null;
			var p = new Dictionary<string, System.Object>();
			p.Add("event_id", (int)Cache.getInstance().get(DefsCache.CommunicationEvent.EVENT_ID));
			if (trainingType != TrainingType.None)
			{
				p.Add("menu_id", (int)trainingType);
			}
			api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.COMM_EXEC_QUEST, result => apiResult = result, p);
			return Observable.FromCoroutine(() => api, false)
				.Select(_ =>
				{
					TrainingResultInfo resultInfo = null;
					var response = apiResult.getResult<ExecQuestResponse>("data");
					if (response != null)
					{
						var dropItems = response.quest_result.drop_item
							.Select(x => new DropItemInfo(new ItemInfo(x.type, x.id), x.name, x.num)).ToArray();
						// True only when no talk was open before this response and this response
						// opens one.
						var communicateStart = CommunicationId == null && response.quest_result.comm_id != 0;

						// Fever state is updated first because the BuildAfter methods read IsFever
						// to choose between NormalCommunication and BonusCommunication.
						UpdateFeverState(response.fever);

						resultInfo = new TrainingResultInfo() 
						{
							TrainingType = trainingType,
							CharacterName = response.quest_result.chara_name,
							Words = response.quest_result.words,
							CommunicateStart = communicateStart,
							AddCommunicationPoint = response.quest_result.drop_comm_pt,
							DropItems = dropItems,
							CommunicationInfo = ToCommunicationInfo(response.comm_data),
						};

						// Assigned after ToCommunicationInfo, so IsLevelup compares the new level
						// with the previous one.
						CommunicationLevel = resultInfo.CommunicationInfo.Level;
						CommunicationPoint += response.quest_result.drop_comm_pt;
        
						// A comm_id of 0 means no talk is open.
						CommunicationId = (response.quest_result.comm_id == 0 ? default(int?) : response.quest_result.comm_id);

						UseActionPt = response.quest_result.use_action_pt;

						UpdateUserStatusInfo(response.user_status, response.user_status.event_item);
					}
					return resultInfo;
				})
				.Do(_ => api = null)
				.SelectMany(x => FetchAssetBundles(x.DropItems).ToObservable(), (x, _) => x);
		}


		/// <summary>
		/// With no open talk, it sends no request: it returns to the CommunicationTop scene, logs
		/// an error and emits null.
		/// </summary>
		private IObservable<CommunicateResultInfo> ExecCommunication(TalkType talkType)
		{
			if (CommunicationId == null)
			{
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommunicationTop);
				Debug.LogError("コミュニケーションIDがありません.");
				return Observable.Return<CommunicateResultInfo>(null);
			}

			ApiResult apiResult = null;
			var p = new Dictionary<string, System.Object>()
			{
				{ "event_id", (int)Cache.getInstance().get(DefsCache.CommunicationEvent.EVENT_ID) },
				{ "comm_id", CommunicationId.Value },
				{ "talk_id", (int)talkType }
			};
			api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.COMM_EXEC_COMMUNICATION, result => apiResult = result, p);
			return Observable.FromCoroutine(() => api, false)
				.Select(_ =>
				{
					CommunicateResultInfo resultInfo = null;
					var response = apiResult.getResult<ExecCommunicationResponse>("data");
					if (response != null)
					{
						UpdateFeverState(response.fever);
                
						resultInfo = new CommunicateResultInfo()
						{
							ResultType = (ResultType)response.comm_result.state_id,
							TalkType = talkType,
							CharacterName = response.comm_result.chara_name,
							Words = response.comm_result.words,
							CommunicationInfo = ToCommunicationInfo(response.comm_data),
						};

						CommunicationLevel = resultInfo.CommunicationInfo.Level;
						// The talk is used up. The next queue ends in Training, and further talk
						// requests are refused until a quest response opens a new talk.
						CommunicationId = null;

						UpdateUserStatusInfo(response.user_status, response.user_status.event_item);
					}

					return resultInfo;
				})
				.Do(_ => api = null);
		}


		/// <summary>
		/// Replaces the whole object instead of editing it, and copies ActionPt and Exp to the main
		/// menu. The event item count is passed separately so FetchUserInfo can keep the old count.
		/// </summary>
		private void UpdateUserStatusInfo(UserStatusInfoResponse response, int eventItemNum)
		{
			UserStatusInfo = new UserStatusInfo()
			{
				Level = response.level,
				LevelExp = response.level_exp,
				Exp = response.exp,
				ActionMax = response.action_max,
				ActionPt = response.action_pt,
				BattleMax = response.battle_max,
				BattlePt = response.battle_pt,
				GachaPt = response.gacha_pt,
				Money = response.money,
				NextExp = response.next_exp,
				Wallet = response.wallet,
				EventItem = eventItemNum
			};
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._ActionPoint = UserStatusInfo.ActionPt;
            SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu._ExpPoint = UserStatusInfo.Exp;


			if (onUpdateUserStatus != null)
			{
				onUpdateUserStatus.OnNext(UserStatusInfo);
			}

		}


		/// <summary>
		/// State machine: the first response gives Start or Default. After that, going into fever
		/// gives Start, staying in it gives Fever, and leaving it gives Finish.
		/// </summary>
		private void UpdateFeverState(FeverInfoResponse response)
		{
			var prevFeverState = FeverState;

			if (FeverState == FeverType.None)
			{
				FeverState = response.is_fever ? FeverType.Start : FeverType.Default;
			}
			else
			{
				// Example sequence of is_fever values starting from None: true gives Start, true
				// gives Fever, false gives Finish, false gives Default, because Finish does not
				// count as fever.
				var isPrevFever = IsFever;
				FeverState = response.is_fever ? FeverType.Fever : FeverType.Default;

				if (!isPrevFever && response.is_fever)
				{
					FeverState = FeverType.Start;
				}

				if (isPrevFever && !response.is_fever)
				{
					FeverState = FeverType.Finish;
				}
			}

			// Dashes become slashes, so both date forms match the pattern; ParseExact throws
			// FormatException on any other layout.
			if (IsFever && !string.IsNullOrEmpty(response.limit_time))
			{
				FeverEndTime = DateTime.ParseExact(response.limit_time.Replace("-", "/"), "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			else
			{
				FeverEndTime = null;
			}
		}


		/// <summary>
		/// IsLevelup is false on the first response, because CommunicationLevel is still null.
		/// Example: a stored level of 3 and a comm_level of 4 give true.
		/// </summary>
		private CommunicationInfo ToCommunicationInfo(CommunicationInfoResponse response)
		{
			return new CommunicationInfo()
			{
				Level = response.comm_level,
				Exp = response.comm_exp,
				BaseExp = response.base_comm_exp,
				NextExp = response.next_comm_exp,
                IsLevelup = (CommunicationLevel != null && CommunicationLevel.Value < response.comm_level)
			};
		}


		#region IO Actions

		/// <summary>
		/// After a plain state fetch only one action is queued: a talk if one is open, otherwise
		/// training.
		/// </summary>
		private void BuildAfterFetchQuestDataActions(TrainingResultInfo resultInfo)
		{
			actionQueue.Clear();

			if (CommunicationId != null)
			{
				actionQueue.Enqueue(!IsFever ? ActionType.NormalCommunication : ActionType.BonusCommunication);
			}
			else
			{
				actionQueue.Enqueue(ActionType.Training);
			}
		}


		/// <summary>
		/// Example: empty words, an open talk and no fever give Result, UpdateInfo,
		/// NormalCommunication.
		/// </summary>
		private void BuildAfterTrainingActions(TrainingResultInfo resultInfo)
		{
			actionQueue.Clear();

			if (!string.IsNullOrEmpty(resultInfo.Words))
			{
				actionQueue.Enqueue(ActionType.Talk);
			}
			actionQueue.Enqueue(ActionType.Result);
			actionQueue.Enqueue(ActionType.UpdateInfo);

			if (CommunicationId != null)
			{
				actionQueue.Enqueue(!IsFever ? ActionType.NormalCommunication : ActionType.BonusCommunication);
			}
			else
			{
				actionQueue.Enqueue(ActionType.Training);
			}
		}


		/// <summary>
		/// Always ends with Training, because ExecCommunication has already cleared
		/// CommunicationId.
		/// </summary>
		private void BuildAfterCommunicationActions(CommunicateResultInfo resultInfo)
		{
			actionQueue.Clear();

			if (!string.IsNullOrEmpty(resultInfo.Words))
			{
				actionQueue.Enqueue(ActionType.Talk);
			}
			actionQueue.Enqueue(ActionType.Result);
			actionQueue.Enqueue(ActionType.UpdateInfo);
			actionQueue.Enqueue(ActionType.Training);
		}


		#region AssetBundles

		/// <summary>
		/// Card thumbnails load first, then item bundles. Each list is deduplicated by ItemId, and
		/// each load is awaited before the next starts.
		/// </summary>
		private IEnumerator FetchAssetBundles(DropItemInfo[] dropItems)
		{
			var cardIds = dropItems
				.Where(x => x.Item.Type == ItemType.Card)
				.Select(x => x.Item.ItemId)
				.Distinct()
				.ToList();
			yield return Observable.FromCoroutine(() => CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIds, true)).ToYieldInstruction();

			var itemIds = dropItems
				.Where(x => x.Item.Type == ItemType.Item)
				.Select(x => x.Item.ItemId)
				.Distinct()
				.ToList();
			yield return Observable.FromCoroutine(() => CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIds, true)).ToYieldInstruction();
		}


		/// <summary>
		/// ManualItemSprite stays unset until this observable completes the bundle load for
		/// TicketItemId.
		/// </summary>
		public IObservable<Unit> LoadManualItemSprite()
		{
			var itemAssetBundleManager = CommonObject.Instance._ItemAssetBundleManager;
			return Observable.FromCoroutine(() => itemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, TicketItemId, true))
				.Do(_ =>
				{
					ManualItemSprite = ItemAssetBundleManager.getSprite(TicketItemId, ItemAssetBundleManager.ThumbnailType.NotFrameSmall);
				})
				.AsUnitObservable();
		}

		/// <summary>
		/// Only forwards the sprite name to whoever loads the character view.
		/// </summary>
		public void SetCharacter(string spriteName)
		{
			if(onRequestLoadCharacter != null)
			{
				onRequestLoadCharacter.OnNext(spriteName);
			}
		}
		#endregion

		#endregion



		#region Event Actions

		/// <summary>
		/// Each subject is created on first request for its observable. Until a view asks for one,
		/// the matching null checks skip raising it, so events fired before that are lost.
		/// </summary>
		private Subject<UserStatusInfo> onUpdateUserStatus;

		public IObservable<UserStatusInfo> OnUpdateUserStatusAsObservable()
		{
			return onUpdateUserStatus ?? (onUpdateUserStatus = new Subject<UserStatusInfo>());
		}


		private Subject<ActionType> onRequestNextView;

		public IObservable<ActionType> OnRequestNextViewAsObservable()
		{
			return onRequestNextView ?? (onRequestNextView = new Subject<ActionType>());
		}

		private Subject<TrainingResultInfo> onFetchQuestData;

		public IObservable<TrainingResultInfo> OnFetchQuestDataAsObservable()
		{
			return onFetchQuestData ?? (onFetchQuestData = new Subject<TrainingResultInfo>());
		}


		private Subject<TrainingResultInfo> onAfterTraining;

		public IObservable<TrainingResultInfo> OnAfterTrainingAsObservable()
		{
			return onAfterTraining ?? (onAfterTraining = new Subject<TrainingResultInfo>());
		}


		private Subject<CommunicateResultInfo> onAfterCommunication;

		public IObservable<CommunicateResultInfo> OnAfterCommunicationAsObservable()
		{
			return onAfterCommunication ?? (onAfterCommunication = new Subject<CommunicateResultInfo>());
		}


		private Subject<Unit> onAquireDropItems;

		public IObservable<Unit> OnAquireDropItemsAsObservable()
		{
			return onAquireDropItems ?? (onAquireDropItems = new Subject<Unit>());
		}


		private Subject<Unit> onRequireManual;

		public IObservable<Unit> OnRequireManualAsObservable()
		{
			return onRequireManual ?? (onRequireManual = new Subject<Unit>());
		}


		private Subject<Unit> onTalkFinish;

		public IObservable<Unit> OnTalkFinishAsObservable()
		{
			return onTalkFinish ?? (onTalkFinish = new Subject<Unit>());
		}

		private Subject<TimeSpan?> onUpdateFeverTime;

		public IObservable<TimeSpan?> OnUpdateFeverTimeAsObservable()
		{
			return onUpdateFeverTime ?? (onUpdateFeverTime = new Subject<TimeSpan?>());
		}

		private Subject<string> onRequestLoadCharacter;

		public IObservable<string> OnRequestLoadCharacterAsObservable()
		{
			return onRequestLoadCharacter ?? (onRequestLoadCharacter = new Subject<string>());
		}
		#endregion


		/// <summary>
		/// Holds the latest request enumerator, which the returned observables run on subscription;
		/// each pipeline sets it back to null after its response.
		/// </summary>
		private IEnumerator api;

		/// <summary>
		/// Rebuilt by the BuildAfter methods and drained by RequestNextView. When it is empty,
		/// UpdateFeverTime is allowed to refetch.
		/// </summary>
		private Queue<ActionType> actionQueue;

		private List<DropItemInfo> acquiredItems;

		/// <summary>
		/// Starts at MinValue so the first fever end is always able to trigger a refetch.
		/// </summary>
		private DateTime fetchTime = DateTime.MinValue;



		#region InternalModel

		/// <summary>
		/// Response shapes read through ApiResult.getResult; limit_time holds the fever end as date
		/// text.
		/// </summary>
		private class FeverInfoResponse
		{
			public bool is_fever { get; private set; }

			public string limit_time { get; private set; }

		}


		private class UserStatusInfoResponse
		{
			public int level { get; private set; }

			public int exp { get; private set; }

			public int level_exp { get; private set; }

			public int next_exp { get; private set; }

			public int action_pt { get; private set; }

			public int action_max { get; private set; }

			public int battle_pt { get; private set; }

			public int battle_max { get; private set; }

			public int wallet { get; private set; }

			public int money { get; private set; }

			public int gacha_pt { get; private set; }

			public int event_item { get; private set; }
		}


		private class CommunicationInfoResponse
		{
			public int comm_level { get; private set; }

			public int comm_exp { get; private set; }

			public int base_comm_exp { get; private set; }

			public int next_comm_exp { get; private set; }
		}


		private class ExecQuestResponse
		{
			public FeverInfoResponse fever { get; private set; }

			public QuestResultInfoResponse quest_result { get; private set; }

			public UserStatusInfoResponse user_status { get; private set; }

			public CommunicationInfoResponse comm_data { get; private set; }

			public class QuestResultInfoResponse
			{
				public string chara_name { get; private set; }

				public string words { get; private set; }

				public int state_id { get; private set; }
        
				public DropItemInfoResponse[] drop_item { get; private set; }

				public class DropItemInfoResponse
				{
					public string type { get; private set; }
					
					public int id { get; private set; }
					
					public string name { get; private set; }
					
					public int num { get; private set; }
				}

				public int drop_comm_pt { get; private set; }

				/// <summary>
				/// Zero when no talk is open; any other value becomes CommunicationId.
				/// </summary>
				public int comm_id { get; private set; }

				public int use_action_pt { get; private set; }
			}
		}


		private class ExecCommunicationResponse
		{
			public FeverInfoResponse fever { get; private set; }

			public UserStatusInfoResponse user_status { get; private set; }

			public CommunicationInfoResponse comm_data { get; private set; }

			/// <summary>
			/// The type here is the nested CommunicateResultInfo below, not the public class of the
			/// same name.
			/// </summary>
			public CommunicateResultInfo comm_result { get; private set; }


			public class CommunicateResultInfo
			{
				public string chara_name { get; private set; }

				public string words { get; private set; }

				public int state_id { get; private set; }
			}
		}
		#endregion
	}
}
