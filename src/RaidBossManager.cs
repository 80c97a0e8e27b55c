/*
 * Drives the raid boss screen inside the quest animation. initRaidBattle takes a battle id from
 * the cache, or from a ready request to the server when given a stage and type. It then runs
 * either the first-attack path, which plays a warning sound and banner and then does setup, or the
 * later-attack path, which does setup and then plays an open animation and spawns a
 * RaidBossAlternativeView. Setup in init fetches the boss info into a shared model and server
 * time, which each spawned view receives. The button handlers either hand control back through a
 * stored callback and destroy this object, or push the quest scene.
 */
using Api;
using Torrenia.Fc.QuestAnimation;
using Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class RaidBossManager : SingletonMonoBehaviour<RaidBossManager>
{
	public enum LoseType
	{
		AdventProductionQuestAnim = 0,
		ReturnQuestAnim = 2
	}

	[SerializeField]
	private GameObject _raidBossObj;

	[SerializeField]
	private GameObject _raidBossCharaObj;

	[SerializeField]
	private GameObject _raidBossAlternativeObj;

	[SerializeField]
	private Text _bossserif;

	[SerializeField]
	private Text _bossname;

	[SerializeField]
	private GameObject _threewayObj;

	[SerializeField]
	private GameObject _warning;

	private int _battleId;

	private int _battleCount
	{
		get
		{
			return isRaidBossInfo() ? _raidBattleInfoModel._battle_count : 0;
		}
	}

	/// <summary>
	/// Kept across calls: a null argument to initRaidBattle does not clear an earlier callback.
	/// </summary>
	private UnityAction _createPlayDataAgain;

	private Texture2D _bossImage;

	private Texture2D _silhouetteBossImage;

	/// <summary>
	/// Server time from the last successful info request. The alternative view starts its countdown
	/// from it.
	/// </summary>
	private DateTime _nowTime;

	/// <summary>
	/// Created up front, so isRaidBossInfo reads an id of zero before any response arrives.
	/// </summary>
	private RaidBattleInfoModel _raidBattleInfoModel = new RaidBattleInfoModel();


	private readonly string ANIMATOR_SET_TRIGGER_OPEN_NAME = "Open";

	/// <summary>
	/// The info request runs only for a positive id. The screen is built whenever the model holds a
	/// nonzero id, and that id may come from an earlier fetch. Both textures and the background are
	/// awaited in turn before setBossImg, which reads the boss texture's size.
	/// </summary>
	private IEnumerator init()
	{
		if (0 < _battleId)
		{
			yield return StartCoroutine(getRaidBossInfoApi(_battleId));
		}
		if (isRaidBossInfo())
		{
			SingletonMonoBehaviour<QuestSerifManager>.Instance.SetSerifName(_bossname, _bossserif);
			SingletonMonoBehaviour<QuestSerifManager>.Instance.initNameSerifText(_raidBattleInfoModel._raid_boss_name, _raidBattleInfoModel._raid_boss_msg);
			yield return StartCoroutine(ResourceManager.loadTexture(_raidBattleInfoModel._raid_boss_img, delegate(Texture2D texture)
			{
				_bossImage = texture;
			}));
			yield return StartCoroutine(ResourceManager.loadTexture(_raidBattleInfoModel._raid_boss_silhouette, delegate(Texture2D texture)
			{
				_silhouetteBossImage = texture;
			}));
			yield return StartCoroutine(SingletonMonoBehaviour<QuestBgManager>.Instance.loadBG(_raidBattleInfoModel._bg_img));
			setBossImg();
			_raidBossObj.SetActive(true);
			_threewayObj.SetActive(true);
		}
	}

	private IEnumerator initFirstAttack()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
		SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
		SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(DefsSound.LoopSE.se_037);
		_warning.SetActive(true);
		// The warning stays up with its loop sound for 1.35 seconds before setup starts.
		yield return new WaitForSeconds(1.35f);
		SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
		_warning.SetActive(false);
		yield return StartCoroutine(init());
	}

	private IEnumerator initSecondAttackOrLater()
	{
		// Setup must finish first, because the alternative view is initialised with the model and
		// server time that init fetches.
		yield return StartCoroutine(init());
		SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
		SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
		_raidBossObj.GetComponent<Animator>().SetTrigger(ANIMATOR_SET_TRIGGER_OPEN_NAME);
		RaidBossAlternativeView alternativeView = UnityUtility.Instantiate<RaidBossAlternativeView>(base.gameObject, _raidBossAlternativeObj, false);
		alternativeView.Initialize(_raidBattleInfoModel, _nowTime, _battleId);
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, false);
	}

	public IEnumerator initRaidBattle(bool isFirst = false, int stageId = 0, string type = "", UnityAction questCreatePlayDataAgain = null)
	{
		// A null cached value converts to 0. That skips all setup below unless the ready request
		// supplies an id.
		_battleId = Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID));
		if (0 < stageId && !string.IsNullOrEmpty(type))
		{
			// On success this replaces the cached id with the one the server returns.
			yield return StartCoroutine(readyRaidBattle(stageId, type));
		}
		if (questCreatePlayDataAgain != null)
		{
			_createPlayDataAgain = questCreatePlayDataAgain;
		}
		if (_battleId <= 0)
		{
			yield return null;
		}
		else if (isFirst)
		{
			yield return StartCoroutine(SingletonMonoBehaviour<RaidBossManager>.Instance.initFirstAttack());
		}
		else
		{
			yield return StartCoroutine(SingletonMonoBehaviour<RaidBossManager>.Instance.initSecondAttackOrLater());
		}
	}

	public void setActiveRaidBossAlternative()
	{
		RaidBossAlternativeView raidBossAlternativeView = UnityUtility.Instantiate<RaidBossAlternativeView>(base.gameObject, _raidBossAlternativeObj, false);
		raidBossAlternativeView.Initialize(_raidBattleInfoModel, _nowTime, _battleId);
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, false);
	}

	/// <summary>
	/// On failure the model and _nowTime keep their previous values. The server time goes through
	/// ToString and DateTime.Parse, so its text must be parseable under the current culture.
	/// </summary>
	private IEnumerator getRaidBossInfoApi(int id)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add(AddParamKey.EXE_READY_RAID_BATTLE_ID, id);
		ApiResult callback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Url.GET_RAID_BATTLE_INFO, delegate(ApiResult result)
		{
			callback = result;
		}, param));
		if (callback._isSuccess)
		{
			_raidBattleInfoModel.DeSerialize(callback._data);
			_nowTime = DateTime.Parse(callback._serverTime.ToString());
		}
	}

	private IEnumerator readyRaidBattle(int stageId, string type)
	{
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add(AddParamKey.EXE_READY_RAID_BATTLE_TYPE, type);
		param.Add(AddParamKey.EXE_READY_RAID_BATTLE_ID, stageId);
		ApiResult callback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Url.EXE_READY_RAID_BATTLE, delegate(ApiResult result)
		{
			callback = result;
		}, param));
		if (callback._isSuccess)
		{
			ReadyRaidBattleModel raidBattleModel = new ReadyRaidBattleModel();
			raidBattleModel.DeSerialize(callback._data);
			_battleId = raidBattleModel._raid_battle_id;
		}
	}

	/// <summary>
	/// A zero id means no boss info has been parsed yet. Any other id counts as loaded.
	/// </summary>
	private bool isRaidBossInfo()
	{
		int result;
		if (_raidBattleInfoModel._raid_battle_id == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	private void setBossImg()
	{
		// The sprite covers the whole texture, with its pivot at the bottom-left corner.
		_raidBossCharaObj.GetComponent<Image>().sprite = Sprite.Create(_bossImage, new Rect(0f, 0f, _bossImage.width, _bossImage.height), Vector2.zero);
	}

	private bool isDiscovery()
	{
		bool result = false;
		if (_raidBattleInfoModel != null)
		{
			result = _raidBattleInfoModel._discovery_flg == 1;
		}
		return result;
	}

	/// <summary>
	/// Resets the serif manager, returns control through the stored callback if there is one, then
	/// destroys this manager's GameObject.
	/// </summary>
	public void clickQuestExecutionButton()
	{
		SingletonMonoBehaviour<QuestSerifManager>.Instance.Init();
		if (_createPlayDataAgain != null)
		{
			_createPlayDataAgain();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void clickReturnQuestListButton()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
	}
}
