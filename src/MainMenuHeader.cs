/*
 * Drives a menu header that shows level and experience, stamina and battle-point gauges with
 * recovery countdowns, money and paid-item count. setStatusApi loads every value from
 * UserInfoCache. After that, each Update (unless a level-up refetch is pending) adds time-based
 * recovery to the target points, refreshes the countdowns and max effects, and steps the displayed
 * counters one unit per frame toward their targets. When the displayed experience reaches the
 * next-level threshold, _isLevelUp pauses updates and userInformationApi refetches user info,
 * rewrites the cache and reloads everything through setStatusApi. Until _cache is set, Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[RequireComponent(typeof(Animator))]
public class MainMenuHeader : MonoBehaviour 
{

	#region property
	[SerializeField]
	private Slider _objExp; // 経験値

	[SerializeField]
	private Text _objExpLevel; // 自分のレベル

	[SerializeField]
	private Text _objExpValue; // 自分の経験値

	[SerializeField]
	private Slider _objStamina; // スタミナ

	[SerializeField]
	private GameObject _objStaminaBackEffect; // スタミナ背景エフェクト

	[SerializeField]
	private Text _objStaminaMax; // スタミナ値

	[SerializeField]
	private Text _objStaminaValue; // (最新 / 最大)スタミナ値

	[SerializeField]
	private Slider _objBattlePoints; // バトルポイント

	[SerializeField]
	private GameObject _objBattlePointBackEffect; // バトルポイント背景エフェクト

	[SerializeField]
	private Text _objBattlePointsTime; // バトルポイント回復までの時間

	[SerializeField]
	private Text _objBattlePointsValue; // (最新 / 最大)バトルポイント値

	[SerializeField]
	private Text _objMoney; // お金

	[SerializeField]
	private Text _objPaidItems; // 課金アイテム数

	// ステータスデータ(本来ならばstaticで取得するのがいいかも。。。)
	private UserInfoModel _cache;

	// 現在の値を保持しておくための変数(ポジション調整のため本来ならばnowValueで取得するのがいいかも。。。)
	private int _nowActionPoint;
	/// <summary>
	/// The _now fields hold what the gauges currently display; internalUpdate moves them toward
	/// _actionPoint, _battlePoint and _expPoint.
	/// </summary>
	private int _nowBattlePoint;
	private int _nowExpPoint;
	private int _nowMoneyPoint;
	private int _nowPaidItemsPoint;

	// スタミナとバトルポイントの回復計算
	private readonly int STAMINA_INTERVAL_TIME = 180; // 秒単位で表記
	/// <summary>
	/// One stamina point per 180 seconds and one battle point per 300 seconds, counted from the
	/// cached recovery timestamps.
	/// </summary>
	private readonly int BP_INTERVAL_TIME = 300; // 秒単位で表記

	// レベルアップのフラグ
	private bool _isLevelUp;

	// Api経由であらたに値を取得してくる場合は、差分計算をみらめようとする。
	private int _accumulationActionPoint;
	/// <summary>
	/// Number of whole intervals elapsed at the last check. -1 means no baseline yet, so the next
	/// check only records the count and adds nothing.
	/// </summary>
	private int _accumulationBatllePoint;

	// スタミナ現在値
	public int _ActionPoint
	{ 
		get
		{
			return _actionPoint;
		}
		set
		{
			_actionPoint = value;
		}
	}
	public int _actionPoint = 0;


	// スタミナのMax値
	public int _ActionPointMax
	{ 
		get
		{
			// Reads through _cache, so it throws NullReferenceException before setStatusApi has
			// run.
			return _cache._actionPointMax;
		}
		private set
		{
		}
	}

	// バトルポイント現在値
	public int _BattlePoint
	{ 
		get
		{
			return _battlePoint;
		}
		set
		{
			_battlePoint = value;
		}
	}
	public int _battlePoint = 0;

	// バトルポイントのMax値
	public int _BattlePointMax
	{ 
		get
		{
			return _cache._battlePointMax;
		}
		private set
		{
		}
	}

	// 経験値
	public int _ExpPoint
	{ 
		get
		{
			return _expPoint;
		}
		set
		{
			_expPoint = value;
		}
	}
	public int _expPoint = 0;

	// お金
	public int _MoneyPoint
	{ 
		get
		{
			return _nowMoneyPoint;
		}
		set
		{
			_nowMoneyPoint = value;
			// The "#,0" format groups thousands by culture, e.g. 1234567 becomes "1,234,567" in
			// English cultures. The setter also writes the label immediately.
			_objMoney.text = _nowMoneyPoint.ToString("#,0");
		}
	}

	// 課金アイテム
	public int _PaidItemsPoint
	{ 
		get
		{
			return _nowPaidItemsPoint;
		}
		set
		{
			_nowPaidItemsPoint = value;
			_objPaidItems.text = _nowPaidItemsPoint.ToString("#,0");
		}
	}


	// アニメーション制御用
	private Animator _animator;
	#endregion // property

	public void Awake()
	{
		_animator = gameObject.GetComponent<Animator> ();
		// Targets start at -1 and money shows 1. Update stays idle until _cache exists.
		_battlePoint = -1;
		_actionPoint = -1;
		_expPoint = -1;
		_MoneyPoint = 1;
		_PaidItemsPoint = 1;
	}

	public void moveInSide()
	{
		AnimatorStateInfo i = _animator.GetCurrentAnimatorStateInfo (0);
		// Skips the cross-fade when layer 0 is already entering or resting inside, so repeated
		// calls don't restart the animation.
		if (!i.IsName ("MoveInSide") && !i.IsName ("StopInSide"))
		{
			_animator.CrossFade ("MoveInSide", 0f);
		};
	}

	public void moveOutSide()
	{
		AnimatorStateInfo i = _animator.GetCurrentAnimatorStateInfo (0);
		if (!i.IsName ("MoveOutSide") && !i.IsName ("StopOutSide"))
		{
			_animator.CrossFade ("MoveOutSide", 0f);
		};
	}

	#region method
	// Update is called once per frame
	private void Update () 
	{
		// Stops stepping experience while the refetch runs; otherwise each frame at the threshold
		// would start another coroutine.
		if (!_isLevelUp)
		{
			// ステータス更新
			updateStatus ();
		}
	}

	// ショップ画面へ遷移
	public void changeSceneShop()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Shop);
	}

	#region update
	// ステータスアップデート用 バックグラウンド実行軽くしたい
	public IEnumerator userInformationApi() 
	{
		// userInfoAPIを通信して取ってくる
		ApiResult resultAccessCheck = null;
		// Waits for the request coroutine; the callback stores its result for the parsing below.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_SIMPLE_INFO, (ApiResult result) => {
			resultAccessCheck = result;
		}));
		SimpleUserInfoModel userInformation = new SimpleUserInfoModel();
		userInformation.DeSerialize((JsonObject.GetJsonDicForKey(resultAccessCheck._data, DefsJsonKey.SimpleUserInfo.USER_INFO_KEY)));

		// キャッシュの内容を更新
		UserInfoCache.setCacheUserInfoBySimpleUserInfoJsonObj(userInformation.Serialize());

		// ステータスの更新を行います
		setStatusApi ();
		// Cleared only after setStatusApi has reset the displayed experience to the fetched value,
		// so the threshold check starts from new level data.
		_isLevelUp = false;
		yield return true;
	}

	private void summationTimeRecoveryActionPoint()
	{
		// Example: the timestamp is 400 seconds old, so 400/180 = 2 intervals; at 540 seconds it
		// is 3, and one point is added, clamped to the max. The baseline advances even when
		// stamina is full, so time spent at max is never credited later.
		int nowAccumulationActionPoint = getNowAccumulationActionPoint();

		if (nowAccumulationActionPoint > _accumulationActionPoint)
		{
			if (_accumulationActionPoint >= 0 && _actionPoint < _cache._actionPointMax)
			{
				_actionPoint += (nowAccumulationActionPoint - _accumulationActionPoint);
				if (_actionPoint >= _cache._actionPointMax)
				{
					_actionPoint = _cache._actionPointMax;
				}
			}
			_accumulationActionPoint = nowAccumulationActionPoint;
		}
	}

	private void summationTimeRecoveryBattlePoint()
	{
		// Same scheme as stamina, using 300-second intervals against _battleTime.
		int nowAccumulationBattlePoint = getNowAccumulationBattlePoint();

		if (nowAccumulationBattlePoint > _accumulationBatllePoint)
		{
			if (_accumulationBatllePoint >= 0 && _battlePoint < _cache._battlePointMax)
			{
				_battlePoint += (nowAccumulationBattlePoint - _accumulationBatllePoint);
				if (_battlePoint >= _cache._battlePointMax)
				{
					_battlePoint = _cache._battlePointMax;
				}
			}
			_accumulationBatllePoint = nowAccumulationBattlePoint;
		}
	}

	private void updateStatus()
	{
		// nullだとエラーになるので、一度ユーザー情報を取得できているかで、処理をするかを判定
		if (_cache != null)
		{
			// 経過時間を加算処理を行う
			summationTimeRecoveryActionPoint();
			summationTimeRecoveryBattlePoint();

			// あとどのくらいで回復するか
			// スタミナ
			if (_cache._actionTime != null)
			{
				// Passes the displayed value, so "MAX" appears only after the animated counter
				// reaches the max.
				_objStaminaMax.text = getNowTimeString(_cache._actionTime.Value, _nowActionPoint, _cache._actionPointMax, true);
			}
			// バトルポイント
			if (_cache._battleTime != null)
			{
				_objBattlePointsTime.text = getNowTimeString(_cache._battleTime.Value, _nowBattlePoint, _cache._battlePointMax, false);
			}

			// 最大値の背景アニメーション
			_objStaminaBackEffect.SetActive(isMaxPoint(_nowActionPoint, _cache._actionPointMax));
			_objBattlePointBackEffect.SetActive(isMaxPoint(_nowBattlePoint, _cache._battlePointMax));

			// アップデート処理
			internalUpdate();
		}
	}

	// アップデートループで処理する実態
	private void internalUpdate()
	{
		// スタミナ
		if (_nowActionPoint != _actionPoint)
		{
			// Moves one point per frame, so a change from 10 to 15 animates over 5 frames.
			if (_actionPoint > _nowActionPoint)
			{
				_nowActionPoint++;
			}
			else
			{
				_nowActionPoint--;
			}
			_objStamina.value = ((float)_nowActionPoint / (float)_cache._actionPointMax);
			// Plain "n/max" text; this drops any over-max colour that creatColorChangeText
			// applied.
			_objStaminaValue.text = _nowActionPoint.ToString() + "/" + _cache._actionPointMax.ToString();
		}

		// バトルポイント
		if (_nowBattlePoint != _battlePoint)
		{
			if (_battlePoint > _nowBattlePoint)
			{
				_nowBattlePoint++;
			}
			else
			{
				_nowBattlePoint--;
			}
			_objBattlePoints.value = ((float)_nowBattlePoint / (float)_cache._battlePointMax);
			_objBattlePointsValue.text = _nowBattlePoint.ToString() + "/" + _cache._battlePointMax.ToString();
		}

		// 経験値
		if (_nowExpPoint != _expPoint)
		{
			// 加算方向からインクリメントを導出する
			if (_expPoint > _nowExpPoint)
			{
				++_nowExpPoint;
			}
			else
			{
				--_nowExpPoint;
			}
			_objExpLevel.text = _cache._level.ToString();

			// 経験値の反映
			expReflection();

			// レベルアップしたらユーザー情報を通信で取得する
			if ((_nowExpPoint - _cache._levelExp) >= (_cache._nextExp - _cache._levelExp))
			{
				// Equivalent to _nowExpPoint >= _nextExp. With _levelExp 100 and _nextExp 250, it
				// fires when the displayed experience reaches 250.
				_isLevelUp = true;
				StartCoroutine(userInformationApi());
			}
		}
	}

	// キャッシュからステータスをセットする
	private void setStatusApi()
	{
		// The cached model replaces any previous one; displayed and target values are set equal,
		// so nothing animates right after a load.
		_cache = UserInfoCache.getCacheUserInfoModel();

		// スタミナ
		_nowActionPoint = _actionPoint = _cache._actionPoint;
		_objStamina.value = ((float)_nowActionPoint / (float)_cache._actionPointMax);
		// Stamina can exceed its max; in that case the current value is wrapped in a colour tag.
		_objStaminaValue.text = creatColorChangeText(_nowActionPoint, _cache._actionPointMax);

		// バトルポイント
		_nowBattlePoint = _battlePoint = _cache._battlePoint;
		_objBattlePoints.value = ((float)_nowBattlePoint / (float)_cache._battlePointMax);
		_objBattlePointsValue.text = creatColorChangeText(_nowBattlePoint, _cache._battlePointMax);

		// 経験値
		_nowExpPoint = _expPoint = _cache._exp;
		_objExpLevel.text = _cache._level.ToString();
		expReflection();

		// 所有金額
		_MoneyPoint = _cache._money;

		// 有償石の数
		_PaidItemsPoint = _cache._wallet;

		// 経過時間あり用の値初期化
		_accumulationActionPoint = -1;
		// Resetting to -1 makes the next recovery check set a fresh baseline instead of adding
		// intervals counted before this load.
		_accumulationBatllePoint = -1;
	}

	#endregion // update

	// 経験値の反映させる
	private void expReflection()
	{
		// A _nextExp of 0 or less is shown as "0/0" with a full bar. Otherwise, e.g. level range
		// 100 to 250 with 160 experience gives "60/150" and a bar of 0.4.
		if (_cache._nextExp > 0)
		{
			_objExpValue.text = (_nowExpPoint - _cache._levelExp).ToString() + "/" + (_cache._nextExp - _cache._levelExp).ToString();
			_objExp.value = (float)(_nowExpPoint - _cache._levelExp) / (float)(_cache._nextExp - _cache._levelExp);
		}
		else 
		{
			_objExpValue.text = "0/0";
			_objExp.value = 1.0f;
		}
	}

	// スタミナの回復で累積して増加したポイント
	private int getNowAccumulationActionPoint()
	{
		if (_cache != null && _cache._actionTime != null) 
		{
			// The cast truncates the elapsed seconds before integer division by the interval.
			// Returns -1 when there is no cache or timestamp.
			return (int)(System.DateTime.Now - _cache._actionTime.Value).TotalSeconds / STAMINA_INTERVAL_TIME;
		}
		return -1;
	}

	// バトルポイントの回復で累積して増加したポイント
	private int getNowAccumulationBattlePoint()
	{
		if (_cache != null && _cache._battleTime != null) 
		{
			return (int)(System.DateTime.Now - _cache._battleTime.Value).TotalSeconds / BP_INTERVAL_TIME;
		}
		return -1;
	}

	// 現在の時刻と回復時間からあと時間を取得
	private string getNowTimeString(DateTime time, int nowPoint, int maxPoint, bool _isStamina)
	{
		// Elapsed time is measured against local DateTime.Now.
		System.TimeSpan timeSpan = System.DateTime.Now - time;
		string nowTimeString = string.Empty;
		int INTERVAL_TIME;
		if (_isStamina) {
			INTERVAL_TIME = STAMINA_INTERVAL_TIME;
		} else {
			INTERVAL_TIME = BP_INTERVAL_TIME;
		}

		// Example for stamina, 400 seconds elapsed: 400 % 180 = 40, and round((1 - 40/180) * 180)
		// = 140 gives "2:20". When the remainder is 0, it shows "3:00".
		if (isMaxPoint(nowPoint, maxPoint))
		{
			nowTimeString = "MAX";
		}
		else 
		{
			// 経過時間を回復時間で割った余り
			int addSecond = (int)timeSpan.TotalSeconds % INTERVAL_TIME;

			// 回復時間 - 上記の値
			int fillSecond = Mathf.RoundToInt(((1f - ((float)addSecond / (float)INTERVAL_TIME)) * INTERVAL_TIME));

			// String的な表示を行う
			nowTimeString = string.Empty
				+ (fillSecond / 60).ToString()
				+ ":"
				+ (fillSecond % 60).ToString("00");
		}
		return nowTimeString;
	}

	// 最大値かどうか
	private bool isMaxPoint(int nowPoint, int maxPoint)
	{
		// Values at or above the max both count as full.
		if (nowPoint >= maxPoint)
		{
			return true;
		}
		return false;
	}

	// 最大値超えていたら、色変更しようね
	private string creatColorChangeText(int nowPoint, int maxPoint)
	{
		string result;
		if (nowPoint <= maxPoint)
		{
			result = nowPoint.ToString() + "/" + maxPoint.ToString();
		}
		else
		{
			// Uses Unity rich-text colour markup on the current value only; maxPoint stays
			// uncoloured.
			result = "<color='" + Defs.FONT_COLOR_CODE_POINT_MAX_OVER + "'>" + nowPoint.ToString() + "</color>/" + maxPoint.ToString();
		}
		return result;
	}
	#endregion // method
}
