/*
 * A collectible field object whose type, score, bonus value and hit radius are set through
 * SetParams. SetParams also picks its sprite from the atlas by the sprite name configured for that
 * type. Sprites are shared through a static cache that exists while at least one ScoreObject is
 * enabled, as counted by OnEnable and OnDisable. Suction pulls the object toward a target at a
 * speed that grows on each call, and CheckPlayerUnitCollision tests its circle against the
 * player's HitCircle.
 */
using Extensions;
using Modules.PackedSprite;
using Modules.SealdValue;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	/// <summary>
	/// スコアオブジェクト
	/// </summary>
	public class ScoreObject : FieldObject
	{
		public enum Type
		{
			Low,			// ローステージ
			Middle,			// ミドルステージ
			High,			// ハイステージ
			LowD,			// ローステージ（ダミー）
			MiddleD,		// ミドルステージ（ダミー）
			HighD,			// ハイステージ（ダミー）
			Speed,			// スピードアップ
			Point,			// スコアアップ
			Suction,		// クレバスまで対象物をプレイヤーの位置までビヨーンと吸着させる
			Tension,		// ターン反発力UP速度遅延?(仮名テンション)
			Invincible,		// 無敵状態の獲得
		}

		// タイプごとのスプライト
		[Serializable]
		internal class SpriteInfo
		{
			[SerializeField] public Type type = Type.High;
			[SerializeField] public string spriteName = string.Empty;
		}
		[SerializeField] SpriteInfo[] spriteInfos = new SpriteInfo[0];
		[SerializeField] SpriteAtlas atlas = default;
		[SerializeField] SpriteRenderer spriteRenderer = default;
		[SerializeField] float suctionSpeed = 0.5f;
		[SerializeField] float suctionSpeedAddRate = 1.3f;
		
		private float currentSpeed;
		private bool isSuction;
		private SealdValue<int> score;
		private SealdValue<float> bonus;
		private SealdValue<float> hitRadius;

		/// <summary>
		/// オブジェクトタイプを取得
		/// </summary>
		public Type ObjectType { get; private set; }

		/// <summary>
		/// スコア
		/// </summary>
		public int Score => score.Value;

		/// <summary>
		/// ボーナス値
		/// </summary>
		public float BonusValue => bonus.Value;

		/// <summary>
		/// 吸着中？
		/// </summary>
		public bool IsSuction => isSuction;

		/// <summary>
		/// Shared by all instances. refCount counts the enabled ones, so the cache is created on
		/// the first OnEnable and dropped on the last OnDisable, and SetParams needs it to be
		/// non-null.
		/// </summary>
		private static  Dictionary<string, Sprite> spriteCache;
		private static int refCount;

		private void OnEnable()
		{
			if ( refCount == 0 )
			{
				spriteCache = new Dictionary<string, Sprite>();
			}
			refCount++;
		}

		private void OnDisable()
		{
			refCount--;
			if ( refCount == 0 )
			{
				spriteCache = null;
			}
		}

		/// <summary>
		/// パラメーターをセットする
		/// </summary>
		/// <param name="objectType"> オブジェクトタイプ </param>
		/// <param name="scoreValue"> スコア値 </param>
		/// <param name="bonusValue"> ボーナス値 </param>
		/// <param name="radius"> 当たり判定半径 </param>
		public void SetParams( Type objectType, int scoreValue, float bonusValue, float radius )
		{
			this.ObjectType = objectType;
			this.score = new SealdValue<int>( scoreValue );
			this.bonus = new SealdValue<float>( bonusValue );
			this.hitRadius = new SealdValue<float>( radius );
			this.isSuction = false;

			// The first entry whose type matches is used; with no match, the sprite renderer keeps
			// its current sprite.
			var info = this.spriteInfos.FirstOrDefault( x => x.type == objectType );
			if ( info != null )
			{
				var sprite = spriteCache.GetValueOrDefault( info.spriteName, null );
				if ( sprite == null )
				{
					sprite = atlas.GetSprite( info.spriteName );
					spriteCache.Add( info.spriteName, sprite );
				}
				
				this.spriteRenderer.sprite = sprite;
			}
		}

		/// <summary>
		/// 吸着開始
		/// </summary>
		/// <param name="targetPosition"> 吸着目的地 </param>
		/// <returns> true:動作終了, false:まだ動く </returns>
		public bool Suction( Vector3 targetPosition )
		{
			var beginPosition = transform.position;
			// The pull starts only when the target is within the obstacle's CreviceAmount and the
			// object lies at or to the right of it. Until then, false is returned and the object
			// does not move.
			if ( !isSuction )
			{
				if ( model.Obstacle.CreviceAmount < Vector3.Distance( beginPosition, targetPosition ) )
				{
					return false;
				}
				if ( beginPosition.x < targetPosition.x )
				{
					return false;
				}
				isSuction = true;
				currentSpeed = suctionSpeed;
			}
			// Speed grows geometrically with each call: with the defaults 0.5 and 1.3, the steps
			// are 0.65, 0.845, about 1.1, and so on.
			currentSpeed *= suctionSpeedAddRate;

			var move = ( targetPosition - beginPosition ).normalized * currentSpeed;
			var next = transform.position + move;

			var dist1 = Vector3.Distance( beginPosition, next );
			var dist2 = Vector3.Distance( targetPosition, beginPosition );
			// When the step would reach or pass the target, the object is placed on the target
			// and arrival is reported.
			var dot = (next.x - beginPosition.x) * (targetPosition.x - beginPosition.x) + (next.y - beginPosition.y) * (targetPosition.y - beginPosition.y);
			// dist1 is this step's length and dist2 is the remaining distance, so arrival is
			// reached when the step covers the whole gap.
			if ( dist2 <= dist1 )
			{
				transform.position = targetPosition;
				return true;
			}
			else
			{
				transform.position = next;
				return false;
			}
		}

		public override bool CheckPlayerUnitCollision( PlayerUnit playerUnit )
		{
			// Both shapes are circles, so the test is circle against circle, using this object's
			// stored hit radius.
			return Collision.CheckCollision( playerUnit.HitCircle, new Circle2D( this.transform.position, this.hitRadius.Value ) );
		}
	}
}
