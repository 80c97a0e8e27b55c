/*
 * Holds the state of one flight-training run and drives it. RequestGameData fetches the player's
 * card, equipment, skills and stage settings from the server and applies them. Initialize builds
 * the flag set and the PlayerModel and ObstacleModel children, and SetupStage resets distance,
 * time, bonus and score for a new run. During play the caller feeds frame time into
 * UpdateTimeLimit, UpdateBonusTime and UpdatePointUpTime, while SetGameStatus switches the
 * GameFlags that gate obstacle generation, the timer, player movement and input. Changes reach
 * listeners through lazily created UniRx subjects, and Initialize must run before everything else
 * because the flags, distance property and child models are created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using Torrenia.Fc.Master;

namespace Torrenia.Fc.FlappyCircus {
    /// <summary>
    /// モデルクラス
    /// </summary>
    public class FlightTrainingModel : Extensions.LifetimeDisposable {
        /// <summary>
        /// Shape of the stage settings inside the server response; SetStageMasterFromResponse
        /// copies each value into StageEditParams.
        /// </summary>
        private class StageMasterResponse {
            /// <summary>ステージの制限時間</summary>
            public int time_limit { get; private set; }
            /// <summary>ナビゲーションポップアップを開く回数</summary>
            public int navigation_count { get; private set; }
            /// <summary>障害物の発生距離の最小値</summary>
            public float distance_min { get; private set; }
            /// <summary>障害物の発生距離の最大値</summary>
            public float distance_max { get; private set; }
            /// <summary>障害物の発生距離を更新する回数</summary>
            public int distance_update_count { get; private set; }
            /// <summary>障害物の発生距離の更新値</summary>
            public float distance_update_value { get; private set; }
            /// <summary>障害物の間隔の最小値</summary>
            public float crevice_min { get; private set; }
            /// <summary>障害物の間隔の最大値</summary>
            public float crevice_max { get; private set; }
            /// <summary>障害物の間隔を更新する回数</summary>
            public int crevice_update_count { get; private set; }
            /// <summary>障害物の間隔の更新値</summary>
            public float crevice_update_value { get; private set; }
            /// <summary>障害物の高低差の最小値</summary>
            public float height_diff_min { get; private set; }
            /// <summary>障害物の高低差の最大値</summary>
            public float height_diff_max { get; private set; }
            /// <summary>障害物の高低差を更新する回数</summary>
            public int height_update_count { get; private set; }
            /// <summary>障害物の高低差の更新値</summary>
            public float height_update_value { get; private set; }
        }

        /// <summary>
        /// Shape of the "event" object returned by the game-data request; RequestGameData turns it
        /// into the player's character, the stage settings, the score and bonus tables and the
        /// stage bundle URL.
        /// </summary>
        private class GameDataResponse {
            /// <summary>ゲーム履歴テーブルのキー</summary>
            public int game_id { get; private set; }
            /// <summary>ユーザーカードデータ</summary>
            public UserCardData.Response user_card { get; private set; }
            /// <summary>ユーザー装備データ</summary>
            public UserEquipmentData.Response user_equipment { get; private set; }
            /// <summary>スキルアクションマスタ</summary>
            public UserSkillActionData.Response[] skill_action_master { get; private set; }
            /// <summary>特定カード最終能力値倍率</summary>
            public GetSpCardIdList.Response[] sp_card_id_list { get; private set; }
            /// <summary>属性別最終能力値倍率</summary>
            public GetSpElementList.Response[] sp_element_list { get; private set; }
            /// <summary>ステージの設定値</summary>
            public StageMasterResponse stage_master { get; private set; }
            /// <summary>ステージのアセットバンドル</summary>
            public string game_asset { get; private set; }
            /// <summary>スコアの基準値</summary>
            public int[] score_val { get; private set; }
            /// <summary>ボーナスの判定値</summary>
            public float[] bonus_val { get; private set; }
        }

        /// <summary>
        /// Created in Initialize and rewritten by the status methods at the end of the class; other
        /// models read it through CurrentFlags.
        /// </summary>
        private GameFlags currentFlags = null;

        private FloatReactiveProperty totalDistance = null;

        private GameStatus currentStatus = GameStatus.None;

        /// <summary>
        /// Time played so far and time left, changed in UpdateTimeLimit; SetupStage resets
        /// timeLimit but not playTime, and SaveResultData copies playTime out.
        /// </summary>
        private global::Modules.SealdValue.SealdValue<float> playTime = new global::Modules.SealdValue.SealdValue<float>(0f);
        private global::Modules.SealdValue.SealdValue<float> timeLimit = new global::Modules.SealdValue.SealdValue<float>(0f);

        /// <summary>
        /// Remaining bonus time, where any value above zero means IsBonusTime is true; bonusTime is
        /// the full length set in SetupStage and bonusValue is the gauge, kept within [0,
        /// max_bonus_value].
        /// </summary>
        private global::Modules.SealdValue.SealdValue<float> currentBonusTime = new global::Modules.SealdValue.SealdValue<float>(0f);
        private global::Modules.SealdValue.SealdValue<float> bonusTime = new global::Modules.SealdValue.SealdValue<float>(0f);
        private global::Modules.SealdValue.SealdValue<float> bonusValue = new global::Modules.SealdValue.SealdValue<float>(0f);

        private global::Modules.SealdValue.SealdValue<int> scoreValue = new global::Modules.SealdValue.SealdValue<int>(0);

        /// <summary>
        /// Remaining point-up time; any value above zero makes IsPointUpTime true.
        /// </summary>
        private global::Modules.SealdValue.SealdValue<float> pointUpTime = new global::Modules.SealdValue.SealdValue<float>(0f);

        private Vector2 flightAreaSize = Vector2.zero;

        /// <summary>
        /// Each subject is created on the first call to its matching As-Observable method; while
        /// one is still null, the notification it would carry is skipped.
        /// </summary>
        private Subject<Unit> onSetupStage = null;
        private Subject<GameStatus> onChangeGameStatus = null;
        private Subject<float> onUpdateTime = null;
        private Subject<bool> onChangeBonusState = null;
        private Subject<float> onUpdateBonusValue = null;
        private Subject<int> onUpdateScoreValue = null;
        private Subject<bool> onChangePauseState = null;
        private Subject<float> onUpdatePointUpTime = null;
        private Subject<bool> onChangePointUpState = null;

        /// <summary>
        /// Status that was current when Pause was requested, kept until the next Resume.
        /// </summary>
        private GameStatus? pausedStatus = null;

        public FlightTrainingModel() {}

        /// <summary>
        /// Returns an observable that runs the API coroutine and then applies the response in the
        /// Do step, so nothing is applied until it is subscribed to. Initialize must have run
        /// first, because the Do step uses Player and StageEditParams.
        /// </summary>
        public IObservable<Unit> RequestGameData(int userCardId, int userEquipmentId = 0) {
            ApiResult result = null;

            // tran_id takes the current frame count, so calls made in different frames send
            // different values.
            var param = new Dictionary<string, object>() {
                { "event_id" , CacheInstance.eventId },
                { "tran_id" , Time.frameCount },
                { "user_card_id" , userCardId },
                { "user_equipment_id" , userEquipmentId },
            };

            // The callback stores the result for the Do step below, which runs after the coroutine
            // has completed.
            var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.FLAPPY_SET_GAME_DATA, (res) => { result = res; }, param);

            return Observable.FromCoroutine(() => api)
                .Do(_ => {
                    // レスポンス取得
                    var response = result.getResult<GameDataResponse>("event");

                    // 取得したゲームIDを設定
                    CacheInstance.gameId = response.game_id;

                    // キャラクター
                    var card = new UserCardData(response.user_card);

                    // 属性別最終能力値倍率
                    var multiplyRate = 1f;
                    // The multiplier starts at 1. It adds the rate of the first element entry that
                    // matches the card's element, then the rate of the first id entry that matches
                    // the card id. For example, an element rate of 0.2 and a card rate of 0.5 give
                    // 1.7.
                    if (response.sp_element_list.Count() > 0) {
                        var cardData = CardMaster.GetMasterByCardId(card.CardId);
                        var elementList = response.sp_element_list.Select(x => new GetSpElementList(x));
                        foreach (var element in elementList) {
                            if (element.Element == cardData.Element) {
                                multiplyRate += element.Rate;
                                break;
                            }
                        }
                    }

                    // 特定カード最終能力値倍率
                    if (response.sp_card_id_list.Count() > 0) {
                        var idList = response.sp_card_id_list.Select(x => new GetSpCardIdList(x));
                        foreach (var id in idList) {
                            if (id.ID == card.CardId) {
                                multiplyRate += id.Rate;
                                break;
                            }
                        }
                    }
                    // Applied once, after both lists have been checked and before equipment and
                    // skills change the card.
                    card.BuildParamMultiplyRate(multiplyRate);

                    // 装備
                    if (response.user_equipment.user_equipment_id != 0) {
                        // Reached only when the equipment id is not 0; the request sends 0 when no
                        // equipment is passed.
                        var equipment = new UserEquipmentData(response.user_equipment);
                        card.BuildParamAddEquipment(equipment);
                    }

                    // スキルの効果
                    if (response.skill_action_master.Count() > 0) {
                        // Skills run in response order, and each one receives the card returned by
                        // the previous one.
                        var skills = response.skill_action_master.Select(x => new UserSkillActionData(x));
                        foreach (var skill in skills) {
                            card = skill.ExecuteUnitSkill(card);
                        }
                    }

                    // キャラクター情報をプレイヤーにセット
                    Player.SetCharacter(card);

                    // ステージの設定値をセット
                    SetStageMasterFromResponse(response.stage_master);

                    // スコア基準値
                    this.ScoreValues = response.score_val;

                    // ボーナスの判定値
                    this.BonusValues = response.bonus_val;

                    // ステージバンドルURL
                    this.StageAssetBundleUrl = response.game_asset;
                })
                .AsUnitObservable();
        }

        /// <summary>
        /// 取得したデータをセットする
        /// </summary>
        private void SetStageMasterFromResponse(StageMasterResponse response) {
            // In edit mode the locally set stage parameters are kept and the server values are
            // ignored.
            if (this.StageEditParams.IsEditMode) return;

            this.StageEditParams.time_limit = response.time_limit;
            this.StageEditParams.navigation_count = response.navigation_count;

            // ObstacleModel reads these obstacle values when the stage is set up.
            this.StageEditParams.obstacle.distance_min = response.distance_min;
            this.StageEditParams.obstacle.distance_max = response.distance_max;
            this.StageEditParams.obstacle.distance_update_count = response.distance_update_count;
            this.StageEditParams.obstacle.distance_update_value = response.distance_update_value;

            this.StageEditParams.obstacle.crevice_min = response.crevice_min;
            this.StageEditParams.obstacle.crevice_max = response.crevice_max;
            this.StageEditParams.obstacle.crevice_update_count = response.crevice_update_count;
            this.StageEditParams.obstacle.crevice_update_value = response.crevice_update_value;

            this.StageEditParams.obstacle.height_diff_min = response.height_diff_min;
            this.StageEditParams.obstacle.height_diff_max = response.height_diff_max;
            this.StageEditParams.obstacle.height_update_count = response.height_update_count;
            this.StageEditParams.obstacle.height_update_value = response.height_update_value;
        }

        /// <summary>
        /// 強制ポーズ状態
        /// </summary>
        public bool IsForcePause { get; private set; }

        /// <summary>
        /// 現在のゲーム状態
        /// </summary>
        public GameStatus CurrentStatus {
            get {
                return this.currentStatus;
            }
        }

        /// <summary>
        /// 現在のゲームフラグ
        /// </summary>
        public GameFlags CurrentFlags {
            get {
                return this.currentFlags;
            }
        }

        /// <summary>
        /// プレイヤーモデル
        /// </summary>
        public PlayerModel Player { get; private set; }

        /// <summary>
        /// 障害物モデル
        /// </summary>
        public ObstacleModel Obstacle { get; private set; }

        /// <summary>
        /// フライトエリアの矩形情報
        /// </summary>
        public Extensions.Rectangle2D FlightAreaRect { get; private set; }

        /// <summary>
        /// 現在の合計距離
        /// </summary>
        public FloatReactiveProperty TotalDistance {
            get {
                return this.totalDistance;
            }
        }

        /// <summary>
        /// 現在の制限時間
        /// </summary>
        public float TimeLimit {
            get {
                return this.timeLimit.Value;
            }
        }

        /// <summary>
        /// 現在のボーナスタイム判定状態
        /// </summary>
        public bool IsBonusTime {
            get {
                return 0f < this.currentBonusTime.Value;
            }
        }

        /// <summary>
        /// 現在のボーナス値
        /// </summary>
        public float BonusValue {
            get {
                return this.bonusValue.Value;
            }
        }

        /// <summary>
        /// 現在のスコア値
        /// </summary>
        public int ScoreValue {
            get {
                return this.scoreValue.Value;
            }
        }

        /// <summary>
        /// 現在のポイントアップ状態
        /// </summary>
        public bool IsPointUpTime {
            get {
                return 0f < this.pointUpTime.Value;
            }
        }

        /// <summary>
        /// ゲーム調整パラメータ
        /// </summary>
        public GameEditParams GameEditParams { get; private set; }

        /// <summary>
        /// プレイヤー調整パラメータ
        /// </summary>
        public PlayerEditParams PlayerEditParams { get; private set; }

        /// <summary>
        /// ステージ調整パラメータ
        /// </summary>
        public StageEditParams StageEditParams { get; private set; }

        /// <summary>
        /// スコア基準値
        /// </summary>
        public int[] ScoreValues { get; private set; }

        /// <summary>
        /// ボーナスの判定値
        /// </summary>
        public float[] BonusValues { get; private set; }

        /// <summary>
        /// ステージバンドルURL
        /// </summary>
        public string StageAssetBundleUrl { get; private set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(GameEditParams gameEditParams, PlayerEditParams playerEditParams, StageEditParams stageEditParams) {
            // Replaces the distance property and the flags with fresh objects, so subscriptions
            // made to an earlier TotalDistance see none of the later values.
            this.IsForcePause = false;
            this.totalDistance = new FloatReactiveProperty(0f);
            this.currentFlags = new GameFlags();

            this.GameEditParams = gameEditParams;
            this.PlayerEditParams = playerEditParams;
            this.StageEditParams = stageEditParams;

            // Each child model is given this model in its Initialize; ObstacleModel subscribes
            // there to stage setup and status changes, which also creates those two subjects.
            this.Player = new PlayerModel();
            this.Player.Initialize(this);

            this.Obstacle = new ObstacleModel();
            this.Obstacle.Initialize(this);
        }

        /// <summary>
        /// Ignores None, runs the flag method for the new status, then stores the status and
        /// notifies listeners, so subscribers such as ObstacleModel already see the new flags. A
        /// status that has no case here, such as Resume, leaves the flags as they were.
        /// </summary>
        public void SetGameStatus(GameStatus status) {
            if (status == GameStatus.None) return;

            // A Resume that follows a Pause takes back the status saved when pausing and clears
            // the saved value.
            if (pausedStatus.HasValue && status == GameStatus.Resume) {
                currentStatus = pausedStatus.Value;
                pausedStatus = null;
            }
            switch (status) {
                case GameStatus.Tutorial:
                    Tutorial();
                    break;
                case GameStatus.ReadyForGame:
                    ReadyForGame();
                    break;
                case GameStatus.InGame:
                    InGame();
                    break;
                case GameStatus.Pause:
                    // Remembers the interrupted status before all flags are switched off.
                    pausedStatus = currentStatus;
                    Pause();
                    break;
                case GameStatus.GameOver:
                    GameOver();
                    break;
                case GameStatus.Retire:
                    Retire();
                    break;
                case GameStatus.Timeup:
                    Timeup();
                    break;
            }
            this.currentStatus = status;

            if (this.onChangeGameStatus != null) {
                this.onChangeGameStatus.OnNext(currentStatus);
            }
        }

        /// <summary>
        /// ステージを設定して準備
        /// </summary>
        public void SetupStage() {
            // Resets the run: distance to 0, time left from the stage's time_limit, full bonus
            // length from the game setting plus the card's bonus time (for example 5 + 2 = 7), an
            // empty bonus gauge and a score of zero.
            this.totalDistance.Value = 0f;
            this.timeLimit.Value = this.StageEditParams.time_limit;

            this.bonusTime.Value = this.GameEditParams.bonus_time + this.Player.CardUnitStatus.BonusTime;
            SetBonusValue(0f, true);
            SetScore(0);

            // Goes through UpdateTotalDistance, which changes nothing unless input is enabled; the
            // setup notification then makes ObstacleModel reset its obstacle parameters.
            UpdateTotalDistance(this.totalDistance.Value);
            if (onSetupStage != null) {
                onSetupStage.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// 結果データの保存
        /// </summary>
        public void SaveResultData() {
            // Copies the final distance and play time into CacheInstance so they can be used after
            // the run.
            CacheInstance.distance = this.totalDistance.Value;
            CacheInstance.play_time = this.playTime.Value;
        }

        /// <summary>
        /// フライトエリアの大きさの登録
        /// </summary>
        public void RegisterAreaSize(BoxCollider2D areaCollider) {
            // Only the collider size is kept; the rectangle is then rebuilt from the player's
            // position.
            this.flightAreaSize = areaCollider.size;

            this.UpdateFlightAreaRect();
        }

        /// <summary>
        /// フライトエリアの矩形情報を更新
        /// </summary>
        public void UpdateFlightAreaRect() {
            float xPos, yPos;

            // The area is shifted ahead of the player by 30% of its width and sits at the player's
            // start height; for example, a width of 20 and a player x of 5 give an x of 11.
            xPos = this.Player.Position.x + this.flightAreaSize.x * 0.3f;
            yPos = this.Player.StartPosition.y;

            this.FlightAreaRect = new Extensions.Rectangle2D(position: new Vector2(xPos, yPos), width: this.flightAreaSize.x, height: this.flightAreaSize.y);
        }

        /// <summary>
        /// Only re-sends the setup notification, so ObstacleModel resets its parameters while the
        /// distance, time, bonus and score held here keep their values.
        /// </summary>
        public void Retry() {
            if (this.onSetupStage != null) {
                this.onSetupStage.OnNext(Unit.Default);
            }
        }

#region "総移動距離"
        /// <summary>
        /// 総移動距離を更新する
        /// </summary>
        public void UpdateTotalDistance(float distance) {
            // Distance changes are dropped unless input is enabled, which among the status methods
            // here happens only in InGame.
            if (this.currentFlags.ControlEnable == false) return;

            this.totalDistance.Value = distance;
        }
#endregion

#region "制限時間"
        /// <summary>
        /// 制限時間を更新する
        /// </summary>
        public void UpdateTimeLimit(float deltaTime) {
            // Counts down only while the UpdateTimeLimit flag is set, and stops once the time has
            // gone below zero.
            if (this.currentFlags.UpdateTimeLimit == false) return;

            if (this.timeLimit.Value < 0f) return;

            this.playTime.Value += deltaTime;
            this.timeLimit.Value -= deltaTime;

            if (onUpdateTime != null) {
                onUpdateTime.OnNext(this.timeLimit.Value);
            }

            // Going below zero switches to Timeup, whose flags stop this countdown; for example,
            // 0.01 left with a step of 0.016 leaves -0.006 and ends the run.
            if (this.timeLimit.Value < 0f) {
                SetGameStatus(GameStatus.Timeup);
            }
        }
#endregion

#region "ボーナス"
        /// <summary>
        /// ボーナス値を更新する
        /// </summary>
        public void SetBonusValue(float value, bool force = false) {
            // The gauge is clamped to [0, max_bonus_value]; reaching the maximum starts bonus time
            // at its full length and tells listeners that bonus is on.
            this.bonusValue.Value = Mathf.Clamp(value, 0f, this.GameEditParams.max_bonus_value);
            if (this.GameEditParams.max_bonus_value <= this.bonusValue.Value) {
                this.currentBonusTime.Value = this.bonusTime.Value;
                if (onChangeBonusState != null) {
                    onChangeBonusState.OnNext(this.IsBonusTime);
                }
            }

            // The clamped gauge value is sent every time, whether or not bonus time started.
            if (onUpdateBonusValue != null) {
                onUpdateBonusValue.OnNext(this.bonusValue.Value);
            }
        }

        /// <summary>
        /// ボーナスタイムを更新する
        /// </summary>
        public void UpdateBonusTime(float deltaTime) {
            // While bonus time runs, the gauge drains in step with the time left.
            if (this.IsBonusTime) {
                this.currentBonusTime.Value -= deltaTime;

                if (this.currentBonusTime.Value < 0f) {
                    this.currentBonusTime.Value = 0f;
                }

                // For example, a bonusTime of 10 with 5 left and a max_bonus_value of 100 sets the
                // gauge to 50; for a positive deltaTime the share is below 1, so this call does
                // not restart bonus time.
                float per = this.currentBonusTime.Value / this.bonusTime.Value;
                SetBonusValue(this.GameEditParams.max_bonus_value * per, force: false);

                // When bonus time runs out, listeners are told it is off and the player gets
                // invincibility for forcecontrol_invincible_time.
                if (this.currentBonusTime.Value <= 0f) {
                    if (onChangeBonusState != null) {
                        onChangeBonusState.OnNext(this.IsBonusTime);
                    }

                    this.Player.Invincible(this.GameEditParams.forcecontrol_invincible_time);
                }
            }
        }
#endregion

#region "スコア"
        /// <summary>
        /// Stores the score as given and notifies listeners even when the value is unchanged.
        /// </summary>
        public void SetScore(int score) {
            this.scoreValue.Value = score;
            if (onUpdateScoreValue != null) {
                onUpdateScoreValue.OnNext(this.scoreValue.Value);
            }
        }
#endregion

#region "ポイントアップ"
        /// <summary>
        /// Starts point-up time and always reports it as on, even for a time of 0 or less, in which
        /// case IsPointUpTime stays false.
        /// </summary>
        public void SetPointUpTime(float time) {
            this.pointUpTime.Value = time;

            if (onChangePointUpState != null) {
                onChangePointUpState.OnNext(true);
            }
        }

        /// <summary>
        /// Counts point-up time down, never below 0; on reaching 0 it reports the state as off, and
        /// each step sends the time left.
        /// </summary>
        public void UpdatePointUpTime(float deltaTime) {
            if (this.IsPointUpTime) {
                this.pointUpTime.Value -= deltaTime;
                if (this.pointUpTime.Value < 0f) {
                    this.pointUpTime.Value = 0f;
                }

                if (this.pointUpTime.Value <= 0f && onChangePointUpState != null) {
                    onChangePointUpState.OnNext(false);
                }

                if (onUpdatePointUpTime != null) {
                    onUpdatePointUpTime.OnNext(this.pointUpTime.Value);
                }
            }
        }
#endregion

#region "ポーズ状態"
        /// <summary>
        /// A separate force-pause flag that notifies only when it changes and leaves the game flags
        /// and status alone.
        /// </summary>
        public void SetPauseStatus(bool isPause) {
            if (this.IsForcePause != isPause) {
                this.IsForcePause = isPause;

                if (onChangePauseState != null) {
                    onChangePauseState.OnNext(isPause);
                }
            }
        }
#endregion

#region "Observable系メソッド"
        /// <summary>
        /// Each of these methods returns the same subject on every call and creates it on the first
        /// call.
        /// </summary>
        public IObservable<Unit> OnSetupStageAsObservable() {
            return this.onSetupStage ?? (this.onSetupStage = new Subject<Unit>());
        }

        public IObservable<GameStatus> OnChangeGameStatusAsObservable() {
            return this.onChangeGameStatus ?? (this.onChangeGameStatus = new Subject<GameStatus>());
        }

        public IObservable<float> OnUpdateTimeAsObservable() {
            return this.onUpdateTime ?? (this.onUpdateTime = new Subject<float>());
        }

        public IObservable<float> OnUpdateBonusValueAsObservable() {
            return this.onUpdateBonusValue ?? (this.onUpdateBonusValue = new Subject<float>());
        }

        public IObservable<bool> OnChangeBonusStateAsObservable() {
            return this.onChangeBonusState ?? (this.onChangeBonusState = new Subject<bool>());
        }

        public IObservable<int> OnUpdateScoreValueAsObservable() {
            return this.onUpdateScoreValue ?? (this.onUpdateScoreValue = new Subject<int>());
        }

        public IObservable<bool> OnChangePauseStateAsObservable() {
            return this.onChangePauseState ?? (this.onChangePauseState = new Subject<bool>());
        }

        public IObservable<float> OnUpdatePointUpTimeAsObservable() {
            return this.onUpdatePointUpTime ?? (this.onUpdatePointUpTime = new Subject<float>());
        }

        public IObservable<bool> OnChangePointUpStateAsObservable() {
            return this.onChangePointUpState ?? (this.onChangePointUpState = new Subject<bool>());
        }
#endregion

#region "状態遷移処理"
        /// <summary>
        /// チュートリアル
        /// </summary>
        private void Tutorial() {
            // Tutorial and ReadyForGame let the player move but keep input, the timer and obstacle
            // generation off.
            this.currentFlags.ObstacleGenerate = false;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = true;
        }

        /// <summary>
        /// ゲーム開始準備中
        /// </summary>
        private void ReadyForGame() {
            this.currentFlags.ObstacleGenerate = false;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = true;
        }

        /// <summary>
        /// ゲーム開始
        /// </summary>
        private void InGame() {
            // The only status here that enables input and the timer.
            this.currentFlags.ObstacleGenerate = true;
            this.currentFlags.UpdateTimeLimit = true;
            this.currentFlags.ControlEnable = true;
            this.currentFlags.PlayerMove = true;
        }

        /// <summary>
        /// ポーズ中
        /// </summary>
        private void Pause() {
            // Every flag is off, which freezes the player, obstacles, timer and input.
            this.currentFlags.ObstacleGenerate = false;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = false;
        }

        /// <summary>
        /// ゲームオーバー演出
        /// </summary>
        private void GameOver() {
            // After game over, obstacles keep generating and the player keeps moving, but input
            // and the timer are off, so UpdateTotalDistance no longer changes the distance.
            this.currentFlags.ObstacleGenerate = true;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = true;
        }

        /// <summary>
        /// リタイア演出
        /// </summary>
        private void Retire() {
            // Retire and Timeup stop the player and input but leave obstacle generation on.
            this.currentFlags.ObstacleGenerate = true;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = false;
        }

        /// <summary>
        /// タイムアップ演出
        /// </summary>
        private void Timeup() {
            this.currentFlags.ObstacleGenerate = true;
            this.currentFlags.UpdateTimeLimit = false;
            this.currentFlags.ControlEnable = false;
            this.currentFlags.PlayerMove = false;
        }
#endregion
    }
}
