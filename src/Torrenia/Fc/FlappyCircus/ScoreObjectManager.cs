/*
 * Places and tracks score objects. When the model creates a pillars obstacle, coins are laid along
 * a route from the previous obstacle's navigation point, sometimes with an extra coin or special
 * item. Objects come from a pool, and the pool's get and release events keep scoreObjects equal to
 * the live set. Leaving the flight area releases an object. Point-up changes switch live objects
 * between normal and doubled coins, and SaveResultData saves the created counts per type.
 */
using Extensions;
using Modules.ObjectPool;
using Modules.SealdValue;
using SRF;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using System.Linq;

namespace Torrenia.Fc.FlappyCircus
{
	public class ScoreObjectManager : MonoBehaviour
	{
		[SerializeField]
		private FieldObjectPool fieldObjectPool;
		
		[SerializeField]
		private GameObject fieldObject;
		
		/// <summary>
		/// Returns a copy, so callers can hold it while objects are released.
		/// </summary>
		public ScoreObject[] ScoreObjects { get { return this.scoreObjects == null ? new ScoreObject[0] : this.scoreObjects.ToArray(); } }
		
		private List<ScoreObject> scoreObjects;
		
		/// <summary>
		/// Navigation point of the last pillars obstacle. It is null at stage start or after an
		/// obstacle without one, and then the next obstacle only records its point.
		/// </summary>
		private Vector3? prevAssistPosition;

		private GameObject scoreObjectRoot;

		private Dictionary<ScoreObject.Type, SealdValue<int>> createCoins;

		private FlightTrainingModel model;
		
		public void Initialize(FlightTrainingModel model)
		{
			this.model = model;
			this.scoreObjects = new List<ScoreObject>();

			this.createCoins = new Dictionary<ScoreObject.Type, SealdValue<int>>();

			this.model.Obstacle.OnCreateAsObservable().Subscribe(x =>
			{
				this.SetAssistRoute(x);
			}).AddTo(this);
			
			if (this.fieldObjectPool != null)
			{
				this.SetupPool(this.fieldObjectPool.ScoreObjectObjects);
			}
			if (this.scoreObjectRoot == null)
			{
				this.scoreObjectRoot = this.fieldObject.CreateEmptyGameObject("ScoreObjectRoot");
			}

			this.model.OnSetupStageAsObservable().Subscribe(_ =>
			{
				this.SetupStage();
			}).AddTo(this);

			foreach(var type in System.Enum.GetValues(typeof(ScoreObject.Type)))
            {
                this.createCoins.Add((ScoreObject.Type)type, new SealdValue<int>(0));
            }
			
			model.OnChangePointUpStateAsObservable().Subscribe(x =>
			{
				this.ResetScoreObject(x);
			}).AddTo(this);
		}

		/// <summary>
		/// The leave subscription is made once per created instance and disposed with it, so reused
		/// instances are not subscribed twice.
		/// </summary>
		private void SetupPool<T>(InstancePool<T> objectPool) where T : FieldObject
		{
			objectPool.OnCreateInstanceAsObservable().Subscribe(x =>
			{
				x.OnRemoveAreaAsObservable().Subscribe(_ =>
				{
					objectPool.Release(x);
				}).AddTo(x);
			}).AddTo(this);
			
			objectPool.OnGetInstanceAsObservable().Subscribe(x =>
			{
				this.scoreObjects.Add(x as ScoreObject);
			}).AddTo(this);
			
			objectPool.OnReleaseInstanceAsObservable().Subscribe(x =>
			{
				this.scoreObjects.Remove(x as ScoreObject);
			}).AddTo(this);
		}

		public void SetupStage()
		{
			this.prevAssistPosition = null;
			// Iterates a copy, because each release removes the object from scoreObjects through
			// the pool's release event.
			foreach (var scoreObject in this.scoreObjects.ToArray())
			{
				this.fieldObjectPool.ScoreObjectObjects.Release(scoreObject, true);
			}
		}
		
		public void UpdateManager()
		{
			if (this.scoreObjects == null || this.scoreObjects.IsEmpty())
			{
				return;
			}
			
			// Iterates a copy again: UpdateObject can raise the leave event, which releases the
			// object and shrinks the list mid-loop.
			var array = this.scoreObjects.ToArray();
			foreach (var scoreObject in array)
			{
				scoreObject.UpdateObject();
			}
		}

