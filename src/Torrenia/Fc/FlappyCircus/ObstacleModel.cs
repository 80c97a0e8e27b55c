/*
 * Decides where and when obstacle pillars are placed, and announces each one to whatever builds
 * it. It listens to the FlightTrainingModel it is given: stage setup resets its spacing, gap and
 * height values, and entering InGame places three pillars at once. After that, each call to Update
 * adds a pillar when the total distance passes the next trigger point, then steps the parameters.
 * Pillar requests go out through OnRequireAsObservable, while CreateNotice passes a built object
 * on to OnCreateAsObservable listeners.
 */
using System;
using UnityEngine;
using UniRx;
using Extensions;

namespace Torrenia.Fc.FlappyCircus
{
    /// <summary>
    /// 障害物モデル
    /// </summary>
    public class ObstacleModel : LifetimeDisposable
    {
        /// <summary>
        /// Position and gap of one pillar to be built, sent through the require observable.
        /// </summary>
        public class PillarsParams
        {
            public Vector3 Position { get; set; }
            public float Crevice { get; set; }
        }

        private Subject<ObstacleObject> onObstacleCreate = null;
        private Subject<PillarsParams> onObstacleRequire = null;

        /// <summary>
        /// Total distance at which Update adds the next pillar; it starts at 0 and grows by the
        /// current spacing after each pillar.
        /// </summary>
        private float obstacleDistance = 0f;

        /// <summary>
        /// Countdowns and current values for spacing, gap and height range; each countdown counts
        /// the pillars added by Update until its value next changes.
        /// </summary>
        private int distanceUpdateCount = 0;
        private float distanceAmount = 0f;
        private int creviceUpdateCount = 0;
        private float creviceAmount = 0f;
        private int heightUpdateCount = 0;
        private float heightDiffAmount = 0f;

        /// <summary>
        /// Position of the last pillar; it is null after setup, and in that case the next pillar is
        /// placed at a fixed spot.
        /// </summary>
        private Vector3? prevPillarPosition = null;

        private FlightTrainingModel model;

        public ObstacleModel() { }

        public float CreviceAmount { get { return this.creviceAmount; } }


        public void Initialize(FlightTrainingModel model)
        {
            this.model = model;

            // These subscriptions last until this model's lifetime disposables are disposed.
            this.model.OnSetupStageAsObservable().Subscribe(_ =>
            {
                SetParameters();
            }).AddTo(LifetimeDisposables);

            this.model.OnChangeGameStatusAsObservable().Subscribe(x =>
            {
                OnGameStatusChange(x);
            }).AddTo(LifetimeDisposables);
        }

        private void OnGameStatusChange(GameStatus status)
        {
            switch (status)
            {
                case GameStatus.InGame:
                    // Three pillars are placed as soon as play starts, and the parameters are not
                    // stepped for them.
                    for (int cnt = 0; cnt < 3; cnt++)
                    {
                        GeneratePillars();
                    }
                    break;
            }
        }

        private void SetParameters()
        {
            // Spacing and gap start at their maximum and the height range at its minimum;
            // UpdateObstacleParams then moves each of them toward its other bound.
            StageEditParams.Obstacle p = model.StageEditParams.obstacle;

            this.prevPillarPosition = null;

            this.distanceUpdateCount = p.distance_update_count;
            this.distanceAmount = p.distance_max;

            this.creviceUpdateCount = p.crevice_update_count;
            this.creviceAmount = p.crevice_max;

            this.heightUpdateCount = p.height_update_count;
            this.heightDiffAmount = p.height_diff_min;

            this.obstacleDistance = 0f;
        }

