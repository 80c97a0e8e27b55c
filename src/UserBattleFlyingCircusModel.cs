/*
 * Holds the state of one aerial race duel between the player's card and the enemy card: which side
 * is in front, live and committed points, the buoy count, the animation state, and which skill
 * timings have fired or expired. Battle checks are handed to _calculation with the front/back or
 * player/enemy models as arguments. The dogfight checks record their side in _getPointPlayer, so
 * the next add-point call credits that side. determinedPoint commits the live points and buoy
 * count. Serialize saves only those committed values, and DeSerialize restores them into both the
 * live and committed fields, so resuming returns the duel to the last commit.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class UserBattleFlyingCircusModel : Model {
	/// <summary>プレイヤー識別タイプ</summary>
	public enum PlayerType{
		///<summary>直接操作プレイヤー</summary>
		USER = 1,
		///<summary>敵AI/CPU</summary>
		ENEMY = 2,
	};
	/// <summary>空戦の戦略タイプ</summary>
	public enum StrategyType{
		///<summary>ドッグファイト</summary>
		DOGFIGHT = 1,
		///<summary>ブイタッチ</summary>
		BUOY_TOUCH = 2,
	};

	public UserBattleAnimCardModel _playerModel;
	public UserBattleAnimCardModel _enemyModel;
	/// <summary>
	/// Side credited by the next addPointBuoyTouch or addPointDogfight call. The dogfight
	/// calculations set it, and any value other than USER, including null, credits the enemy.
	/// </summary>
	public PlayerType? _getPointPlayer;
	/// <summary>
	/// Starts at 1 and grows by one on each isAddPointBuoyTouch; setAroundPlayers uses it to choose
	/// map positions.
	/// </summary>
	public int _buoyCount = 1;
	public UserBattleAnimCardModel _supportModel;
	public bool _isFriend;
	/// <summary>
	/// Front and back references are never serialized; after a restore, setFrontAndBackPlayer
	/// rebuilds them from _isFrontPlayer.
	/// </summary>
	public UserBattleAnimCardModel _frontPlayer;
	public UserBattleAnimCardModel _backPlayer;
	public UserBattleAnimCalculation _calculation;
	public UserBattleAnimState _state;
	public UserBattleAnimMap.MapPosition _playerMapPosition;
	public UserBattleAnimMap.MapPosition _enemyMapPosition;
	/// <summary>
	/// When true, the back player is credited at the next buoy touch, and setAroundPlayers gives
	/// the front side the map position requested with true; isAddPointBuoyTouch clears it.
	/// </summary>
	public bool _isShortcut;
	/// <summary>
	/// Null means no front side has been recorded. Serialize omits the key while it is null, and
	/// DeSerialize turns a missing key back into null.
	/// </summary>
	public PlayerType? _isFrontPlayer;
	public StrategyType?	_isDogFight;
	public int _playerPoint;
	public int _enemyPoint;
	public bool _isDetermined;
	/// <summary>
	/// Committed copies of the points and buoy count, written by determinedPoint and DeSerialize;
	/// Serialize saves these instead of the live values.
	/// </summary>
	public int _determinedPlayerPoint;
	public int _determinedEnemyPoint;
	public int _determinedBuoyCount = 1;
	public bool _isSuccess;
	public bool _isSupport;
	/// <summary>指定タイミングスキルが実行されたか判定するリスト</summary>
	private List<DefsSkill.ExecuteTimingType> _isExecuteList;
	/// <summary>スキルが失効されたか判定するリスト</summary>
	private List<DefsSkill.LossEffectTimingType> _isLossEffectTimingList;
	/// <summary>プレイヤー選択カード</summary>
	public int _playerDeckNumber { get; private set; }
	/// <summary>敵選択カード</summary>
	public int _enemyDeckNumber { get; private set; }

	/// <summary>
	/// Every key is optional. A missing deck number keeps its current value and only logs; missing
	/// points default to 0, the buoy count to 1, the flags to false, the state to None and the
	/// timing lists to empty.
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> jsonObj){
		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_SELECT_CARD)) {
			_playerDeckNumber = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_SELECT_CARD);
		} else {
			Lg.d("プレイヤーカード情報がありません。");
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_SELECT_CARD)) {
			_enemyDeckNumber = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_SELECT_CARD);
		} else {
			Lg.d("エネミーカード情報がありません。");
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.IS_FRONT_PLAYER)) {
			int isFrontPlayer = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.IS_FRONT_PLAYER);
			// Stored as the enum's integer, e.g. 2 restores ENEMY; the cast does not check that
			// the integer is a defined member.
			_isFrontPlayer = (PlayerType)isFrontPlayer;
		} else {
			_isFrontPlayer = null;
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.IS_SHORTCUT)) {
			_isShortcut = JsonObject.GetBooleanForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.IS_SHORTCUT);
		} else {
			_isShortcut = false;
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.IS_DOGFIGHT)) {
			int isDogFight = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.IS_DOGFIGHT);
			_isDogFight = (StrategyType)isDogFight;
		} else {
			_isDogFight = null;
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_POINT)) {
			_playerPoint = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_POINT);
			// Live and committed points start out equal, so nothing is pending right after a
			// restore.
			_determinedPlayerPoint = _playerPoint;
		} else {
			_playerPoint = 0;
			_determinedPlayerPoint = _playerPoint;
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_POINT)) {
			_enemyPoint = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_POINT);
			_determinedEnemyPoint = _enemyPoint;
		} else {
			_enemyPoint = 0;
			_determinedEnemyPoint = _enemyPoint;
		}

		if (jsonObj.ContainsKey(DefsJsonKey.UserBattle.FlyingCircusModel.BUOY_COUNT)) {
			_buoyCount = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.BUOY_COUNT);
			_determinedBuoyCount = _buoyCount;
		} else {
			_buoyCount = 1;
			_determinedBuoyCount = _buoyCount;
		}

		if (jsonObj.ContainsKey (DefsJsonKey.UserBattle.FlyingCircusModel.IS_SUCCESS)) {
			_isSuccess = JsonObject.GetBooleanForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.IS_SUCCESS);
		} else {
			_isSuccess = false;
		}

		if (jsonObj.ContainsKey (DefsJsonKey.UserBattle.FlyingCircusModel.USERBATTLE_ANIM_STATE)) {
			int state = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.USERBATTLE_ANIM_STATE);
			_state = (UserBattleAnimState)state;
		} else {
			_state = UserBattleAnimState.None;
		}

		if (jsonObj.ContainsKey (DefsJsonKey.UserBattle.FlyingCircusModel.EXECUTE_TIMING_LIST)) {
			List<int> executeList = JsonObject.GetListIntegerJsonDicForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.EXECUTE_TIMING_LIST);
			_isExecuteList = new List<DefsSkill.ExecuteTimingType>();
			// Saved integers are cast back to timing enums in their saved order, duplicates
			// included.
			foreach (int execute in executeList) {
				_isExecuteList.Add((DefsSkill.ExecuteTimingType)execute);
			}
		} else {
			_isExecuteList = new List<DefsSkill.ExecuteTimingType>();
		}

		if (jsonObj.ContainsKey (DefsJsonKey.UserBattle.FlyingCircusModel.LOSS_EFFECT_TIMING_LIST)) {
			List<int> lossEffectList = JsonObject.GetListIntegerJsonDicForKey (jsonObj, DefsJsonKey.UserBattle.FlyingCircusModel.LOSS_EFFECT_TIMING_LIST);
			_isLossEffectTimingList = new List<DefsSkill.LossEffectTimingType>();
			foreach (int lossEffect in lossEffectList) {
				_isLossEffectTimingList.Add((DefsSkill.LossEffectTimingType)lossEffect);
			}
		} else {
			_isLossEffectTimingList = new List<DefsSkill.LossEffectTimingType>();
		}
	}

	/// <summary>
	/// 特定のタイミングに効果を発動する
	/// </summary>
	public bool confirmationExecutedSkill(DefsSkill.ExecuteTimingType type){
		// Linear membership test; returns false for a timing that was never recorded.
		foreach (DefsSkill.ExecuteTimingType executeTiming in _isExecuteList) {
			if (executeTiming == type) {
				return true;
			}
		}
		return false;
	}

	public void setConfirmationExecutedSkill(DefsSkill.ExecuteTimingType type){
		// Appends without checking for an existing entry. Duplicates do not change membership
		// checks, but each one is saved.
		_isExecuteList.Add(type);
	}

	/// <summary>
	/// 特定のタイミングに効果を失効する
	/// </summary>
	public bool confirmationLostSkill(DefsSkill.LossEffectTimingType type){
		foreach (DefsSkill.LossEffectTimingType executeTiming in _isLossEffectTimingList) {
			if (executeTiming == type) {
				return true;
			}
		}
		return false;
	}

	public void setConfirmationLostSkill(DefsSkill.LossEffectTimingType type){
		// Kept apart from determinedPoint, which fires the loss effect but never adds to this
		// list.
		_isLossEffectTimingList.Add(type);
	}

	/// <summary>
	/// ブイを取ったときの入れ替えの管理
	/// </summary>
	/// <returns>取得に成功したプレイヤー</returns>
	public PlayerType isAddPointBuoyTouch(){
		// With a pending shortcut the back player counts as the one reaching the buoy, e.g. enemy
		// in front with _isShortcut true credits USER, and the buoy count goes from 1 to 2.
		UserBattleAnimCardModel currentFrontPlayer = _isShortcut == false ? _frontPlayer : _backPlayer;
		// ブイのショートカットを済ませたのでリセット
		this._isShortcut = false;
		// ブイ回数を増やす
		_buoyCount++;
		// Sides are told apart by Equals against _playerModel, so _frontPlayer and _backPlayer
		// must already be set.
		return currentFrontPlayer.Equals(_playerModel)  ? PlayerType.USER : PlayerType.ENEMY;
	}

	/// <summary>
	/// 各プレイヤーにポイントをブイタッチにより加算
	/// </summary>
	public void addPointBuoyTouch(){
		// Only an explicit USER credits the player. Null falls to the else branch and credits the
		// enemy, so _getPointPlayer must be set first.
		if (_getPointPlayer == PlayerType.USER && _getPointPlayer != null) {
			_playerPoint++;
		} else {
			_enemyPoint++;
		}
	}

	/// <summary>
	/// 各プレイヤーにポイントをドッグファイトにより加算
	/// </summary>
	public void addPointDogfight(){
		// Same crediting rule as addPointBuoyTouch: anything but USER goes to the enemy.
		if (_getPointPlayer == PlayerType.USER && _getPointPlayer != null) {
			_playerPoint++;
		} else {
			_enemyPoint++;
		}
	}
	/// <summary>
	/// frontPlayer目線で空戦の結果の計算を行う
	/// </summary>
	public int calculationFrontDogfight(){
		// True only in StrategyPhaseFly or StrategyPhaseBattle; it is passed to the calculation
		// unchanged.
		bool isUserBuoyTouch = _state == UserBattleAnimState.StrategyPhaseFly || _state == UserBattleAnimState.StrategyPhaseBattle ? true : false;
		// 判定処理
		// 誰の回避処理かわかるように_getPointPlayerに仕込む
		_getPointPlayer = _frontPlayer.Equals(_playerModel)  ? PlayerType.USER : PlayerType.ENEMY;
		// _getPointPlayer has just been set to the front side, so any point the caller adds next
		// goes to that side.
		return _calculation.calculationDogfight(isUserBuoyTouch, _frontPlayer, _backPlayer);
	}
	/// <summary>
	/// backPlayer目線で空戦の結果の計算を行う
	/// </summary>
	public int calculationBackDogfight(){
		bool isUserBuoyTouch = _state == UserBattleAnimState.StrategyPhaseFly || _state == UserBattleAnimState.StrategyPhaseBattle ? true : false;
		// 判定処理
		// 誰の回避処理かわかるように_getPointPlayerに仕込む
		this._getPointPlayer = _backPlayer.Equals(_playerModel)  ? PlayerType.USER : PlayerType.ENEMY;
		// Mirror of calculationFrontDogfight: the back player becomes the first model argument and
		// the side recorded for the next point.
		return _calculation.calculationDogfight(isUserBuoyTouch, _backPlayer, _frontPlayer);
	}

	/// <summary>
	/// ここまでの空戦の結果の計算
	/// </summary>
	private void addPointDogFight(bool isPlayer, int point){
		// Adds any point amount, not just one: to the player when isPlayer is true, otherwise to
		// the enemy.
		if (isPlayer) {
			_playerPoint = _playerPoint + point;
		} else {
			_enemyPoint = _enemyPoint + point;
		}
	}

	/// <summary>
	/// フロントとバックのプレイヤーを設定し、対戦カードの詳細を取得
	/// </summary>
	public void setFrontAndBackPlayer(){

		// Needs _playerModel and _enemyModel to be set; with no front side recorded, both
		// references become null.
		if (_isFrontPlayer != null) {
			_frontPlayer = _isFrontPlayer == PlayerType.USER ? _playerModel : _enemyModel;
			_backPlayer = _isFrontPlayer == PlayerType.USER ? _enemyModel : _playerModel;
		} else {
			_frontPlayer = null;
			_backPlayer = null;
		}
	}

	/// <summary>
	/// バトル開始時のフロントプレイヤーとバックプレイヤーを設定し、
	/// ブイタッチによる暗転処理を計算
	/// </summary>
	public void setAroundPlayers(UserBattleAnimCardModel frontPlayer, UserBattleAnimCardModel backPlayer ,bool isSkip , bool isShortcut = false){
		this._frontPlayer = frontPlayer;
		this._backPlayer = backPlayer;
		// The front side is found by comparing with _playerModel, so passing the enemy model as
		// frontPlayer records ENEMY.
		this._isFrontPlayer = _frontPlayer.Equals(_playerModel) ? PlayerType.USER : PlayerType.ENEMY;
		this._isShortcut = isShortcut;

		// ブイタッチによる暗転処理を計算
		if (_isShortcut) {
			// フロントプレイヤーが自分の時
			if (_isFrontPlayer == PlayerType.USER && _isFrontPlayer != null) {
				// With a shortcut, the front side's position is requested with true and the other
				// side's with false, both for the current _buoyCount.
				this._playerMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, true);
				this._enemyMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, false);
			} else {
				// フロントプレイヤーが敵の時
				this._playerMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, false);
				this._enemyMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, true);
			}
		} else {
			// Without a shortcut, both sides get the same position call.
			this._playerMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, false);
			this._enemyMapPosition = UserBattleAnimMap.getMapPosition (_buoyCount, false);
		}

		// スキップしていなかったら
		if(!isSkip){
			// 座標の変更
			UserBattleAnimMap.Instance.setMapPosition(_playerMapPosition, _enemyMapPosition);
		}
	}

	/// <summary>
	/// プレイヤーのエレメント判定
	/// </summary>
	/// <returns><c>true</c>, if equal element was ised, <c>false</c> otherwise.</returns>
	public bool isEqualElement(){
		return _calculation.isEqualElement(_playerModel, _enemyModel);
	}
	/// <summary>
	/// プレイヤーのスピード判定
	/// </summary>
	/// <returns><c>true</c>, if comparison speed player was ised, <c>false</c> otherwise.</returns>
	public bool isComparisonSpeedPlayer(){
		// Only the player model is passed; what it is compared against is decided inside
		// _calculation.
		return _calculation.isComparisonSpeedPlayer(_playerModel);
	}
	/// <summary>
	/// 空戦戦略の決定
	/// </summary>
	public bool decisionDogfight(){
		return _calculation.decisionDogfight(_frontPlayer, _backPlayer);
	}

	/// <summary>
	/// ブイタッチで回避成功かどうかを判定する用(フロントプレイヤーが回避に成功しているかどうか)
	/// </summary>
	/// <returns><c>true</c>, if calculation evade was ised, <c>false</c> otherwise.</returns>
	public bool isCalculationEvade(){
		return _calculation.isCalculationEvade(_frontPlayer, _backPlayer);
	}
	/// <summary>
	/// プレイヤーのスピードが上かどうか
	/// </summary>
	public bool isCalculationSpeed(){
		return _calculation.isCalculationSpeed(_playerModel, _enemyModel);
	}
	/// <summary>
	/// ドッグファイトの勝敗のための、プレイヤーと敵の算出アタック値の計算
	/// </summary>
	public bool isCalculationAttack(){
		return _calculation.isCalculationAttack(_playerModel, _enemyModel);
	}


	/// <summary>
	/// 戦略が発動したか
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="executeTiming">Execute timing.</param>
	public bool isEmergenceSkill(PlayerType type ,DefsSkill.ExecuteTimingType executeTiming){
		// Any type other than USER checks the enemy model.
		if (type == PlayerType.USER) {
			return _calculation.isEmergenceSkill(_playerModel, executeTiming);
		} else {
			return _calculation.isEmergenceSkill(_enemyModel, executeTiming);
		}
	}

	/// <summary>
	/// ポイントのお片づけをし、ユーザーバトルスキルの失効エフェクトを発動
	/// </summary>
	public void determinedPoint(UserBattleAnimState next, UserBattleSkillManager skillManager, DefsSkill.LossEffectTimingType type){
		// Commits the live points and buoy count, together with the next state, as the values
		// Serialize will save; a None loss timing leaves the skill manager untouched.
		this._state = next;
		this._determinedPlayerPoint = this._playerPoint;
		this._determinedEnemyPoint = this._enemyPoint;
		this._determinedBuoyCount = this._buoyCount;
		if(type != DefsSkill.LossEffectTimingType.None){
			skillManager.lossEffect(type);
		}

	}

	/// <summary>
	/// 復帰用データの作成
	/// </summary>
	public override Dictionary<string, object> Serialize(){

		// Enums are written as integers, the form DeSerialize reads back.
		List<int> timingExecuteList = new List<int>();
		foreach (DefsSkill.ExecuteTimingType executeTiming in _isExecuteList) {
			timingExecuteList.Add((int)executeTiming);
		}

		List<int> timingLossList = new List<int>();
		foreach (DefsSkill.LossEffectTimingType timingLoss in _isLossEffectTimingList) {
			timingLossList.Add((int)timingLoss);
		}

		Dictionary<string, object> serializeData = new Dictionary<string, object>{
			{DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_SELECT_CARD, _playerDeckNumber},
			{DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_SELECT_CARD, _enemyDeckNumber},
			{DefsJsonKey.UserBattle.FlyingCircusModel.IS_SHORTCUT, _isShortcut},
			{DefsJsonKey.UserBattle.FlyingCircusModel.PLAYER_POINT, _determinedPlayerPoint},
			{DefsJsonKey.UserBattle.FlyingCircusModel.ENEMY_POINT, _determinedEnemyPoint},
			{DefsJsonKey.UserBattle.FlyingCircusModel.BUOY_COUNT, _determinedBuoyCount},
			{DefsJsonKey.UserBattle.FlyingCircusModel.IS_SUCCESS, _isSuccess},
			{DefsJsonKey.UserBattle.FlyingCircusModel.USERBATTLE_ANIM_STATE, (int)_state},
			{DefsJsonKey.UserBattle.FlyingCircusModel.EXECUTE_TIMING_LIST, timingExecuteList},
			{DefsJsonKey.UserBattle.FlyingCircusModel.LOSS_EFFECT_TIMING_LIST, timingLossList}
		};

		// Nullable fields are written only when set, which matches DeSerialize's null default for
		// a missing key.
		if (_isDogFight != null) {
			serializeData.Add (DefsJsonKey.UserBattle.FlyingCircusModel.IS_DOGFIGHT, (int)_isDogFight);
		}

		if (_isFrontPlayer != null) {
			serializeData.Add (DefsJsonKey.UserBattle.FlyingCircusModel.IS_FRONT_PLAYER, (int)_isFrontPlayer);
		}

		return serializeData;
	}
}
