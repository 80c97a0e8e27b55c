/*
 * Holds the player's movement, health and timed-effect state for the flight game in SealdValue
 * wrappers. Changes are reported through subjects that are created lazily, so events fire only
 * after something has subscribed. Initialize links the player to the game model: each stage setup
 * resets the parameters from the edit params plus the character's card status, and each bonus
 * state change toggles forced movement. Each frame the caller runs UpdateTimer and Update. Update
 * moves the player only while the PlayerMove flag is set, then clears the per-frame ascent and
 * accelerate flags that Ascent and Accele set.
 */
using System;
using UniRx;
using UnityEngine;
using Extensions;
using Modules.SealdValue;

namespace Torrenia.Fc.FlappyCircus
{

    /// <summary>
    /// Playerのパラメータ管理クラス
    /// </summary>
    public class PlayerModel : LifetimeDisposable
    {
        #region field(non SealdValue)

        /// <summary>
        /// Each subject stays null until its matching AsObservable accessor creates it. The methods
        /// below check for null before OnNext, so anything raised before a subscription is dropped.
        /// </summary>
        Subject<Unit> onAscent;
        Subject<Unit> onAccelerator;
        Subject<Unit> onDamage;
        Subject<Unit> onUpdatePosition;
        Subject<bool> onChangeInvincibleState;
        Subject<float> onUpdateInvincibleTime;
        Subject<int> onUpdateLife;
        Subject<float> onUpdateSpeed;
        Subject<bool> onUsedSkill;
        Subject<bool> onChangeSpeedUpState;
        Subject<float> onUpdateSpeedUpTime;
        Subject<bool> onChangeSuctionState;
        Subject<float> onUpdateSuctionValue;

        #endregion field

        #region field

        // 初期座標
        Vector3 startPosition = Vector3.zero;

        /// <summary>現在のスピード(Y軸は現在値)</summary>
        SealdValue<Vector2> currentSpeed = new SealdValue<Vector2>(default(Vector2));

        /// <summary>
        /// The target is used only while IsForceControl is set; UpdatePosition then heads toward it
        /// instead of following the speed vector.
        /// </summary>
        SealdValue<Vector3> position = new SealdValue<Vector3>(default(Vector3));
        SealdValue<Vector3> targetPosition = new SealdValue<Vector3>(default(Vector3));
        /// <summary>
        /// speed is the base horizontal speed and speedMax is speed times speed_max_amount.
        /// SetParameters recomputes both on each stage setup.
        /// </summary>
        SealdValue<float> speed = new SealdValue<float>(0);
        SealdValue<float> speedMax = new SealdValue<float>(0);
        SealdValue<float> accelerateSpeed = new SealdValue<float>(0);
        SealdValue<float> accelerateAmount = new SealdValue<float>(0);
        SealdValue<float> ascentDescentSpeed = new SealdValue<float>(0);
        SealdValue<float> ascentDescentAmount = new SealdValue<float>(0);
        SealdValue<int> health = new SealdValue<int>(0);
        SealdValue<int> healthMax = new SealdValue<int>(0);
        /// <summary>
        /// Counts update calls, not seconds: UpdateTimer takes off one per call whatever deltaTime
        /// is. While it is nonzero, Ascent is ignored and gravity in UpdateSpeed is paused.
        /// </summary>
        SealdValue<int> controlCoolDown = new SealdValue<int>(0);
        SealdValue<float> invincibleTime = new SealdValue<float>(0);
        /// <summary>
        /// Grows with each Accele during bonus time and returns to 0 on every bonus state change,
        /// so each bonus press adds more speed than the one before.
        /// </summary>
        SealdValue<float> bonusAccelerateAmount = new SealdValue<float>(0);
        SealdValue<float> speedUpTime = new SealdValue<float>(0);
        SealdValue<float> suctionTime = new SealdValue<float>(0);

        /// <summary>
        /// キャラのステータス情報
        /// </summary>
        CardUnitStatus cardUnitStatus;

        /// <summary>
        /// Drives the death fall in UpdateSpeed. It rises by 0.01 per update and is clamped to the
        /// range 0.5 to 1.
        /// </summary>
        float fallAmount = 0;

        bool usedSkill = false;

        FlightTrainingModel model;

        /// <summary>
        /// 定速加算スピード
        /// </summary>
        readonly float addSpeedUp = 0.6f;