		public void SaveResultData()
		{
			var coins = new int[]
			{
				this.createCoins[ScoreObject.Type.Low].Value,
				this.createCoins[ScoreObject.Type.Middle].Value,
				this.createCoins[ScoreObject.Type.High].Value,
				this.createCoins[ScoreObject.Type.LowD].Value,
				this.createCoins[ScoreObject.Type.MiddleD].Value,
				this.createCoins[ScoreObject.Type.HighD].Value,
			};

			CacheInstance.create_coins = coins;
		}

		private void SetAssistRoute(ObstacleObject obstacleObject)
		{
			var pillarsObstacle = obstacleObject as PillarsObstacle;
			if (pillarsObstacle == null)
			{
				return;
			}
			
			// Coins go between the previous navigation point and this one; the first obstacle of a
			// stage only records its point.
			if (this.prevAssistPosition != null)
			{
				var basePosition = this.prevAssistPosition.Value;
				
				if (pillarsObstacle.NavigationPosition != null)
				{
					var nextPosition = pillarsObstacle.NavigationPosition.Value;
					var downPos = this.model.Obstacle.CreviceAmount * 0.5f;

					var count = this.model.StageEditParams.navigation_count;
					// Example: base (0,0,0), next (10,2,0) and count 5 give a step of (2,0.4,0). A
					// Middle coin goes at the base and four more at x = 2, 4, 6 and 8 before
					// jitter. The next point itself is left for the following obstacle's call.
					var twlinePos = (nextPosition - basePosition) / count;
					
					this.SetScoreObject(this.GetPointUpScoreObjectType(ScoreObject.Type.Middle), basePosition);
					
					for (var i = 1; i < count; i++)
					{
						var newPos = basePosition + twlinePos * i;
						var type = this.GetPointUpScoreObjectType(ScoreObject.Type.Low);
						
						if (RandomUtility.IsHitPer100(20))
						{
							type = this.GetPointUpScoreObjectType(ScoreObject.Type.High);
						}
						
						// The vertical jitter is at most half the crevice amount in either
						// direction.
						newPos.y += RandomUtility.RandomInRange(-downPos, downPos);
						
						this.SetScoreObject(type, newPos);

						// With a 40% chance, an extra object from GetScoreType is placed 2.2 units
						// off. Points between 0.001 and 0.15 move up and higher ones move down.
						// Points between -0.001 and -0.15 move down and lower ones move up. Points
						// within 0.001 of zero get no extra.
						if (RandomUtility.IsHitPer100(40))
						{
							if (0.001f <= newPos.y) // 上に居る場合
							{
								type = this.GetScoreType();
								if (0.15f > newPos.y)
								{
									newPos.y += 2.2f;
								}
								else
								{
									newPos.y -= 2.2f;
								}
								
								this.SetScoreObject(type, newPos);
							}
							else if (-0.001f >= newPos.y) // 下に居る場合
							{
								type = this.GetScoreType();
								if (-0.15f < newPos.y)
								{
									newPos.y -= 2.2f;
								}
								else
								{
									newPos.y += 2.2f;
								}
								
								this.SetScoreObject(type, newPos);
							}
						}
					}
				}
			}

			// Stored even when null, which ends the chain, so the next obstacle starts a new
			// route.
			this.prevAssistPosition = pillarsObstacle.NavigationPosition;
		}

		private void SetScoreObject(ScoreObject.Type type, Vector3 position)
		{
			// A type with no scoreParams entry places nothing and is not counted. Only types whose
			// integer value is below 6 take score and bonus from the model arrays; the others get
			// 0 for both.
			var searchParameters = this.model.GameEditParams.scoreParams.FirstOrDefault(x => x.type == type);
			if (searchParameters != null)
			{
				var scoreObject = this.fieldObjectPool.ScoreObjectObjects.Get(this.scoreObjectRoot);

				var score = 0;
				var pointUpValue = 0.0f;
				if ((int)searchParameters.type < 6)
				{
					score = this.model.ScoreValues[(int)searchParameters.type];
					pointUpValue = this.model.BonusValues[(int)searchParameters.type];
				}
				scoreObject.SetParams(searchParameters.type, score, pointUpValue, searchParameters.hit_radius);

				scoreObject.transform.position = position;

				this.createCoins[searchParameters.type].Value = this.createCoins[searchParameters.type].Value + 1;
            }
        }
		
