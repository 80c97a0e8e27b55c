/*
 * Runs the quest animation screen. It reads the selected stage from the Cache, asks the server to
 * get the quest ready, and fetches the list of play results. It then steps through those results
 * one production at a time, updating the header gauges for AP, experience, progress, money and
 * gacha points. openScene registers ExecutionPlayQuestApisByPopup with the popup manager and runs
 * Initizalize, which branches into a raid battle, a stage boss battle or the normal quest flow.
 * The current entry is _playDataList[_questPlayCount], and the flags _isLevelUp, _isRaidBoss,
 * _isClear and _isEndQuestData all derive from it; the counter is only advanced in
 * OnClickProductionEnd. The play-data URL, stage id and user quest id are stored in
 * EncryptPlayerPrefs so an interrupted run can be resumed, and after the last entry the code
 * starts a stage boss, moves to the next stage, or returns to the quest map.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Torrenia;

/// <summary>
/// クエストアニメーション.
/// </summary>
public class QuestAnim : MonoBehaviourBase
{
	[SerializeField]
	private QuestAnimUI UI;				// クエストアニメ画面 UI

	[SerializeField]
	private QuestAnimHeader Header;		// クエストアニメ画面 ヘッダー

	/// <summary>
	/// Toggled to show or hide the header. SetHeaderInfo turns it on, while openScene and the raid
	/// and clear paths turn it off.
	/// </summary>
	[SerializeField]
	private GameObject _questHeader;	// クエストアニメ画面 ヘッダー

	/// <summary>レイドボス情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _raidbossObject;

	/// <summary>ステージボス情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _stagebossObject;

	/// <summary>クエスト情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _questObject;

	/// <summary>レイドボス情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _raidbossroot;

	/// <summary>ステージボス情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _stagebossroot;

	/// <summary>クエスト情報コンテナGameObject</summary>
	[SerializeField]
	private GameObject _questroot;

	/// <summary>
	/// Zero means not read yet. The _stageId property then loads the value from the Cache, so
	/// setting this to 0 makes the next read pick up whatever stage is cached at that moment.
	/// </summary>
	int StageId;
	int _stageId{
		get{
			// If the cached id is also 0, the property keeps returning 0 and reads the Cache again
			// on every access.
			if(StageId == 0){
				StageId = getQuestStageIdFromCache();
			}
			return StageId;
		}
	}
	/// <summary>
	/// Convert.ToInt32 turns a null cache entry into 0, so an unset selection reads as stage 0.
	/// </summary>
	public static int getQuestStageIdFromCache()
	{
		return System.Convert.ToInt32( Cache.getInstance().get(DefsCache.SelectQuest.SELECT_QUEST_ID ));
	}

	/// <summary>クエスト開始演出を再生するかどうか</summary>
	private bool _questStart = false;

	/// <summary>ステージボス情報</summary>
	private GetStageBossInfoModel _getStageBossInfoModel = new GetStageBossInfoModel();

	/// <summary>次ステージId</summary>
	private int _nextStageId = 0;

	/// <summary>クエスト挑戦時に報酬として獲得できるアイテムのデータリスト</summary>
	private List<UserQuestPlayDataModel> _playDataList = new List<UserQuestPlayDataModel>();

	/// <summary>ユーザークエストID</summary>
	private int _userQuestId = 0;

	/// <summary>レベルアップ種別 (1:個別通知)</summary>
	private readonly int LEVELUP_TYPE = 1;

	/// <summary>クエスト演出中かどうか</summary>
	public bool _isAnimation = false;

	/// <summary>クエストプレイデータ</summary>
	private GetQuestPlayDataModel _getQuestPlayDataModel = null;

	/// <summary>クエスト回数</summary>
	private int _questPlayCount = 0;

	/// <summary>ユーザー情報</summary>
	private UserInfoModel _userInfoModel = null;

	/// <summary>AP</summary>
	private int _actionPoint = 0;

	/// <summary>金額</summary>
	private int _money = 0;

	/// <summary>ガチャポイント</summary>
	private int _gachaPoint = 0;

	/// <summary>獲得経験値</summary>
	private int _exp = 0;

	/// <summary>次レベル経験値</summary>
	private int _nextExp = 0;

	/// <summary>現在レベル経験値</summary>
	private int _levelExp = 0;

	/// <summary>進行度</summary>
	private int _degree = 0;

	/// <summary>休憩用ポイント格納</summary>
	private List<int> _interruptPointList = new List<int>();

	#region Public

	/// <summary>
	/// クエストアニメシーン 開く.
	/// </summary>
	/// <returns>IEnumerator.</returns>
	public override IEnumerator openScene()
	{
		// メニュー画面アニメーション無しで開く処理
		SceneManager.Instance.slideOutMainMenu(true, true);

		//ヘッダとフッタを外す
		_questHeader.SetActive(false);
		// Set before Initizalize so QuestStartAnimPlay plays the start effect once for this
		// opening; QuestStartAnimPlay clears it again.
		_questStart = true;

		// NOTE: Init.
		QuestAnimPopUpManager.Instance.init(this.ExecutionPlayQuestApisByPopup);

		yield return StartCoroutine(this.Initizalize());
	}

	/// <summary>
	/// クエストアニメシーン 閉じる.
	/// </summary>
	/// <param name="nextScene">Next scene.</param>
	/// <returns>IEnumerator.</returns>
	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		// NOTE: 画面を閉じる時はUnusedAssets読んでないのでここで読んでおく.
		Resources.UnloadUnusedAssets();

		// Clears the cached boss lose flags and the selected quest id before the main menu slides
		// back in.
		Cache.getInstance().set(DefsCache.QuestAnim.SELECT_STAGEBOSS_LOSE, 0);
		Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, 0);
		Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, 0);

		// メニュー画面スライドイン無しで開く処理
		SceneManager.Instance.slideInMainMenu(true, true);

		yield return true;
	}

	/// <summary>
	/// キャッシュに入っているレイドバトルを選択したのかどうかのリザルトを返す
	/// </summary>
	public bool isChoiceRaidBossFromCache()
	{
		// The cached value goes through int before bool, so any nonzero number counts as a raid
		// choice and a null entry counts as false.
		return System.Convert.ToBoolean(System.Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS)));
	}

	/// <summary>
	/// キャッシュから、レイドボスを選んでいるのかどうかのフラグをセットする
	/// </summary>
	private void setRaidBossAppearFromCache(bool flg)
	{
		// Writes flg into the Cache under IS_APPEAR_RAIDBOSS.
		Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, flg);
	}

	/// <summary>
	/// シーン初期化.
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator Initizalize()
	{
		// Emptying the list makes CreateQuestReadyData see Count < 1 and fetch fresh data, and it
		// makes _isEndQuestData true for the stageBossinit call below.
		_playDataList.Clear();

		// NOTE : 演出中はボタン押下不可表示に
		UI.initButtons();

		//ユーザー情報取得
		if (this._userInfoModel != null)
		{
			_userInfoModel = null;
		}
		// SetHeaderInfo later copies AP, exp, money and gacha points from this snapshot.
		this._userInfoModel = UserInfoCache.getCacheUserInfoModel();

		//オブジェクト初期化
		_interruptPointList.Clear();

		// A cached raid choice takes priority over everything else. The raid root is instantiated
		// under its container, the quest touch objects are hidden, and the raid battle starts with
		// no stage data.
		if (isChoiceRaidBossFromCache()) //ユーザーのキャッシュがレイドバトルを選んでいるかどうかのチェック
		{
			setRaidBossAppearFromCache(true);
			Extensions.UnityUtility.Instantiate(_raidbossroot, _raidbossObject				, false);
			closeQuestObjs();
			yield return StartCoroutine(SingletonMonoBehaviour<RaidBossManager>.Instance.initRaidBattle(false, 0, string.Empty, null));
		}
		else
		{
			// With the list just cleared, Count 0 > counter + 1 is false, so _isEndQuestData holds
			// and the boss info is fetched whenever _stageId is positive.
			yield return StartCoroutine(stageBossinit(false));

			// Normal path: show the back button and touch prompt, fetch the ready data, enable the
			// production touch buttons, then play the start effect.
			if (!isStageBoss())
			{
				// 戻るボタンを表示する
				UI.SetBackButtonActive(true);
				UI.ActiveProductionTouchObj(true);
				UI.TouchTextAnimationPlay();
				//プレイデータ作成
				yield return StartCoroutine(CreateQuestReadyData());
				//演出ボタン初期化
				inProductionButtons();
				// クエスト開始演出(2015/10/07 Flash Start)
				QuestStartAnimPlay();
			}
			else
			{
				// Stage boss path. The boss info fetched above is handed to StageBossManager and
				// its init runs with false; StageBossInitialization passes true instead after a
				// clear.
				Extensions.UnityUtility.Instantiate(_stagebossroot, _stagebossObject						, false);

				//ステージボス情報セットします
				SingletonMonoBehaviour<StageBossManager>.Instance.setStageBossInfoModel(_getStageBossInfoModel);

				//バトルシーン開始
				yield return StartCoroutine(SingletonMonoBehaviour<StageBossManager>.Instance.init(false, this._stageId));
			}
		}
	}

	/// <summary>
	/// プレイデータ生成.
	/// </summary>
	/// <returns>IEnumerator.</returns>
	public IEnumerator CreateQuestReadyData(bool isFull = false)
	{
		// NOTE: 新しいクエストが始まってしまっているなら予測して途中から表示する.
		var userQuestAnimDataUrl = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL);
		// Fetches only when no play data is loaded. A saved URL means a run was interrupted, so
		// that data is replayed instead of readying a new quest; isFull is only passed to
		// ExecutionReadyQuestApi.
		if (this._playDataList.Count < 1)
		{
			if (string.IsNullOrEmpty(userQuestAnimDataUrl))
			{
				//プレイデータ取得
				yield return StartCoroutine(this.ExecutionReadyQuestApi(isFull));
			}
			else
			{
				yield return StartCoroutine(this.GetInterruptPlayDataApi(userQuestAnimDataUrl));
			}
		}

		yield return null;
	}

	/// <summary>
	/// プレイデータ生成.
	/// </summary>
	/// <returns>IEnumerator.</returns>
	public IEnumerator CreateQuestPlayData()
	{

		// NOTE: 新しいクエストが始まってしまっているなら予測して途中から表示する.
		var userQuestAnimDataUrl = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL);
		// Same branching as CreateQuestReadyData, but the non-resume path requests play data for
		// the _userQuestId set by ExecutionReadyQuestApi.
		if (this._playDataList.Count < 1)
		{
			if (string.IsNullOrEmpty(userQuestAnimDataUrl))
			{
				//プレイデータ取得
				yield return StartCoroutine(this.GetQuestPlayDataApi());
			}
			else
			{
				yield return StartCoroutine(this.GetInterruptPlayDataApi(userQuestAnimDataUrl));
			}
		}

		yield return null;
	}

	/// <summary>
	/// Starts the coroutine so that callers taking a plain callback, such as the popup and raid
	/// managers, can trigger the next-batch flow.
	/// </summary>
	private void ExecutionPlayQuestApisByPopup()
	{
		this.StartCoroutine(this.ExecutionPlayQuestApisByPopupInternal());
	}

	private IEnumerator ExecutionPlayQuestApisByPopupInternal()
	{
		// >>>> NOTE: PlayerInfomationAPI
		yield return StartCoroutine(SceneManager.Instance.userInformationApi());
		// >>>> NOTE: -------------------

		// NOTE: APを持っていない場合.
		var userInfo = UserInfoCache.getCacheUserInfoModel();
		// User info is refreshed from the server first so this AP check uses current values. If AP
		// is below the quest's action cost, an AP item popup opens; one callback retries through
		// createPlayDataAgain and the other pushes the Quest scene.
		if (userInfo._actionPoint < this._getQuestPlayDataModel._user_quest_play_conf._action_pt)
		{
			ItemPopUp.openPopup(this.transform, ItemModel.SubCategory.AP, () =>
			{
				this.StartCoroutine(this.createPlayDataAgain());
			}, () =>
			{
				SceneManager.Instance.pushScene(SceneManager.Scenes.Quest);
			});
		}
		else
		{
			this.StartCoroutine(this.createPlayDataAgain());
		}
	}

	/// <summary>
	/// ステージボス情報取得
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator stageBossinit(bool isStageClear)
	{
		// Runs only on the last entry or when no entries are loaded. The fetched info stays in
		// _getStageBossInfoModel, where isStageBoss reads it.
		if (this._isEndQuestData)
		{
			// NOTE: ステージIDが0以上なら(ステージボスが設定されているステージなら)ステージボス情報取得、
			// ステージボス情報取得後にisStageBossがfalseになるため必ず先に処理する
			if (0 < this._stageId)
			{
				//ステージボス情報取得
				yield return StartCoroutine(this.getStageBossInfoApi(this._stageId));
			}

			if (isStageBoss())
			{
				this.closeQuestObjs();
			}
		}

		yield return null;
	}

	/// <summary>
	/// クエスト開始API実行
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator ExecutionReadyQuestApi(bool isFull)
	{
		// The stage id is the only base parameter. When isFull is set, a run flag of 1 is added
		// and the back button is hidden.
		var param = new Dictionary<string, object>()
		{
			{ Api.AddParamKey.EXE_SATGE_ID, this._stageId },
		};

		if(isFull){
			param.Add("run",1);
			UI.SetBackButtonActive( false );
		}

		var callback = default(ApiResult);
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_QUEST_READY, (result) => { callback = result; }, param));

		// On success, this stores the user quest id used later by GetQuestPlayDataApi and the
		// result call, sets the starting progress, refreshes the header and loads the quest
		// background. On failure, no state changes.
		if (callback._isSuccess)
		{
			var model = new ExeReadyQuestModel();
			model.DeSerialize(callback._data);

			this._userQuestId = model._user_quest_id;
			this._degree = model._before_degree;
			this.SetHeaderInfo();

			Debug.Log("進行度：" + model._before_degree);

			//背景画像ロード
			yield return StartCoroutine(SingletonMonoBehaviour<QuestBgManager>.Instance.loadBG(model._quest_bg_img));
		}
	}

	/// <summary>
	/// 再開クエスト情報取得
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator GetInterruptPlayDataApi(string userQuestAnimDataUrl)
	{
		this.UI.SetBackButtonActive(false);

		if (string.IsNullOrEmpty(userQuestAnimDataUrl) == false)
		{
			var callback = default(ApiResult);
			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(userQuestAnimDataUrl, (result) => { callback = result; }));

			if (callback._isSuccess)
			{
				this._getQuestPlayDataModel = new GetQuestPlayDataModel();
				this._getQuestPlayDataModel.DeSerialize(callback._data);

				// Restores the user quest id saved by GetQuestPlayDataApi. int.Parse throws a
				// FormatException if the stored text is not a number.
				var id = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString());
				this._userQuestId = int.Parse(id);

				var itemIdList = new List<int>();
				// Collects each reward item id once for asset loading and queues one AP cost per
				// entry. For example, 3 entries costing 10 AP queue 30, which SetStaminaGauge adds
				// back because each replayed entry subtracts its 10 again.
				foreach (var tmpPlayData in _getQuestPlayDataModel._user_quest_play_data)
				{
					if (itemIdList.Contains(tmpPlayData._get_item_id) == false)
					{
						itemIdList.Add(tmpPlayData._get_item_id);
					}

					this._interruptPointList.Add(this._getQuestPlayDataModel._user_quest_play_conf._action_pt);
				}
				yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIdList, true));

				yield return this.StartCoroutine(this.ExecutionQuestResultAPI());
				// The header starts from the user info the result call fetched, with the queued costs added back.
				this._userInfoModel = UserInfoCache.getCacheUserInfoModel();
				this.SetHeaderInfo();

				yield return this.StartCoroutine(this.initPlayData());
			}
		}
	}

	/// <summary>
	/// クエスト情報取得
	/// </summary>
	/// <returns>IEnumerator.</returns>
	/// 
	private IEnumerator GetQuestPlayDataApi()
	{
		// Hides the back button while the play data is fetched and processed.
		this.UI.SetBackButtonActive(false);

		// Requests the play results for the user quest id obtained from the ready call.
		var param = new Dictionary<string, object>()
		{
			{ Api.AddParamKey.GET_USER_QUEST_ID, this._userQuestId },
		};

		var callback = default(ApiResult);
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_QUEST_PLAY_DATA, (result) => { callback = result; }, param));

		if (callback._isSuccess)
		{
			this._getQuestPlayDataModel = new GetQuestPlayDataModel();
			this._getQuestPlayDataModel.DeSerialize(callback._data);

			// Stores the request URL, stage id and user quest id so an interrupted production can
			// be resumed through GetInterruptPlayDataApi. _historyUrl is read right after this
			// request and used as its URL.
			EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL, SingletonMonoBehaviour<ApiManager>.Instance._historyUrl);
			EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID, this._stageId.ToString());
			EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID, this._userQuestId.ToString());


			// The Contains check keeps each reward item id in the list only once.
			var itemIdList = new List<int>();
			foreach (var tmpPlayData in _getQuestPlayDataModel._user_quest_play_data)
			{
				if (itemIdList.Contains(tmpPlayData._get_item_id) == false)
				{
					itemIdList.Add(tmpPlayData._get_item_id);
				}
			}
			// Item assets for every rewarded id load before the result call and initPlayData run.
			yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIdList, true));

			//クエスト結果API
			yield return StartCoroutine(this.ExecutionQuestResultAPI());

			//プレイデータ初期化
			yield return StartCoroutine(this.initPlayData());
		}
	}

	/// <summary>
	/// クエスト結果API実行
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator ExecutionQuestResultAPI()
	{
		var param = new Dictionary<string, object>()
		{
			{ Api.AddParamKey.GET_USER_QUEST_ID, this._userQuestId },
		};

		// Removes the prefs entries under the three resume key names before the result request is
		// sent.
		PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL.ToString());
		PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID.ToString());
		PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString());

		var callback = default(ApiResult);
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_QUEST_RESULT, (result) => { callback = result; }, param));

		// Only _nextStageId is kept from the result; on failure it keeps its previous value. User
		// info is refreshed in both cases.
		if (callback._isSuccess)
		{
			var model = new QuestResultModel();
			model.DeSerialize(callback._data);
			this._nextStageId = model._next_stage_id;
		}

		// ユーザー情報(APなど)取得
		yield return StartCoroutine(SceneManager.Instance.userInformationApi());
	}

	/// <summary>
	/// ステージボス情報取得
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator getStageBossInfoApi(int id)
	{
		// The stage id passed in is sent under the GET_USER_QUEST_ID parameter key.
		var param = new Dictionary<string, object>()
		{
			{ Api.AddParamKey.GET_USER_QUEST_ID, id },
		};

		var callback = default(ApiResult);
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_STAGE_BOSS_INFO, (result) => { callback = result; }, param));

		if (callback._isSuccess)
		{
			// The model is created once and deserialized in place, so after a failed request
			// isStageBoss still reflects the last successful fetch.
			this._getStageBossInfoModel.DeSerialize(callback._data);
		}
	}

	/// <summary>
	/// クエストゲームオブジェクト群を非表示にする
	/// reason : ボス演出中に、外枠ボタンが表示されているクエストゲームオブジェクト群の
	/// ボタンが押せてしまい、バトルシーンなどに行ってしまうバグへの対応
	/// </summary>
	private void closeQuestObjs()
	{
		this.UI.ActiveProductionTouchObj(false);
		SingletonMonoBehaviour<QuestProductionManager>.Instance.ActiveClearObj(false);
		SingletonMonoBehaviour<QuestProductionManager>.Instance.endProduction();
		this.UI.setProductionTouchActiveObj(false);
	}

	/// <summary>
	/// カード取得
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator loadAssetBundle()
	{
		// Collects only card-type rewards, each id once, for thumbnail loading.
		var getCardIdList = _getQuestPlayDataModel._user_quest_play_data
			.Where(u => u._get_item_type == Defs.QuestGetItemTypeEnum.C)
			.Select(u => u._get_item_id)
			.Distinct()
			.ToList();

		//カードサムネイル画像アセットバンドルロード
		yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, getCardIdList, true));
	}

	/// <summary>
	/// プレイデータ初期化
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator initPlayData()
	{
		// The assets and background load before the list is filled.
		yield return StartCoroutine(loadAssetBundle());
		yield return StartCoroutine(SingletonMonoBehaviour<QuestBgManager>.Instance.loadBG(_getQuestPlayDataModel._user_quest_play_conf._quest_bg_img));

		this._playDataList.Clear();
		// Resetting the counter to 0 makes _nowPlayData start at the first entry.
		_questPlayCount = 0;

		foreach (var item in _getQuestPlayDataModel._user_quest_play_data)
		{
			_playDataList.Add(item);
		}
	}

	/// <summary>
	/// Called after each production.
	/// </summary>
	public void OnClickProductionEnd()
	{
		QuestProductionManager.Instance.endProduction();

		// Once the counter has passed the last entry, this does nothing.
		if (_questPlayCount >= _playDataList.Count)
		{
			return;
		}

		//レベルアップ
		if (_isLevelUp == false)
		{
			//スタミナ消費
			SetAfterQuestStamina();

			//進行度
			setAfterQuestDegree(this._questPlayCount);

			//経験値獲得
			setAfterQuestExp(this._questPlayCount);
		}

		// On the last entry (counter + 1 >= Count, e.g. counter 2 of 3), the popup flow checks AP
		// and fetches the next batch. Otherwise the touch buttons come back for the next entry.
		if (this._isEndQuestData)
		{
			this.ExecutionPlayQuestApisByPopup();
		}
		else
		{
			inProductionButtons();
		}

		this._isAnimation = false;
		// Incremented last so the updates above use the entry that just played.
		_questPlayCount++;
	}

	private void inProductionButtons()
	{
		OutProductionDropBox();
		UI.setProductionTouchActiveObj(true);
	}

	private void outProductionButtons()
	{
		this.UI.setProductionTouchActiveObj(false);
	}

	/// <summary>
	/// Full mode swaps the touch buttons for the drop box; OutProductionDropBox undoes only the
	/// drop box part.
	/// </summary>
	private void InProductionDropBox()
	{
		UI.setProductionTouchActiveObj(false);
		UI.setProductionDropBoxActiveObj(true);
	}

	private void OutProductionDropBox()
	{
		UI.setProductionDropBoxActiveObj(false);
	}

	private void createPlayDataAgainByExternal()
	{
		this.StartCoroutine(this.createPlayDataAgain());
	}

	/// <summary>
	/// プレイデータをやり直し(新しいプレイデータ取得)
	/// </summary>
	/// <returns>IEnumerator.</returns>
	private IEnumerator createPlayDataAgain()
	{
		// メニュー画面アニメーション無しで開く処理
		SceneManager.Instance.slideOutMainMenu(true, true);

		closeQuestObjs();
		// Listeners and the play-data model are cleared before Initizalize, which also empties
		// _playDataList so new data is fetched.
		UI.productionButtonsRemoveAllListeners();

		_getQuestPlayDataModel = null;

		yield return StartCoroutine(Initizalize());
	}

	/// <summary>
	/// クエスト演出再生を呼び出される
	/// </summary>
	public IEnumerator playQuest(QuestProductionManager.ProductionType productionType)
	{
		// Full mode shows the SD character and the drop box; other modes only hide the touch
		// buttons.
		if (productionType == QuestProductionManager.ProductionType.Full)
		{
			this.UI.ActiveSdCharacterObj(true);
			InProductionDropBox();
		}
		else
			outProductionButtons();

		// Nothing plays unless there is a current entry and productionType is a defined enum
		// value.
		if (_nowPlayData != null &&
		    System.Enum.IsDefined(typeof(QuestProductionManager.ProductionType), productionType))
		{
			if (_isRaidBoss)
			{
				setRaidBossAppearFromCache(true);
				if (UI.getActiveSD())
					UI.ActiveSdCharacterObj(!UI.getActiveSD());
				
				if (productionType == QuestProductionManager.ProductionType.Full)
					OutProductionDropBox();

				Extensions.UnityUtility.Instantiate(_raidbossroot, _raidbossObject		, false);
				SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
				// The raid manager receives ExecutionPlayQuestApisByPopup so the AP check and next
				// fetch can run after the raid.
				yield return StartCoroutine(SingletonMonoBehaviour<RaidBossManager>.Instance.initRaidBattle(true, _stageId, _nowPlayData._raid_boss_type, this.ExecutionPlayQuestApisByPopup));
				_questHeader.SetActive(false);
			}
			else
			{
				// アニメーション再生し終わるまで待機
				QuestProductionManager.Instance.setProduction(productionType);

				// Polls every frame until the production manager reports its animation is
				// finished, and only then grants the reward.
				while (QuestProductionManager.Instance._isPlayAnimation)
				{
					yield return null;
				}

				yield return StartCoroutine(getItem());

				//レベルアップ演出(ステージ攻略演出終了)
				if (this._isEndQuestData)
				{
					//sdレベルの演出時に、Full画像が非表示になっていないためそのまま演出が見えてしまうのでFull画像を強制非表示
					QuestProductionManager.Instance.FullImageInActive();

					if (_isLevelUp)
					{
						// On a level-up, the header is rebuilt from the cached user info before
						// the level-up production plays.
						this.SetHeaderInfo();
						yield return StartCoroutine(QuestProductionManager.Instance.levelUp(_getQuestPlayDataModel._levelup_message));
					}

					if (productionType == QuestProductionManager.ProductionType.Full)
						OutProductionDropBox();
				}

				//クリア演出
				if (this._isClear)
				{
					//レベルアップしていない場合はスタミナ消費を反映する
					if (_isLevelUp == false)
					{
						//スタミナ消費
						SetAfterQuestStamina();

						//進行度
						setAfterQuestDegree(this._questPlayCount);

						//経験値獲得
						setAfterQuestExp(this._questPlayCount);
					}

					// NOTE: モードを変更して、演出の終了.
					yield return StartCoroutine(QuestProductionManager.Instance.questClear());

					// NOTE: スプライト破壊のバグが怖いので.
					QuestProductionManager.Instance.endProduction();

					// Reached for clear entries after the AP, progress and exp updates above. The
					// counter is not advanced here, and StageBossInitialization then chooses
					// between the boss battle, the next stage and the quest map.
					yield return StartCoroutine(StageBossInitialization());
					_questHeader.SetActive(false);
				}
				else
				{
					// NOTE: サウンドを止めて次のデータへ. 別クエストの開始画面へ行った時はサウンド止めない
					SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
					SingletonMonoBehaviour<SoundManager>.Instance.stopSE();
					// Advances to the next entry. In Full mode, FollowingQuest is started on the
					// UI while entries remain.
					OnClickProductionEnd();

					// NOTE: 一気に再生モードで継続.
					if(productionType == QuestProductionManager.ProductionType.Full && this._questPlayCount < this._playDataList.Count)
					{
						this.StartCoroutine(this.UI.FollowingQuest());
					}
				}
			}
		}

		yield return null;
	}

	private IEnumerator StageBossInitialization()
	{
		yield return StartCoroutine(this.stageBossinit(true));

		// After a clear, the boss info fetched by stageBossinit decides the branch; quest objects
		// are hidden once the boss init finishes.
		if (isStageBoss())
		{
			Extensions.UnityUtility.Instantiate(_stagebossroot, _stagebossObject						, false);

			//ステージボス情報セットします
			SingletonMonoBehaviour<StageBossManager>.Instance.setStageBossInfoModel(_getStageBossInfoModel);

			//バトルシーン開始
			yield return StartCoroutine(SingletonMonoBehaviour<StageBossManager>.Instance.init(true, this._stageId));
			closeQuestObjs();
		}
		else if (this._nextStageId != 0)
		{
			// Next stage: both cache keys get the new id, and StageId is reset to 0 so _stageId
			// reads it again. _questStart re-arms the start effect and the popup flow continues.
			Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID	 , this._nextStageId);
			Cache.getInstance().set(DefsCache.QuestAnim.STAGE_ID, this._nextStageId);
			this.StageId = 0;

			this._questStart = true;

			QuestAnimPopUpManager.Instance.playDataPopUp();
		}
		else
		{
			//クエストマップに帰る（クエストデータが一つでもあれば）
			SceneManager.Instance.pushScene(SceneManager.Scenes.Quest);
		}
	}

	/// <summary>
	/// スタミナゲージセット
	/// </summary>
	private void SetStaminaGauge()
	{
		// AP costs queued from a resumed run are added to the current AP once and then cleared.
		// For example, AP 40 with two queued costs of 10 shows 60/max and _actionPoint becomes 60.
		if (_interruptPointList.Count > 0)
		{
			var addStamina = _actionPoint;
			foreach (var tmpPoint in _interruptPointList)
			{
				addStamina += tmpPoint;
			}

			this.Header.SetGaugeStamina((float)addStamina / (float)_userInfoModel._actionPointMax);
			this.Header.SetStaminaText(addStamina.ToString() + "/" + _userInfoModel._actionPointMax.ToString());
			this._interruptPointList.Clear();
			this._actionPoint = addStamina;
		}
		else
		{
			this.Header.SetGaugeStamina((float)_actionPoint / (float)_userInfoModel._actionPointMax);
			this.Header.SetStaminaText(_actionPoint.ToString() + "/" + _userInfoModel._actionPointMax.ToString());
		}
	}

	/// <summary>
	/// 経験値ゲージセット
	/// </summary>
	private void setExpGauge()
	{
		// Exp is shown relative to the current level. With exp 150, level start 100 and next 300,
		// the gauge shows 50/200 = 0.25; a non-positive _nextExp shows 0/0.
		if (_nextExp > 0)
		{
			this.Header.SetgageExp((float)(_exp - _levelExp) / (float)(_nextExp - _levelExp));
			this.Header.SetexpText((_exp - _levelExp).ToString() + "/" + (_nextExp - _levelExp).ToString());
		}
		else
		{
			this.Header.SetgageExp(0.0f);
			this.Header.SetexpText("0/0");
		}
	}

	/// <summary>
	/// 進行度ゲージセット
	/// </summary>
	private void setDegreeGauge()
	{
		// Progress is out of a fixed 100, so 35 gives 0.35 and the text 35/100.
		this.Header.SetGaugeDegree((float)_degree / 100);
		this.Header.SetDegreeText(_degree + "/100");
	}

	/// <summary>
	/// 金額テキストセット
	/// </summary>
	private void setMoneyText()
	{
		// The #,0 format adds group separators and no decimals, so 1234567 is shown as 1,234,567
		// in the current culture.
		this.Header.SetMoneyText(_money.ToString("#,0"));
	}

	/// <summary>
	/// ガチャポイントテキストセット
	/// </summary>
	private void setGachaPoint()
	{
		this.Header.SetGachaPointText(_gachaPoint.ToString("#,0"));
	}

	/// <summary>
	/// スタミナ消費
	/// </summary>
	private void SetAfterQuestStamina()
	{
		var obj = this.Header.GetStaminaObject();
		// The starting value is captured before the cost is subtracted, so the gauge animates from
		// the old AP to the new AP.
		var baseValue = (float)this._actionPoint;
		var maxValue = this._userInfoModel._actionPointMax;
		this._actionPoint -= this._getQuestPlayDataModel._user_quest_play_conf._action_pt;

		Debug.Log(this._actionPoint);

		StartCoroutine(afterQuestChangeValue(baseValue, maxValue, this._actionPoint, obj));
	}

	/// <summary>
	/// 経験値獲得
	/// </summary>
	private void setAfterQuestExp(int questCount)
	{
		var obj = this.Header.getExpObject();

		if (_nextExp > 0)
		{
			// Animates within-level exp upward by the entry's _get_exp, then adds it to _exp.
			// Nothing happens when _nextExp is not positive.
			StartCoroutine(afterQuestChangeValue(this._exp - this._levelExp, this._nextExp - this._levelExp, (float)this._exp - (float)this._levelExp + _playDataList[questCount]._get_exp, obj));
			_exp += _playDataList[questCount]._get_exp;
		}
	}

	/// <summary>
	/// 進行度獲得
	/// </summary>
	private void setAfterQuestDegree(int questCount)
	{
		var obj = this.Header.getDegreeObject();

		// Animates progress from the entry's before degree to its after degree, out of 100.
		StartCoroutine(afterQuestChangeValue(_playDataList[questCount]._before_degree, 100, _playDataList[questCount]._after_degree, obj));
	}

	/// <summary>
	/// クエスト終了時のゲージ変化処理
	/// </summary>
	private IEnumerator afterQuestChangeValue(float baseValue, int maxValue, float addValue, GameObject targetObj)
	{
		// Uses the first Slider and Text found under the target object.
		var gaugeValue = targetObj.GetComponentInChildren<Slider>();
		var valueText = targetObj.GetComponentInChildren<Text>();

		SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(DefsSound.LoopSE.se_036);

		// Moves by 1 every 0.02 s, up or down, until baseValue equals addValue. For example, going
		// from 40 to 30 takes 10 steps, about 0.2 s, with the loop sound playing throughout.
		float addVal = 1.0f;

		if (baseValue > addValue)
		{
			addVal = -1.0f;
		}

		while (baseValue != addValue)
		{
			baseValue += addVal;

			yield return new WaitForSeconds(0.02f);

			gaugeValue.value = baseValue / maxValue;
			valueText.text = ((int)baseValue).ToString() + "/" + maxValue.ToString();
		}

		SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();

		yield return true;
	}

	/// <summary>
	/// レベルアップするかどうか
	/// </summary>
	private bool _isLevelUp
	{
		// An entry whose _levelup equals LEVELUP_TYPE counts as a level-up.
		get{return isPlayData() && _nowPlayData._levelup == LEVELUP_TYPE;}
	}

	/// <summary>
	/// レイドバトルかどうか
	/// </summary>
	private bool _isRaidBoss
	{
		get{return isPlayData() && _nowPlayData._raid_boss_flg;}
	}

	/// <summary>
	/// クリアデータかどうか
	/// </summary>
	private bool _isClear
	{
		get{return isPlayData() && _nowPlayData._quest_clear_flg;}
	}

	/// <summary>
	/// 今回挑戦時のデータ
	/// </summary>
	private UserQuestPlayDataModel _nowPlayData
	{
		// Returns null when the list is empty or the counter has passed the end, so the flags
		// built on it read false instead of indexing out of range.
		get{return 0 >= this._playDataList.Count || this._questPlayCount >= this._playDataList.Count ? null : this._playDataList[this._questPlayCount];}
	}

	/// <summary>
	/// クエストプレイデータがあるかどうか
	/// </summary>
	private bool isPlayData()
	{
		return _nowPlayData != null;
	}

	/// <summary>
	/// 終了フラグが立っているかどうか
	/// </summary>
	private bool _isEndQuestData
	{
		// True when the current entry is the last one or beyond. With Count 3, counters 0 and 1
		// give false and 2 gives true; with Count 0 it is always true.
		get{return this._playDataList.Count > this._questPlayCount + 1 ? false : true;}
	}

	/// <summary>
	/// 報酬を獲得
	/// </summary>
	private IEnumerator getItem()
	{
		// カード、ドロップ、アバターの場合
		var type = _nowPlayData._get_item_type;
		// Any reward other than NONE is recorded in QuestItemList, but only item-type rewards with
		// ids 3 and 4 also change the header totals.
		if (type != Defs.QuestGetItemTypeEnum.NONE)	// 無効はプレステージアイテムのRUBYでも来ます。
		{
			var getId = _nowPlayData._get_item_id;
			var getNum = _nowPlayData._get_item_num;

			SingletonMonoBehaviour<QuestItemList>.Instance.addData(type, getId, getNum);

			// アイテムのArcaソウルとゴールドの場合
			if (type == Defs.QuestGetItemTypeEnum.I)
			{
				//arcaSoul
			if (getId == 3)
				{

					_gachaPoint += getNum;
					setGachaPoint();

				}
				//Gold
			if (getId == 4)
				{

					_money += getNum;
					setMoneyText();

				}
			}
		}

		yield return null;
	}

	/// <summary>
	/// アイテム取得演出
	/// </summary>
	public void playItemGetAnimation()
	{
		// Reads _nowPlayData without a null check, so it needs a current entry. It sets
		// _isAnimation, which OnClickProductionEnd resets.
		if (_nowPlayData._get_item_type != Defs.QuestGetItemTypeEnum.NONE)
		{
			_isAnimation = true;
			Debug.Log(_nowPlayData._get_item_message);
			QuestProductionManager.Instance.SetMessage(_nowPlayData._get_item_message);
			QuestProductionManager.Instance.SetItemCard(_nowPlayData._get_item_type, _nowPlayData._get_item_id);
		}
	}

	/// <summary>
	/// ステージボス演出フラグチェック
	/// </summary>
	public bool isStageBoss()
	{
		return this._getStageBossInfoModel != null ? this._getStageBossInfoModel._stageBossInfoFlg : false;
	}

	#endregion Public

	/// <summary>
	/// ヘッダー情報
	/// </summary>
	private void SetHeaderInfo()
	{
		// Copies the user snapshot into the working counters. _degree is not taken from the
		// snapshot and keeps the value set by the ready call.
		this._actionPoint   = this._userInfoModel._actionPoint;
		this._exp			= this._userInfoModel._exp;
		this._nextExp       = this._userInfoModel._nextExp;
		this._levelExp      = this._userInfoModel._levelExp;
		this._money         = this._userInfoModel._money;
		this._gachaPoint    = this._userInfoModel._gachaPoint;

		SetStaminaGauge();
		setDegreeGauge();
		setExpGauge();
		setMoneyText();
		setGachaPoint();

		this._questHeader.SetActive(true);
	}

	/// <summary>
	/// クエスト演出開始
	/// </summary>
	private void QuestStartAnimPlay()
	{
		if(_questStart)
		{
			// Deactivating the object before activating it makes it go through enabling again,
			// even if it was already active.
			UI.ActiveQuestStartObj(false);
			UI.ActiveQuestStartObj(true);
			SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_029);
			_questStart = false;
		}
	}
}