        #endregion field

        #region property

        public Vector3 StartPosition { get { return startPosition; } }
        public Vector3 Position { get { return position.Value; } }
        public Vector3 TargetPosition { get { return targetPosition.Value; } }
        public Vector2 Speed { get { return currentSpeed.Value; } }
        public bool IsAscent { get; private set; }
        public bool IsAccelerator { get; private set; }
        public bool IsKnockback { get; private set; }
        public bool IsForceControl { get; private set; }
        /// <summary>
        /// Invincibility, life, speed-up and suction are each on only while their counter is above
        /// zero, so setting a counter to 0 ends that state.
        /// </summary>
        public bool IsInvincible { get { return 0 < invincibleTime.Value; } }
        public int ControlCoolDown { get { return controlCoolDown.Value; } }
        public bool Alive { get { return 0 < health.Value; } }
        public int HealthMax { get { return healthMax.Value; } }
        public CardUnitStatus CardUnitStatus { get { return cardUnitStatus; } }
        /// <summary>
        /// Example: speedMax 6 with speed-up active gives 6.6. This property leaves out the bonus
        /// multiplier that Accele applies.
        /// </summary>
        public float SpeedMax { get { return isSpeedUp ? speedMax.Value + addSpeedUp : speedMax.Value; } }
        public float BaseSpeed { get { return this.speed.Value; } }
        public bool isSpeedUp { get { return 0 < speedUpTime.Value; } }
        public bool IsSuctionTime { get { return 0 < suctionTime.Value; } }
        public float SuctionValue { get { return suctionTime.Value; } }
        #endregion

        #region method


        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;
            startPosition = new Vector3(0, 0, 0);

            // Parameters are reset on every stage setup, so each stage starts with full health and
            // base speed.
            model.OnSetupStageAsObservable().Subscribe(_ => {
                SetParameters();
            }).AddTo(LifetimeDisposables);

            model.OnChangeBonusStateAsObservable().Subscribe(x => {
                OnbChangeBonusState(x);
            }).AddTo(LifetimeDisposables);
        }

        /// <summary>
        /// キャラクター情報
        /// </summary>
        public void SetCharacter(UserCardData userCardData)
        {
            // Must be called before the first stage setup, because SetParameters reads
            // cardUnitStatus.
            cardUnitStatus = new CardUnitStatus(userCardData);
            cardUnitStatus.SetUnitStatus(model.PlayerEditParams);
        }

        /// <summary>
        /// パラメータ設定
        /// </summary>
        void SetParameters()
        {
            PlayerEditParams playerEditParams = model.PlayerEditParams;
            // モデルのリセット
            SetPosition(startPosition);
            IsAscent = false;
            IsKnockback = false;
            IsAccelerator = false;
            IsForceControl = false;
            // パラメータをキャラのステータス情報込みで加算
            healthMax.Value = playerEditParams.baseHealth + (int)cardUnitStatus.Health;
            speed.Value = playerEditParams.speed_x + cardUnitStatus.Speed;
            speedMax.Value = speed.Value * playerEditParams.speed_max_amount;
            accelerateSpeed.Value = playerEditParams.accelerate_speed;
            accelerateAmount.Value = playerEditParams.accelerate_amount + cardUnitStatus.Accelerate;
            ascentDescentSpeed.Value = playerEditParams.ascentDescent_speed;
            ascentDescentAmount.Value = playerEditParams.ascentDescent_amount + cardUnitStatus.AscentDescent;
            invincibleTime.Value = 0;
            bonusAccelerateAmount.Value = 0;
            controlCoolDown.Value = 0;
            // Starts at base horizontal speed with no vertical motion.
            currentSpeed.Value = new Vector2(speed.Value, 0);
            suctionTime.Value = 0;
            
            fallAmount = 0;

            // Goes through UpdateHealth so life subscribers receive the full value.
            UpdateHealth(healthMax.Value);
        }