		/// <summary>
		/// During bonus time only coins appear, with a 20% chance of High. Otherwise it makes a
		/// weighted pick over three coin types (doubled during point-up) and five special items,
		/// with weights summing to 100.
		/// </summary>
		private ScoreObject.Type GetScoreType()
		{
			var ret = this.GetPointUpScoreObjectType(ScoreObject.Type.Low);
			if (this.model.IsBonusTime)
			{
				if (RandomUtility.IsHitPer100(20))
				{
					ret = this.GetPointUpScoreObjectType(ScoreObject.Type.High);
				}
			}
			else
			{
				var types = new Dictionary<ScoreObject.Type, int>
				{
					{this.GetPointUpScoreObjectType(ScoreObject.Type.Low), 25}, // 低25%
					{this.GetPointUpScoreObjectType(ScoreObject.Type.Middle), 15}, // 中15%
					{this.GetPointUpScoreObjectType(ScoreObject.Type.High), 10}, // 高10%
					{ScoreObject.Type.Speed, 10}, // スピード
					{ScoreObject.Type.Point, 10}, // ポイント加算
					{ScoreObject.Type.Suction, 10}, // 吸引
					{ScoreObject.Type.Tension, 10}, // テンション
					{ScoreObject.Type.Invincible, 10}, // 無敵
				};
				
				ret = ProbabilityRatio<ScoreObject.Type>.GetResult(types);
			}
			
			return ret;
		}

		/// <summary>
		/// Maps every live object's type to the current point-up state and refreshes its
		/// parameters. Objects whose mapped type has no scoreParams entry keep their old settings,
		/// and created counts are left unchanged.
		/// </summary>
		private void ResetScoreObject(bool isPointUp)
		{
			foreach (var scoreObject in scoreObjects)
			{
				var type = this.GetPointUpScoreObjectType(scoreObject.ObjectType);
				var searchParameters = this.model.GameEditParams.scoreParams.FirstOrDefault(x => x.type == type);
				if (searchParameters != null)
				{
					var score = 0;
					var pointUpValue = 0.0f;
					if ((int)searchParameters.type < 6)
					{
						score = this.model.ScoreValues[(int)searchParameters.type];
						pointUpValue = this.model.BonusValues[(int)searchParameters.type];
					}
					scoreObject.SetParams(searchParameters.type, score, pointUpValue, searchParameters.hit_radius);
				}
			}
		}

		/// <summary>
		/// In point-up time, Low, Middle and High become their doubled forms. Any other type,
		/// including doubled coins and special items, is replaced by one of the six coin types with
		/// equal weight. Outside point-up time, doubled forms revert and other types pass through
		/// unchanged.
		/// </summary>
		private ScoreObject.Type GetPointUpScoreObjectType(ScoreObject.Type type)
		{
			var ret = type;
			if (this.model.IsPointUpTime)
			{
				switch (type)
				{
					case ScoreObject.Type.Low:
						ret = ScoreObject.Type.LowD;
						break;
					case ScoreObject.Type.Middle:
						ret = ScoreObject.Type.MiddleD;
						break;
					case ScoreObject.Type.High:
						ret = ScoreObject.Type.HighD;
						break;
					default:
						var types = new Dictionary<ScoreObject.Type, int>
                        {
                            {ScoreObject.Type.Low, 10}, // 低
                            {ScoreObject.Type.LowD, 10}, // 低2倍
                            {ScoreObject.Type.Middle, 10}, // 中
                            {ScoreObject.Type.MiddleD, 10}, // 中2倍
                            {ScoreObject.Type.High, 10}, // 高
                            {ScoreObject.Type.HighD, 10}, // 高2倍
                        };
						ret = ProbabilityRatio<ScoreObject.Type>.GetResult(types);
						break;
				}
			}
			else
			{
				switch (type)
				{
					case ScoreObject.Type.LowD:
						ret = ScoreObject.Type.Low;
						break;
					case ScoreObject.Type.MiddleD:
						ret = ScoreObject.Type.Middle;
						break;
					case ScoreObject.Type.HighD:
						ret = ScoreObject.Type.High;
						break;
				}
			}
			
			return ret;
		}
	}
}