        public void Update()
        {
            if (this.model.CurrentFlags.ObstacleGenerate == false) return;

            // Adds at most one pillar per call. The trigger then moves ahead by the spacing taken
            // after the update, so the first call in play with any distance above 0 adds a fourth
            // pillar.
            if (this.obstacleDistance < this.model.TotalDistance.Value)
            {
                this.GeneratePillars();
                this.UpdateObstacleParams();

                this.obstacleDistance += this.distanceAmount;
            }
        }

#region "障害物の管理処理"
        /// <summary>
        /// 柱を生成する
        /// </summary>
        private void GeneratePillars()
        {
            Vector3 position = Vector3.zero;

            Rectangle2D rect = this.model.FlightAreaRect;

            // Half of the allowed swing: with an area height of 10 and a height diff of 0.4, the
            // next pillar may sit up to 2 above or below the previous one.
            float h = rect.height * this.heightDiffAmount * 0.5f;

            if (this.prevPillarPosition.HasValue)
            {
                position = this.prevPillarPosition.Value;
                position.x += this.distanceAmount;

                float minYPos, maxYPos;

                // The lower bound is raised to yMin + height * 0.3 if it falls below that, and the
                // upper bound lowered to yMax - height * 0.3 if it rises above that.
                minYPos = Mathf.Clamp(position.y - h, rect.yMin + (rect.height * 0.3f), position.y - h);
                maxYPos = Mathf.Clamp(position.y + h, position.y + h, rect.yMax - (rect.height * 0.3f));

                position.y = RandomUtility.RandomInRange(minYPos, maxYPos);
            }
            else
            {
                // The first pillar goes half an area width beyond the area's right edge, at its
                // vertical center.
                position.x = rect.xMax + (rect.width * 0.5f);
                position.y = rect.center.y;
            }

            // Stored before the notification, so the next pillar is placed relative to this one
            // even when no one is listening.
            this.prevPillarPosition = position;

            if (this.onObstacleRequire != null)
            {
                PillarsParams p = new PillarsParams
                {
                    Position = position,
                    Crevice = this.creviceAmount
                };
                this.onObstacleRequire.OnNext(p);
            }
        }

        /// <summary>
        /// 障害物のパラメータを更新
        /// </summary>
        private void UpdateObstacleParams()
        {
            StageEditParams.Obstacle p = this.model.StageEditParams.obstacle;

            // The spacing shrinks once per distance_update_count pillars and never goes below
            // distance_min; with a count of 3 and a value of 1, a spacing of 10 becomes 9 on the
            // third pillar added by Update and 8 on the sixth.
            this.distanceUpdateCount--;
            if (this.distanceUpdateCount <= 0)
            {
                this.distanceAmount -= p.distance_update_value;
                this.distanceUpdateCount = p.distance_update_count;
                if (this.distanceAmount < p.distance_min)
                {
                    this.distanceAmount = p.distance_min;
                }
            }

            // The gap shrinks the same way, down to crevice_min.
            this.creviceUpdateCount--;
            if (this.creviceUpdateCount <= 0)
            {
                this.creviceAmount -= p.crevice_update_value;
                this.creviceUpdateCount = p.crevice_update_count;
                if (this.creviceAmount < p.crevice_min)
                {
                    this.creviceAmount = p.crevice_min;
                }
            }

            // The height range grows instead, capped at height_diff_max.
            this.heightUpdateCount--;
            if (this.heightUpdateCount <= 0)
            {
                this.heightDiffAmount += p.height_update_value;
                this.heightUpdateCount = p.height_update_count;
                if (p.height_diff_max < this.heightDiffAmount)
                {
                    this.heightDiffAmount = p.height_diff_max;
                }
            }
        }
#endregion

        /// <summary>
        /// Forwards an obstacle object built elsewhere to the create listeners; it is dropped if no
        /// one has subscribed.
        /// </summary>
        public void CreateNotice(ObstacleObject obstacleObject)
        {
            if (this.onObstacleCreate != null)
            {
                this.onObstacleCreate.OnNext(obstacleObject);
            }
        }

        public IObservable<ObstacleObject> OnCreateAsObservable()
        {
            return this.onObstacleCreate ?? (this.onObstacleCreate = new Subject<ObstacleObject>());
        }


        public IObservable<PillarsParams> OnRequireAsObservable()
        {
            return this.onObstacleRequire ?? (this.onObstacleRequire = new Subject<PillarsParams>());
        }
    }
}
