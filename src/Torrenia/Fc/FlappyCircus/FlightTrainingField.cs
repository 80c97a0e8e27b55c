/*
 * Sets up and drives one flight-training round from a single Unity Update loop. Initialize hands
 * the model to the pool and then to the three managers, pool first so the obstacle manager can
 * subscribe to its pools. It also registers the flight area's collider size and the sound cues,
 * keeps the flight area centred on the model's flight rectangle as the player moves, and returns
 * the character-load observable. Each frame, the class collects active obstacles and score objects
 * for the player manager and updates all managers. It advances the model's timers only in
 * play-related statuses.
 */
namespace Torrenia.Fc.FlappyCircus
{
    using System;
    using System.Linq;
    using Extensions;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// フィールド.
    /// </summary>
    public class FlightTrainingField : MonoBehaviour
    {
        [SerializeField] private FieldObjectPool fieldObjectPool;
        [SerializeField] private GameObject flightArea;
        [SerializeField] private PlayerManager playerManager;
        [SerializeField] private ObstacleObjectManager obstacleObjectManager;
        [SerializeField] private ScoreObjectManager scoreObjectManager;
        private FlightTrainingModel model;

        /// <summary>
        /// プレイヤーマネージャー.
        /// </summary>
        /// <value>PlayerManager型</value>
        public PlayerManager PlayerManager
        {
            get { return this.playerManager; }
        }

        /// <summary>
        /// 障害物マネージャー.
        /// </summary>
        /// <value>ObstacleObjectManager型</value>
        public ObstacleObjectManager ObstacleManager
        {
            get { return this.obstacleObjectManager; }
        }

        /// <summary>
        /// スコアオブジェクトマネージャー.
        /// </summary>
        /// <value>ScoreObjectManager型</value>
        public ScoreObjectManager ScoreObjectManager
        {
            get { return this.scoreObjectManager; }
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <returns>ロード終了</returns>
        /// <param name="model">FlightTrainingModel.</param>
        public IObservable<Unit> Initialize(FlightTrainingModel model)
        {
            this.model = model;
            this.fieldObjectPool.Initialize(model);
            this.playerManager.Initialize(model);
            this.obstacleObjectManager.Initialize(model);
            this.scoreObjectManager.Initialize(model);
            var areaBox2D = UnityUtility.GetComponent<BoxCollider2D>(this.flightArea.gameObject);
            // The area size comes from the BoxCollider2D on the flight area object.
            this.model.RegisterAreaSize(areaBox2D);
            this.RegisterSound();
            this.model.Player.OnUpdatePositionAsObservable().Subscribe(_ => 
            {
                this.UpdateFlightArea();
            }).AddTo(this);

            return this.playerManager.LoadSDCharacter();
        }

        /// <summary>
        /// Initialize already calls this, and each further call adds another pair of subscriptions.
        /// </summary>
        public void RegisterSound()
        {
            this.model.OnChangeBonusStateAsObservable().Subscribe(x =>
            {
                // Only the change into bonus state plays a sound. Leaving bonus state is silent.
                if (x) 
                {
                    SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_015.ToString()));
                }
            }).AddTo(this);

            this.model.OnUpdateScoreValueAsObservable().Subscribe(x =>
            {
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(DefsSound.SE.se_017.ToString()));
            }).AddTo(this);
        }

        public void SaveResultData()
        {
            this.playerManager.SaveResultData();
            this.scoreObjectManager.SaveResultData();
        }

        private void UpdateFlightArea()
        {
            // Assigning the Vector2 centre to a Vector3 position sets z to 0.
            this.flightArea.transform.position = this.model.FlightAreaRect.center;
        }

        private void Update()
        {
            // Nothing runs until Initialize has set the model.
            if (this.model == null)
            {
                return;
            }
            GameStatus[] permitStatuses =
            {
                GameStatus.Tutorial,
                GameStatus.InGame,
                GameStatus.GameOver,
                GameStatus.Timeup,
            };
            var isPermitStatus = permitStatuses.Any(x => x == this.model.CurrentStatus);
            // Read once, so the player and all three timers advance by the same step.
            var deltaTime = Time.deltaTime;
            // The empty array starts the Concat chain. Only objects whose GameObject is active
            // reach the player manager.
            var gameObjects = new FieldObject[] { }
                .Concat(this.obstacleObjectManager.Obstacles)
                .Concat(this.scoreObjectManager.ScoreObjects)
                .Where(x => x.gameObject.IsActive())
                .ToArray();
            // The managers update every frame regardless of status. The permit flag is passed on
            // for the player manager to use.
            this.playerManager.UpdateManager(deltaTime, isPermitStatus, gameObjects);
            this.obstacleObjectManager.UpdateManager();
            this.scoreObjectManager.UpdateManager();
            // The time limit, bonus and point-up timers advance only in Tutorial, InGame, GameOver
            // or Timeup.
            if (isPermitStatus)
            {
                this.model.UpdateTimeLimit(deltaTime);
                this.model.UpdateBonusTime(deltaTime);
                this.model.UpdatePointUpTime(deltaTime);
            }
        }
    }
}
