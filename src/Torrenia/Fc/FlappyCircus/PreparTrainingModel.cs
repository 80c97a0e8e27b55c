/*
 * Holds the data for choosing the card to use in training. FetchCardData calls the card list API
 * and fills the user cards, equipment, bonus card and bonus element lists and the ticket values.
 * BuildSelectionTargets must run after it, because it turns those lists into CardUnitStatus values
 * with bonus multipliers and equipment applied. SelectUseCharacter records the chosen unit and
 * pushes it to subscribers of OnSelectionCharacterObservable.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Extensions;
using UniRx;
using UnityEngine;


namespace Torrenia.Fc.FlappyCircus
{
	public class PreparTrainingModel : LifetimeDisposable
	{
		/// <summary>
		/// Target type for the "event" entry read in FetchCardData; only its four values are copied
		/// out, into the ticket and asset properties.
		/// </summary>
		class GetCardDataListResponse
		{
			public GetCardDataListResponse()
			{
			}

			public int ticket_item_id
			{
				get;
				private set;
			}
			public int ticket_num
			{
				get;
				private set;
			}
			public int use_ticket_num
			{
				get;
				private set;
			}
			public string select_asset
			{
				get;
				private set;
			}
		}

		CardUnitStatus selectionUnit;
		UserCardData[] userCardDatas;

		// 「サポート能力」のパラメータ一時格納用のプロパティ
		UserEquipmentData[] userEquipmentDatas;

		/// <summary>
		/// Created lazily by OnSelectionCharacterObservable. Until then, SelectUseCharacter still
		/// stores the unit but notifies no one.
		/// </summary>
		Subject<CardUnitStatus> onSelectionUnit;

		// 相性のパラメータ一時格納用のプロパティ
		GetSpCardIdList[] getSpCardList;

		GetSpElementList[] getSpElementList;

		public IObservable<Unit> FetchCardData()
		{
			// Set by the API callback; the Do step reads it once the request coroutine completes.
			ApiResult result = null;
			var param = new Dictionary<string, object>()
			{
				{ "event_id", CacheInstance.eventId },
			};

			var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.FLAPPY_GET_CARD_LIST, (ApiResult __) => result = __, param);

			return UniRx.Observable.FromCoroutine(() => api)
				.Do(_ => {
					userCardDatas = result.getResult<UserCardData.Response[]>("user_card_list")
						.Select(x => new UserCardData(x))
						.ToArray();

					// 「サポート能力」のパラメータ一時格納用
					userEquipmentDatas = result.getResult<UserEquipmentData.Response[]>("user_equipment_list")
						.Select(x => new UserEquipmentData(x))
						.ToArray();

					getSpCardList = result.getResult<GetSpCardIdList.Response[]>("sp_card_id_list")
						.Select(x => new GetSpCardIdList(x))
						.ToArray();

					getSpElementList = result.getResult<GetSpElementList.Response[]>("sp_element_list")
						.Select(x => new GetSpElementList(x))
						.ToArray();

					var jsonData = result.getResult<GetCardDataListResponse>("event");
					TicketItemId = jsonData.ticket_item_id;
					TicketNum = jsonData.ticket_num;
					UseTicketNum = jsonData.use_ticket_num;
					SelectAssetBundleUrl = jsonData.select_asset;
				});
		}

		/// <summary>
		/// While true, SelectUseCharacter ignores new selections.
		/// </summary>
		public bool IsIllustrationLoad {
			get;
			set;
		}

		public CardUnitStatus SelectionUnit
		{
			get { return this.selectionUnit; }
		}

		public CardUnitStatus[] SelectionTargets
		{
			get;
			private set;
		}

		public UserCardData[] UserCardDatas
		{
			get { return this.userCardDatas; }
		}

		public PlayerEditParams PlayerEditParams
		{
			get;
			private set;
		}

		public int TicketItemId
		{
			get;
			private set;
		}

		public int TicketNum
		{
			get;
			private set;
		}

		public int UseTicketNum
		{
			get;
			private set;
		}

		public string SelectAssetBundleUrl
		{
			get;
			private set;
		}

		public void Initialize(PlayerEditParams playerEditParams)
		{
			this.selectionUnit = null;
			this.PlayerEditParams = playerEditParams;
		}


		public void SelectUseCharacter(CardUnitStatus unitStatus)
		{
			// Picking the card that is already chosen does nothing, compared by CardId. The ?.
			// lets the first pick through when nothing is chosen yet. unitStatus itself is
			// dereferenced, so it must not be null.
			if (this.selectionUnit?.CardData.CardId == unitStatus.CardData.CardId)return;
			if (IsIllustrationLoad) return;
			this.selectionUnit = unitStatus;
			if (this.onSelectionUnit != null)
			{
				this.onSelectionUnit.OnNext(unitStatus);
			}
		}


		public void BuildSelectionTargets()
		{
			// Keeps only cards that have master data, an element that is not an "other" element,
			// and a rarity other than 90.
			var source = this.UserCardDatas
				.Where(x =>
				{
					var masterData = Master.CardMaster.GetMasterByCardId(x.CardId);
					return ((masterData != null) && !CardElement.isOtherCardElement((int)masterData.Element) && (masterData.Rarity != 90));
				})
				.ToArray();

			var tempList = new List<CardUnitStatus>();
			foreach (var userCardData in source)
			{
				var cardMaster = Master.CardMaster.GetMasterByCardId(userCardData.CardId);
				// Only one status per CardId survives. A later duplicate replaces the earlier one
				// only if its TotalStatusValue is higher.
				CardUnitStatus backupsStatus = tempList.FirstOrDefault(x => x.CardData.CardId == cardMaster.CardId);

				// The multiplier starts at 1 and adds the rate of the first matching element bonus
				// and of the first matching card bonus; for example, element rate 0.2 and card
				// rate 0.3 give 1.5.
				float multipleValue = 1f;
				if (getSpElementList.Count() > 0)
				{
					foreach (var item in getSpElementList)
					{
						if (cardMaster.Element == item.Element)
						{
							multipleValue += item.Rate;
							break;
						}
					}
				}

				if (getSpCardList.Count() > 0)
				{
					foreach (var item in getSpCardList)
					{
						if (userCardData.CardId == item.ID)
						{
							multipleValue += item.Rate;
							break;
						}
					}
				}

				// The multiplier is applied before equipment is added, so equipment values are not
				// scaled by it.
				userCardData.BuildParamMultiplyRate(multipleValue);
				if (userEquipmentDatas.Count() > 0)
				{
					foreach (var item in userEquipmentDatas)
					{
						if (userCardData.SetUserEquipmentId == item.UserEquipmentId)
						{
							userCardData.BuildParamAddEquipment(item);
							break;
						}
					}
				}

				var status = new CardUnitStatus(userCardData);
				status.SetUnitStatus(this.PlayerEditParams);
				// Rounding to a percentage marks a bonus only when the total exceeds 100. For
				// example, 1.004 rounds to 100 and gets no bonus, while 1.01 gives 101 and does.
				status.SetIsBonus(Mathf.RoundToInt(multipleValue * 100) > 100);

				if (backupsStatus != null)
				{
					if (backupsStatus.TotalStatusValue < status.TotalStatusValue)
					{
						tempList.Remove(backupsStatus);
						tempList.Add(status);
					}
				}
				else
				{
					tempList.Add(status);
				}
			}

			// Ordered with the highest TotalStatusValue first.
			this.SelectionTargets = tempList.OrderByDescending(x => x.TotalStatusValue).ToArray();
		}

		public IObservable<CardUnitStatus> OnSelectionCharacterObservable()
		{
			// Returns the same subject on every call, so all subscribers share one stream.
			return this.onSelectionUnit ?? (this.onSelectionUnit = new Subject<CardUnitStatus>());
		}
	}
}
