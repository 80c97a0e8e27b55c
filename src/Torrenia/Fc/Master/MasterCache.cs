/*
 * Refreshes four game master tables by version. It first fetches the server's version string for
 * each table into a static dictionary. Then, for each table, it either loads the local cache when
 * the app version and master version match, or downloads the whole table, installs it and saves
 * the cache. UpdateMasterCache runs the version fetch first and then the four table updates
 * together, which read the dictionary the fetch fills. When the chain ends, it clears the
 * dictionary so no later refresh sees old versions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Extensions;
using Modules;
using Torrenia.Fc.Modules.MasterCache;
using UniRx;

namespace Torrenia.Fc.Master
{
	public static class MasterCache {
		/// <summary>
		/// Keyed by the Name of each master type; it is non-null only while a refresh runs, from
		/// FetchMasterVersion until the Finally in UpdateMasterCache.
		/// </summary>
		static Dictionary<string, string> masterVersionByMasterName = null;

		class MasterVersionResponse {
			public string card_master;
			public string character_master;
			public string equipment_master;
			public string item_master;
			public string skill_master;
		}

		/// <summary>
		/// SelectMany takes an observable rather than a factory, so the WhenAll is built once, but
		/// each Defer starts its coroutine only on subscription, which happens after the version
		/// fetch emits. Finally runs on completion or on error.
		/// </summary>
		public static IObservable<Unit> UpdateMasterCache() {
			return Observable.FromCoroutine(() => FetchMasterVersion())
				.SelectMany(Observable.WhenAll(
					Observable.Defer(() => Observable.ToObservable(UpdateCardMasterCache())),
					Observable.Defer(() => Observable.ToObservable(UpdateCharacterMasterCache())),
					Observable.Defer(() => Observable.ToObservable(UpdateEquipmentMasterCache())),
					Observable.Defer(() => Observable.ToObservable(UpdateItemMasterCache()))
				).AsUnitObservable())
				.Finally(() => masterVersionByMasterName = null)
				.AsUnitObservable()
			;
		}

		static IEnumerator FetchMasterVersion() {
			ApiResult apiResult = null;
			// requestApi is a coroutine that reports through the callback, so apiResult is only
			// set once this yield returns.
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_MASTER_VERSIONS, (x) => { apiResult = x; });
			var response = apiResult.getResult<MasterVersionResponse>("master_update_info");
			// Keys must be typeof(...).Name so they match the lookups in the Update*MasterCache
			// methods.
			masterVersionByMasterName = new Dictionary<string, string>() {
				{ typeof(CardMaster).Name, response.card_master },
				{ typeof(CharacterMaster).Name, response.character_master },
				{ typeof(EquipmentMaster).Name, response.equipment_master },
				{ typeof(ItemMaster).Name, response.item_master },
			};
		}

		/// <summary>
		/// Example: if the stored app version and master version both equal the current pair,
		/// CheckVersion passes and LoadCache is used with no request. If either differs, the full
		/// table is downloaded.
		/// </summary>
		static IEnumerator UpdateCardMasterCache() {
			var applicationVersion = Defs.APP_VER_CODE;
			var masterVersion = masterVersionByMasterName.GetValueOrDefault(typeof(CardMaster).Name);
			if (!MasterCache<CardMaster, CardMasterData>.CheckVersion(applicationVersion, masterVersion)) {
				ApiResult apiResult = null;
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_ALL_CARDMASTER, (x) => { apiResult = x; });
				// Each response row is wrapped in a CardMasterData before the array is installed.
				var cardMaster = apiResult.getResult<CardMasterData.Response[]>("card_master").Select(x => new CardMasterData(x)).ToArray();

				MasterCache<CardMaster, CardMasterData>.SetMaster(cardMaster);
				// Saved after SetMaster and with the same version pair that CheckVersion was
				// given, so the next launch with unchanged versions takes the LoadCache branch.
				MasterCache<CardMaster, CardMasterData>.SaveCache(applicationVersion, masterVersion);
			}
			else {
				MasterCache<CardMaster, CardMasterData>.LoadCache();
			}
		}

		static IEnumerator UpdateCharacterMasterCache() {
			var applicationVersion = Defs.APP_VER_CODE;
			var masterVersion = masterVersionByMasterName.GetValueOrDefault(typeof(CharacterMaster).Name);
			if (!MasterCache<CharacterMaster, CharacterMasterData>.CheckVersion(applicationVersion, masterVersion)) {
				ApiResult apiResult = null;
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_ALL_CHARAMASTER, (x) => { apiResult = x; });
				// The response key here is chara_master, not character_master.
				var characterMaster = apiResult.getResult<CharacterMasterData.Response[]>("chara_master").Select(x => new CharacterMasterData(x)).ToArray();

				MasterCache<CharacterMaster, CharacterMasterData>.SetMaster(characterMaster);
				MasterCache<CharacterMaster, CharacterMasterData>.SaveCache(applicationVersion, masterVersion);
			}
			else {
				MasterCache<CharacterMaster, CharacterMasterData>.LoadCache();
			}
		}

		static IEnumerator UpdateEquipmentMasterCache() {
			var applicationVersion = Defs.APP_VER_CODE;
			var masterVersion = masterVersionByMasterName.GetValueOrDefault(typeof(EquipmentMaster).Name);
			if (!MasterCache<EquipmentMaster, EquipmentMasterData>.CheckVersion(applicationVersion, masterVersion)) {
				ApiResult apiResult = null;
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_ALL_EQUIPMENT, (x) => { apiResult = x; });
				var equipmentMaster = apiResult.getResult<EquipmentMasterData.Response[]>("equipment_master").Select(x => new EquipmentMasterData(x)).ToArray();

				MasterCache<EquipmentMaster, EquipmentMasterData>.SetMaster(equipmentMaster);
				MasterCache<EquipmentMaster, EquipmentMasterData>.SaveCache(applicationVersion, masterVersion);
			}
			else {
				MasterCache<EquipmentMaster, EquipmentMasterData>.LoadCache();
			}
		}

		static IEnumerator UpdateItemMasterCache() {
			var applicationVersion = Defs.APP_VER_CODE;
			var masterVersion = masterVersionByMasterName.GetValueOrDefault(typeof(ItemMaster).Name);
			if (!MasterCache<ItemMaster, ItemMasterData>.CheckVersion(applicationVersion, masterVersion)) {
				ApiResult apiResult = null;
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_ALL_ITEM, (x) => { apiResult = x; });
				var itemMaster = apiResult.getResult<ItemMasterData.Response[]>("item_master").Select(x => new ItemMasterData(x)).ToArray();

				MasterCache<ItemMaster, ItemMasterData>.SetMaster(itemMaster);
				MasterCache<ItemMaster, ItemMasterData>.SaveCache(applicationVersion, masterVersion);
			}
			else {
				MasterCache<ItemMaster, ItemMasterData>.LoadCache();
			}
		}
	}
} // namespace Torrenia.Fc.Master
