/*
 * Tracks the pillar obstacles currently taken from the shared pool and updates them each frame.
 * Pool event subscriptions keep the obstacles list equal to the set of pillars handed out. Each
 * new pillar releases itself back to the pool when it reports leaving the area. The model's
 * obstacle requests spawn pillars, and a stage setup releases all of them. During bonus time, the
 * player is aimed at the nearest pillar ahead.
 */
namespace Torrenia.Fc.FlappyCircus
{
    using System.Collections.Generic;
    using System.Linq;
    using Extensions;
    using global::Modules.ObjectPool;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// 障害物のオブジェクトを管理するクラス.
    /// </summary>
    public class ObstacleObjectManager : MonoBehaviour
    {
        [SerializeField] private FieldObjectPool fieldObjectPool;
        [SerializeField] private GameObject fieldObject;
        private GameObject obstacleRoot;
        private List<FieldObject> obstacles;
        private FlightTrainingModel model;

        public FieldObject[] Obstacles
        {
            // Returns a copy, or an empty array before Initialize, so callers cannot alter the
            // tracked list.
            get { return this.obstacles == null ? new FieldObject[0] : this.obstacles.ToArray(); }
        }

        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;
            this.obstacles = new List<FieldObject>();

            // Without a pool, no subscriptions are made, so pool events never fill the list.
            if (this.fieldObjectPool != null)
            {
                this.fieldObjectPool.PillarsObstacles.OnCreateInstanceAsObservable().Subscribe(x =>
                {
                    x.OnRemoveAreaAsObservable().Subscribe(_ =>
                    {
                        // This is subscribed when an instance is created and disposed with that
                        // instance, so the handler follows the pillar through each reuse.
                        this.fieldObjectPool.PillarsObstacles.Release(x, true);
                    }).AddTo(x);
                }).AddTo(this);

                this.fieldObjectPool.PillarsObstacles.OnGetInstanceAsObservable().Subscribe(x =>
                {
                    this.obstacles.Add(x);
                }).AddTo(this);

                this.fieldObjectPool.PillarsObstacles.OnReleaseInstanceAsObservable().Subscribe(x =>
                {
                    this.obstacles.Remove(x);
                }).AddTo(this);
            }

            // The root is created once and reused across Initialize calls.
            if (this.obstacleRoot == null)
            {
                this.obstacleRoot = this.fieldObject.CreateEmptyGameObject("ObstacleRoot", true);
            }

            this.model.Obstacle.OnRequireAsObservable().Subscribe(x =>
            {
                this.GeneratePillars(x);
            }).AddTo(this);
            this.model.OnSetupStageAsObservable().Subscribe(_ =>
            {
                this.SetupStage();
            }).AddTo(this);
        }

        /// <summary>
        /// ステージの設定.
        /// </summary>
        public void SetupStage()
        {
            // Iterates a copy, because each Release removes the pillar from obstacles through the
            // release subscription.
            foreach (var x in this.obstacles.ToArray())
            {
                this.fieldObjectPool.PillarsObstacles.Release(x as PillarsObstacle, true);
            }
        }

        /// <summary>
        /// 更新処理.
        /// </summary>
        public void UpdateManager()
        {
            // The obstacle model is updated even while no obstacle is in use, so it can request pillars.
            if (this.obstacles == null)
            {
                // Before Initialize the list is null, and nothing is updated.
                return;
            }
            this.model.Obstacle.Update();
            if (this.obstacles.IsEmpty())
            {
                return;
            }
            // A copy is iterated, so a pillar released during its own update, which removes it
            // from the list, does not break the loop.
            foreach (var obstacle in this.obstacles.ToArray())
            {
                obstacle.UpdateObject();
            }
            if (this.model.IsBonusTime)
            {
                // Example: with the player at x 2 and pillars at 1, 5 and 8, the filter keeps 5
                // and 8, and the distance of 3 makes the pillar at 5 the target.
                var playerPosition = this.model.Player.Position;
                // In bonus time the player is steered to the nearest pillar ahead; FindMin's
                // result on an empty set is skipped here when every pillar is behind the
                // player.
                var target = this.obstacles
                    .Where(x => playerPosition.x < x.gameObject.transform.position.x)
                    .FindMin(x => x.gameObject.transform.position.x - playerPosition.x);
                if (target != null)
                {
                    this.model.Player.SetTargetPosition(target.transform.position);
                }
            }
        }

        private void GeneratePillars(ObstacleModel.PillarsParams pillarsParams)
        {
            // Get parents the pillar under obstacleRoot, activates it and adds it to obstacles
            // through the pool subscriptions. This happens before its position and crevice are
            // set.
            var pillars = this.fieldObjectPool.PillarsObstacles.Get(this.obstacleRoot, true);
            pillars.transform.position = pillarsParams.Position;
            pillars.SetCrevice(pillarsParams.Crevice);
            this.model.Obstacle.CreateNotice(pillars);
        }
    }
}