        /// <summary>
        /// タイマー更新
        /// </summary>
        public void UpdateTimer(float deltaTime)
        {
            // The cooldown counts down only while control is enabled, whereas invincibility counts
            // down regardless.
            if (model.CurrentFlags.ControlEnable)
            {
                // 操作クールの更新
                controlCoolDown.Value = 0 >= controlCoolDown.Value ? 0 : controlCoolDown.Value - 1;
            }
            // 無敵時間の更新
            if (0 < invincibleTime.Value)
            {
                // The value can go below zero; the false notification fires only on the update
                // that crosses zero, since the outer check fails after that.
                invincibleTime.Value -= deltaTime;
                if (0 >= invincibleTime.Value)
                {
                    if (onChangeInvincibleState != null)
                    {
                        onChangeInvincibleState.OnNext(false);
                    }
                }
                if (onUpdateInvincibleTime != null)
                {
                    onUpdateInvincibleTime.OnNext(invincibleTime.Value);
                }
            }
        }

        /// <summary>
        /// モデル別UI更新
        /// </summary>
        public void Update(float deltaTime)
        {
            if (model.CurrentFlags.PlayerMove)
            {
                // Speed is updated before position, so this frame's movement already uses the new
                // speed.
                UpdateSpeed();
                UpdateSpeedUpTime(deltaTime);
                UpdateSuctionTime(deltaTime);
                UpdatePosition(deltaTime);
            }

            // フラグのリセット
            IsAscent = false;
            // Cleared every update, even while movement is off. UpdateSpeed therefore sees these
            // flags only if Ascent or Accele ran since the previous Update, so held input must
            // call them each frame.
            IsAccelerator = false;
        }
        /// <summary>
        /// スピードの更新
        /// </summary>
        void UpdateSpeed()
        {
            // スピードを元にキャラを移動させる
            Vector2 currentSpeedVal = currentSpeed.Value;
            if (model.CurrentFlags.ControlEnable)
            {
                if (!model.IsBonusTime)
                {
                        // 加速していないかつノックバック時に通常スピードまで減速させる
                        if (!IsAccelerator && IsKnockback)
                        {
                            // After a knockback x is negative. Each update adds one acceleration
                            // step and the lower bound is the current x, so x never decreases.
                            // Example: base 5, x -6, step 0.5 takes 22 updates to reach 5, which
                            // ends the knockback.
                            currentSpeedVal.x = Mathf.Clamp(currentSpeedVal.x + (accelerateSpeed.Value * accelerateAmount.Value), currentSpeedVal.x, float.MaxValue);
                            if (speed.Value <= currentSpeedVal.x)
                            {
                                IsKnockback = false;
                            }
                        }
                        else if (!IsAccelerator)
                        {
                            // Without acceleration, speed decays back toward base and never goes
                            // below it. Example: 8 with step 0.5 becomes 7.5, and so on down to 5.
                            currentSpeedVal.x = Mathf.Clamp(currentSpeedVal.x - (accelerateSpeed.Value * accelerateAmount.Value), speed.Value, float.MaxValue);
                        }
                    if (!IsAscent && controlCoolDown.Value == 0)
                    {
                        // Gravity lowers y by one step within ±ascentDescentSpeed. It is skipped
                        // on frames with an ascent or while the cooldown is running.
                        currentSpeedVal.y = Mathf.Clamp(currentSpeedVal.y - ascentDescentSpeed.Value * ascentDescentAmount.Value, -ascentDescentSpeed.Value, ascentDescentSpeed.Value);
                    }
                }
                // ボーナス時に速度を戻すのへの対応
                else
                {
                    // 加速していないかつノックバック時に通常スピードまで減速させる
                    if (!IsAccelerator && IsKnockback)
                    {
                        // In bonus time only knockback recovery applies. There is no decay and no
                        // gravity, so speed stays where Accele left it.
                        currentSpeedVal.x = Mathf.Clamp(currentSpeedVal.x + (accelerateSpeed.Value * accelerateAmount.Value), currentSpeedVal.x, float.MaxValue);
                        if (speed.Value <= currentSpeedVal.x)
                        {
                            IsKnockback = false;
                        }
                    }
                }
            }

            // HPが無くなった場合は落ちる演出
            if (!Alive)
            {
                // Damage resets fallAmount to 0, so the first dead update clamps it straight to
                // 0.5. Example with speed 5 and ascentDescentSpeed 4: x becomes 2.5 and y becomes
                // -2, reaching x 0 and y -4 after 50 more updates. This applies even while control
                // is disabled.
                fallAmount = Mathf.Clamp(fallAmount + 0.01f, 0.5f, 1f);
                currentSpeedVal.x = speed.Value * (1 - fallAmount);
                currentSpeedVal.y = -ascentDescentSpeed.Value * fallAmount;
            }

            currentSpeed.Value = currentSpeedVal;
            // OnUpdateSpeedAsObservable
            if (onUpdateSpeed != null)
            {
                // Only the horizontal component is reported.
                onUpdateSpeed.OnNext(currentSpeed.Value.x);
            }
        }

