/*
 * Obstacle made of two pillars spawned from one prefab in Initialize. SetCrevice and the collision
 * check read those pillars, so Initialize must run first. NavigationPosition gives the point that
 * ScoreObjectManager lays coin routes through.
 */
using Extensions;
using SRF;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	public class PillarsObstacle : ObstacleObject
	{
		[SerializeField]
		private GameObject pillarObstaclePrefab;
		
		[SerializeField]
		private Transform centerPosition;

		private PillarObstacle upperPillar;
		
		private PillarObstacle lowerPillar;

		public override ObstacleObject.Type ObstacleType	{ get { return ObstacleObject.Type.Pillar; } }

		/// <summary>
		/// Null when no centre transform is assigned, and then no coin route is laid for this
		/// obstacle.
		/// </summary>
		public Vector3? NavigationPosition
		{
			get
			{
				return this.centerPosition != null ? this.centerPosition.position : (Vector3?)null;
			}
		}

		public override void Initialize(FlightTrainingModel model)
		{
			base.Initialize(model);
			
			this.upperPillar = this.gameObject.Instantiate<PillarObstacle>(this.pillarObstaclePrefab);
			this.upperPillar.transform.name = "upper";
			this.upperPillar.Initialize(model);
			
			this.lowerPillar = this.gameObject.Instantiate<PillarObstacle>(this.pillarObstaclePrefab);
			this.lowerPillar.transform.name = "lower";
			this.lowerPillar.Initialize(model);
			
			this.lowerPillar.transform.ResetLocal();
		}

		/// <summary>
		/// Each pillar is tested only if it reaches into the flight area vertically. The upper one
		/// counts when its bottom edge is below the area's top, and the lower one when its top edge
		/// is above the area's bottom.
		/// </summary>
		public override bool CheckPlayerUnitCollision(PlayerUnit playerUnit)
		{
			var returnBool = false;
			if (this.upperPillar.HitRectangle.yMin < this.model.FlightAreaRect.yMax)
			{
				returnBool |= Collision.CheckCollision(playerUnit.HitCircle, this.upperPillar.HitRectangle);
			}
			if (this.model.FlightAreaRect.yMin < this.lowerPillar.HitRectangle.yMax)
			{
				returnBool |= Collision.CheckCollision(playerUnit.HitCircle, this.lowerPillar.HitRectangle);
			}
			return returnBool;
		}

		public void SetCrevice(float centerPassSpace)
		{
			// 上と下の間が設定値になるよう補正する
			var upPos = this.upperPillar.HitRectangle.height * 0.5f + centerPassSpace;
			// Each centre sits half the pillar's height plus centerPassSpace from the local
			// origin. A height of 4 and a space of 1.5 give y = 3.5 and y = -3.5.
			this.upperPillar.transform.localPosition = UnityEngine.Vector.SetY(this.upperPillar.transform.localPosition, upPos);
			
			var downPos = -this.lowerPillar.HitRectangle.height * 0.5f - centerPassSpace;
			this.lowerPillar.transform.localPosition = UnityEngine.Vector.SetY(this.lowerPillar.transform.localPosition, downPos);
		}
	}
}
