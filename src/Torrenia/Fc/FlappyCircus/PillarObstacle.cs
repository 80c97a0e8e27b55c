/*
 * Single pillar whose hit box is a rectangle at its position, sized by its BoxCollider2D and
 * tested against the player's hit circle.
 */
using Extensions;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	public class PillarObstacle : FieldObject
	{
		[SerializeField]
		private BoxCollider2D hitCollider;
		
		public Rectangle2D HitRectangle
		{
			get { return new Rectangle2D(this.transform.position, this.hitCollider.size.x, this.hitCollider.size.y); }
		}
		
		public override bool CheckPlayerUnitCollision(PlayerUnit playerUnit)
		{
			return Collision.CheckCollision(playerUnit.HitCircle, this.HitRectangle);
		}
	}
}