        /// <summary>
        /// ポジションの更新
        /// </summary>
        void UpdatePosition(float deltaTime)
        {
            Vector3 prevPos = position.Value;
            Vector3 nextPos = Vector3.zero;
            if (IsForceControl)
            {
                // Forced movement goes toward the target at the speed vector's magnitude and
                // ignores its direction. Example: a speed of (3,4) moves 5 units per second toward
                // the target.
                Vector3 dir = (targetPosition.Value - position.Value).normalized;
                nextPos = position.Value + dir * currentSpeed.Value.ToVector3().magnitude * deltaTime;
            }
            else
            {
                nextPos = position.Value + currentSpeed.Value.ToVector3() * deltaTime;
            }
            SetPosition(nextPos);

            if (Alive)
            {
                // 累計移動距離の更新
                var distance = model.TotalDistance.Value + position.Value.x - prevPos.x;
                if (model.TotalDistance.Value < distance)
                {
                    model.UpdateTotalDistance(distance);
                }

            }
        }

        /// <summary>
        /// ポジションを設定する
        /// </summary>
        void SetPosition(Vector3 value)
        {
            if (Alive)
            {
                var rect = model.FlightAreaRect;
                // y is kept inside the flight area only while alive, so a dead player can fall
                // below it.
                value.y = Mathf.Clamp(value.y, rect.yMin, rect.yMax);
            }
            position.Value = value;
            model.UpdateFlightAreaRect();
            // OnUpdatePositionAsObservable
            if (onUpdatePosition != null)
            {
                onUpdatePosition.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// 座標を指定して飛ばす
        /// </summary>
        public void SetTargetPosition(Vector3 pos)
        {
            targetPosition.Value = pos;
        }

        /// <summary>
        /// 上昇
        /// </summary>
        public void Ascent()
        {
            if (ControlCoolDown != 0)
            {
                return;
            }
            IsAscent = true;
            // One step upward within ±ascentDescentSpeed. Example: ascentDescentSpeed 4 and amount
            // 0.25 give a step of 1, so y goes from -2 to -1.
            float y = Mathf.Clamp(currentSpeed.Value.y + ascentDescentSpeed.Value * ascentDescentAmount.Value, -ascentDescentSpeed.Value, ascentDescentSpeed.Value);
            currentSpeed.Value = currentSpeed.Value.SetY(y);
            // OnAscentAsObservable
            if (onAscent != null)
            {
                onAscent.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// 加速
        /// </summary>
        public void Accele()
        {
            if (IsKnockback)
            {
                return;
            }

            // The cap is speedMax, times bonus_spped_max_amount in bonus time, plus addSpeedUp
            // during speed-up. The step is added without clamping to the cap, so x can pass it by
            // up to one step.
            var speedMax = !model.IsBonusTime ? this.speedMax.Value : this.speedMax.Value * model.PlayerEditParams.bonus_spped_max_amount;
            // スピードアップ時に速度上限にブーストを追加
            speedMax = isSpeedUp ? speedMax + addSpeedUp : speedMax;

            if (speedMax <= currentSpeed.Value.x)
            {
                return;
            }

            float speed = 0f;
            if (model.IsBonusTime)
            {
                // 段階的に加速させるために
                bonusAccelerateAmount.Value += model.PlayerEditParams.bonus_accelerate_amount;
                var speedCurrent = currentSpeed.Value;
                // The lower bound is base speed, so a press from below base lifts x at least to
                // base.
                speed = Mathf.Clamp(speedCurrent.x + accelerateSpeed.Value * bonusAccelerateAmount.Value, this.speed.Value, float.MaxValue);
            }
            else
            {
                speed = Mathf.Clamp(currentSpeed.Value.x + (accelerateSpeed.Value * accelerateAmount.Value), this.speed.Value, float.MaxValue);
            }
            currentSpeed.Value = currentSpeed.Value.SetX(speed);
            IsAccelerator = true;
            // OnAcceleratorAsObservable
            if (onAccelerator != null)
            {
                onAccelerator.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// ユーザーの入力によって操作を変化させる
        /// </summary>
        public void ChangeUserInput()
        {
            currentSpeed.Value = currentSpeed.Value.SetY(0f);
            // Cooldown frames are cool_downframe minus the card's Response, truncated. A negative
            // result also blocks Ascent until the next UpdateTimer with control enabled resets it
            // to 0.
            controlCoolDown.Value = (int)(model.PlayerEditParams.cool_downframe - cardUnitStatus.Response);
        }

        /// <summary>
        /// ダメージ
        /// </summary>
        public void Damage()
        {
            if (!Alive)
            {
                return;
            }

            // 無敵時は無処理
            if (0 < invincibleTime.Value)
            {
                return;
            }

            // Damage is damageValue plus a random extra from RandomInRange(0, damageRange). Health
            // is then clamped to the range 0 to healthMax.
            int random = RandomUtility.RandomInRange(0, model.GameEditParams.damageRange);

            int damage = model.GameEditParams.damageValue + random;
            UpdateHealth(Mathf.Clamp(health.Value - damage, 0, healthMax.Value));
            // OnDamageAsObservable
            if (onDamage != null)
            {
                onDamage.OnNext(Unit.Default);
            }

            if (Alive)
            {
                // Knockback must come before Invincible, because Knockback does nothing while
                // invincible.
                Knockback();
                Invincible(model.GameEditParams.damage_invincible_time);
            }
            else
            {
                model.SetGameStatus(GameStatus.GameOver);
                // Restarts the fall for the death effect in UpdateSpeed.
                fallAmount = 0;
            }
        }

        /// <summary>
        /// ノックバック
        /// </summary>
        public void Knockback()
        {
            if (!Alive)
            {
                return;
            }

            // 無敵時は無処理
            if (0 < invincibleTime.Value)
            {
                return;
            }

            // 速度を反転させる
            Vector2 knockbackSpeed = -currentSpeed.Value;
            currentSpeed.Value = knockbackSpeed;
            IsKnockback = true;
        }

        /// <summary>
        /// 無敵
        /// </summary>
        public void Invincible(float time)
        {
            // Replaces any remaining time rather than adding to it.
            invincibleTime.Value = time;
            // OnChangeInvincibleStateAsObservable
            if (onChangeInvincibleState != null)
            {
                onChangeInvincibleState.OnNext(true);
            }
        }


        /// <summary>
        /// ライフ設定
        /// </summary>
        void UpdateHealth(int value)
        {
            health.Value = value;
            if (onUpdateLife != null)
            {
                onUpdateLife.OnNext(health.Value);
            }
        }

        /// <summary>
        /// ボーナスモードの状態変化通知
        /// </summary>
        void OnbChangeBonusState(bool bonusState)
        {
            // 初期化
            bonusAccelerateAmount.Value = 0f;
            // When the bonus ends, the player gets forcecontrol_invincible_time of invincibility
            // and vertical speed is zeroed. Forced movement is on exactly while the bonus is on.
            if (!bonusState)
            {
                // ボーナスモードが終わったら無敵時間を付与
                Invincible(model.GameEditParams.forcecontrol_invincible_time);
                // 遊びを消すためにy軸の移動を0にする
                currentSpeed.Value = currentSpeed.Value.SetY(0f);
            }
            IsForceControl = bonusState;
        }

        /// <summary>
        /// スキル発動状態変更
        /// </summary>
        public void OnUsedSkill(bool isSkill)
        {
            this.usedSkill = isSkill;
            if(onUsedSkill != null)
            {
                onUsedSkill.OnNext(this.usedSkill);
            }
        }

        /// <summary>
        /// スピードアップ処理
        /// </summary>
        public void SpeedUp(float time)
        {
            // Replaces any remaining time; the raised cap applies from the next Accele.
            this.speedUpTime.Value = time;
            if(this.onChangeSpeedUpState != null)
            {
                this.onChangeSpeedUpState.OnNext(true);
            }
        }

        /// <summary>
        /// スピードアップ終了
        /// </summary>
        void UpdateSpeedUpTime(float deltaTime)
        {
            if (this.isSpeedUp)
            {
                this.speedUpTime.Value -= deltaTime;
                // Clamped at zero so the false notification fires once; after that isSpeedUp is
                // false and this block stops running.
                if(0f > this.speedUpTime.Value) { this.speedUpTime.Value = 0f; }
                if(0f >= this.speedUpTime.Value)
                {
                    if (this.onChangeSpeedUpState != null)
                    {
                        this.onChangeSpeedUpState.OnNext(false);
                    }
                }
                if(this.onUpdateSpeedUpTime != null)
                {
                    this.onUpdateSpeedUpTime.OnNext(this.speedUpTime.Value);
                }
            }
        }

        public void SetSuctionTime(float time)
        {
            this.suctionTime.Value = time;
            if(this.onChangeSuctionState != null)
            {
                this.onChangeSuctionState.OnNext(this.IsSuctionTime);
            }
        }

        /// <summary>
        /// 吸引の状態更新
        /// </summary>
        public void UpdateSuctionTime(float deltaTime)
        {
            if (this.IsSuctionTime)
            {
                this.suctionTime.Value -= deltaTime;
                // Suction ends at once during bonus time. No state-change notification is sent
                // here; only the update value of 0 is reported.
                if(0f > this.suctionTime.Value || model.IsBonusTime) { this.suctionTime.Value = 0f; }

                if(this.onUpdateSuctionValue != null)
                {
                    this.onUpdateSuctionValue.OnNext(this.suctionTime.Value);
                }
            }
        }

        #endregion method

        #region observables

        /// <summary>上昇通知</summary>
        public IObservable<Unit> OnAscentAsObservable()
        {
            // Created on first request and kept, so later calls return the same subject.
            return onAscent ?? (onAscent = new Subject<Unit>());
        }

        /// <summary>加速通知</summary>
        public IObservable<Unit> OnAcceleratorAsObservable()
        {
            return onAccelerator ?? (onAccelerator = new Subject<Unit>());
        }

        /// <summary>位置更新通知</summary>
        public IObservable<Unit> OnUpdatePositionAsObservable()
        {
            return onUpdatePosition ?? (onUpdatePosition = new Subject<Unit>());
        }

        /// <summary>ダメージ通知</summary>
        public IObservable<Unit> OnDamageAsObservable()
        {
            return onDamage ?? (onDamage = new Subject<Unit>());
        }

        /// <summary>無敵状態の変更通知</summary>
        public IObservable<bool> OnChangeInvincibleStateAsObservable()
        {
            return onChangeInvincibleState ?? (onChangeInvincibleState = new Subject<bool>());
        }

        /// <summary>無敵時間通知</summary>
        public IObservable<float> OnUpdateInvincibleTimeAsObservable()
        {
            return onUpdateInvincibleTime ?? (onUpdateInvincibleTime = new Subject<float>());
        }

        /// <summary>現在のライフ更新(ダメージ時の通知も兼ねてる)</summary>
        public IObservable<int> OnUpdateLifeAsObservable()
        {
            return onUpdateLife ?? (onUpdateLife = new Subject<int>());
        }

        /// <summary>現在速度の更新通知(UIの速度メーター、バー、計器を更新する時に使用)</summary>
        public IObservable<float> OnUpdateSpeedAsObservable()
        {
            return onUpdateSpeed ?? (onUpdateSpeed = new Subject<float>());
        }

        public IObservable<bool> OnUsedSkillAsObservable()
        {
            return onUsedSkill ?? (onUsedSkill = new Subject<bool>());
        }

        public IObservable<bool> OnChangeSpeedUpStateAsObservable()
        {
            return onChangeSpeedUpState ?? (onChangeSpeedUpState = new Subject<bool>());
        }

        public IObservable<float> OnUpdateSpeedUpTimeAsObservable()
        {
            return onUpdateSpeedUpTime ?? (onUpdateSpeedUpTime = new Subject<float>());
        }

        public  IObservable<bool> OnChangeSuctionStateAsObservable()
        {
            return onChangeSuctionState ?? (onChangeSuctionState = new Subject<bool>());
        }

        public IObservable<float> OnUpdateSuctionValueAsObservable()
        {
            return onUpdateSuctionValue ?? (onUpdateSuctionValue = new Subject<float>());
        }

        #endregion observables
    }
}
