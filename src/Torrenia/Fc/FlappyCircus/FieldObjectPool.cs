/*
 * Owns the two object pools, one for score objects and one for pillar obstacles, each built from
 * an inspector prefab. Initialize creates each pool only once and stores the model. Pooled
 * instances are initialised with that model when first created, activated when handed out and
 * deactivated when released.
 */
namespace Torrenia.Fc.FlappyCircus
{
    using Extensions;
    using global::Modules.ObjectPool;
    using UniRx;
    using UnityEngine;

    /// <summary>
    /// FieldObject参照するプールを保持する.
    /// </summary>
    public class FieldObjectPool : MonoBehaviour
    {
        [SerializeField] private GameObject scoreObstaclePrefab;
        [SerializeField] private GameObject pillarsObstaclePrefab;
        private FlightTrainingModel model;

        public InstancePool<ScoreObject> ScoreObjectObjects { get; private set; }

        public InstancePool<PillarsObstacle> PillarsObstacles { get; private set; }

        public void Initialize(FlightTrainingModel model)
        {
            // The model is replaced on every call, but the pools are built only on the first call.
            // The create handler reads this field when each instance is made, so later instances
            // receive the newest model.
            this.model = model;
            if (this.ScoreObjectObjects == null)
            {
                this.ScoreObjectObjects = this.SetupPool<ScoreObject>(this.scoreObstaclePrefab);
            }
            if (this.PillarsObstacles == null)
            {
                this.PillarsObstacles = this.SetupPool<PillarsObstacle>(this.pillarsObstaclePrefab);
            }
        }

        private InstancePool<T> SetupPool<T>(GameObject prefab) where T : FieldObject
        {
            // The pool is parented to this GameObject and named after the type's full name.
            var pool = new InstancePool<T>(this.gameObject, prefab, typeof(T).ToString(), true);
            pool.OnCreateInstanceAsObservable().Subscribe(x =>
            {
                x.Initialize(this.model);
            }).AddTo(this);

            pool.OnGetInstanceAsObservable().Subscribe(x =>
            {
                x.SetActive(true);
            }).AddTo(this);

            pool.OnReleaseInstanceAsObservable().Subscribe(x =>
            {
                x.SetActive(false);
            }).AddTo(this);
            return pool;
        }
    }
}
