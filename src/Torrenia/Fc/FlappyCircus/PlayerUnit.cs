/*
 * Drives the on-screen player character from the shared FlightTrainingModel. Initialize stores the
 * model and subscribes to its game status, its bonus state, and the player's invincibility and
 * damage events; SetParams must then be called to fetch the character's face sprites and place the
 * contrails. The subscriptions swap the face sprite and start or stop a coroutine that flickers
 * the sprite color while the player is invincible. invincibleDisposable holds the running blink so
 * that only one runs at a time. UpdatePosition moves the unit on each call and tilts it along its
 * path during knockback or after death.
 */
using Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	/// <summary>
	/// プレイヤーユニット
	/// </summary>
	public class PlayerUnit : MonoBehaviour
	{
		/// <summary>
		/// SD表情
		/// </summary>
		public enum SdSpriteType
		{
			Default,	// 通常
			Damage,		// ダメ―ジ
			Smile,		// 笑顔
		}

		/// <summary>
		/// SD表情情報
		/// </summary>
		private struct SdSpriteData
		{
			public SdSpriteType type;
			public int expression;

			public SdSpriteData(SdSpriteType type, int expression)
			{
				this.type = type;
				this.expression = expression;
			}
		}

		[SerializeField] SpriteRenderer spriteRenderer = default;
		[SerializeField] TrailRenderer trailLeft = default;
		[SerializeField] TrailRenderer trailRight = default;
		[SerializeField] float invincibleInterval = 1f;
		[SerializeField] Color invincibleColor = default;
		[SerializeField] int sortingOrder = default;
		
		// SD表情一覧
		private readonly SdSpriteData[] SdSpriteDatas =
		{
			new SdSpriteData( SdSpriteType.Default, 1 ),
			new SdSpriteData( SdSpriteType.Smile, 2 ),
			new SdSpriteData( SdSpriteType.Damage, 3 ),
		};
		private Dictionary<SdSpriteType, Sprite> sdSprites;
		private IDisposable invincibleDisposable;
		private FlightTrainingModel model;

		/// <summary>
		/// Built fresh on each read from the current position and the player's hit_radius;
		/// ScoreObject tests it against its own circle.
		/// </summary>
		public Circle2D HitCircle => new Circle2D( transform.position, this.model.PlayerEditParams.hit_radius );

		public void Initialize( FlightTrainingModel model )
		{
			this.model = model;

			// SDスプライト一覧
			this.sdSprites = new Dictionary<SdSpriteType, Sprite>();

			this.model.OnChangeGameStatusAsObservable()
				.Subscribe( x => OnGameStatusChange( x ) )
				.AddTo( this );

			this.model.OnChangeBonusStateAsObservable()
				.Subscribe( x => OnChangeBonusState( x ) )
				.AddTo( this );

			this.model.Player.OnChangeInvincibleStateAsObservable()
				.Subscribe( x =>
				{
					if ( x )
					{
						this.EnableInvincible();
					}
					else
					{
						this.DesableInvincible();
					}
				} )
				.AddTo( this );

			this.model.Player.OnDamageAsObservable()
				.Subscribe( x =>
				{
					this.SetSprite( SdSpriteType.Damage );
					if ( this.model.Player.Alive )
					{
						// Only a surviving player returns to the Default face, one second after
						// the hit; after a fatal hit the Damage face stays.
						Observable.Timer( TimeSpan.FromSeconds( 1d ) )
							.Subscribe( _ => this.SetSprite( SdSpriteType.Default ) )
							.AddTo( this );
					}
				} )
				.AddTo( this );

			if ( Application.isEditor )
			{
				// In the editor only, a CircleCollider2D with the same radius as HitCircle is
				// added to the object.
				var collider = this.gameObject.AddComponent<CircleCollider2D>();
				collider.radius = this.model.PlayerEditParams.hit_radius;
			}

			
			spriteRenderer.sortingOrder = sortingOrder;
			// The trails sort one below the sprite, so they draw behind the character.
			trailLeft.sortingOrder = sortingOrder - 1;
			trailRight.sortingOrder = sortingOrder - 1;
		}

		public void SetParams()
		{
			var characterId = this.model.Player.CardUnitStatus.CharacterId;

			// SD画像の取得
			foreach ( var data in SdSpriteDatas )
			{
				// A face type that already holds a sprite keeps it, so later calls load only the
				// missing faces and don't reload them for another character.
				if ( this.sdSprites.GetValueOrDefault( data.type, null ) == null )
				{
					Sprite s = CardAssetBundleManager.getSdCharacterSprite( characterId, data.expression );
					this.sdSprites.Add( data.type, s );
				}
			}
			var characterMaster = Torrenia.Fc.Master.CharacterMaster.GetMasterByCharacterId( characterId );
			if ( characterMaster != null )
			{
				this.trailLeft.transform.localPosition = characterMaster.SdContrailLeft.ToVector2();
				this.trailRight.transform.localPosition = characterMaster.SdContrailRight.ToVector2();
			}

			this.SetSprite( SdSpriteType.Default );
			this.ClearTrail();
		}

		// トレイルをクリアします
		public void ClearTrail()
		{
			this.trailLeft.Clear();
			this.trailRight.Clear();
		}

		/// <summary>
		/// 指定のスプライトをセットアップする
		/// </summary>
		/// <param name="type"></param>
		public void SetSprite( SdSpriteType type )
		{
			this.spriteRenderer.sprite = this.sdSprites.GetValueOrDefault( type, null );
		}


		/// <summary>
		/// 位置を更新します
		/// </summary>
		public void UpdatePosition( Vector3 position )
		{
			// The angle must be taken before the position is overwritten, because it points from
			// the old position to the new one. Moving from (0,0) to (1,1) gives 45 degrees, and no
			// movement gives 0.
			if ( this.model.Player.IsKnockback || !model.Player.Alive )
			{
				float angle = GetAngle( transform.position, position );
				transform.eulerAngles = Vector.SetZ( transform.eulerAngles, angle );
			}
			else
			{
				transform.eulerAngles = Vector3.zero;
			}
			transform.position = position;
		}

		/// <summary>
		/// ゲーム状態切り替え時の理事コールバック
		/// </summary>
		/// <param name="status"> ゲーム状態 </param>
		private void OnGameStatusChange( GameStatus status )
		{
			// Any status change stops the blink. It restarts only on entering InGame while the
			// player is still invincible, so a pause leaves the sprite without flicker.
			this.DesableInvincible();
			if ( status == GameStatus.InGame && this.model.Player.IsInvincible )
			{
				this.EnableInvincible();
			}
		}

		/// <summary>
		/// ボーナス状態切り替え時の理事コールバック
		/// </summary>
		/// <param name="state"> ボーナス状態 </param>
		private void OnChangeBonusState( bool state )
		{
			// Switching the bonus on or off stops the blink without restarting it. The Smile face
			// shows during the bonus and the Default face otherwise.
			this.DesableInvincible();
			this.SetSprite( state ? SdSpriteType.Smile : SdSpriteType.Default );
		}

		/// <summary>
		/// 無敵開始
		/// </summary>
		private void EnableInvincible()
		{
			// Disposing any running blink first keeps a single coroutine toggling the color.
			this.DesableInvincible();
			this.invincibleDisposable = Observable.FromCoroutine( () => EnableInvincibleInternal() )
				.Subscribe()
				.AddTo( this );
		}
		private IEnumerator EnableInvincibleInternal()
		{
			var hide = false;
			while ( this.model.Player.IsInvincible )
			{
				if ( this.model.CurrentStatus == GameStatus.Pause )
				{
					yield return null;
				}

				// Each pass flips between invincibleColor and white and holds that color for
				// invincibleInterval seconds. With the default of 1, a full blink cycle takes 2
				// seconds.
				hide = !hide;
				this.spriteRenderer.material.color = hide ? this.invincibleColor : Color.white;
				yield return new WaitForSeconds( this.invincibleInterval );

				if ( this.invincibleDisposable == null )
				{
					break;
				}
			}
			this.spriteRenderer.material.color = Color.white;
		}

		/// <summary>
		/// 無敵終了
		/// </summary>
		private void DesableInvincible()
		{
			if ( this.invincibleDisposable != null )
			{
				this.invincibleDisposable.Dispose();
				this.invincibleDisposable = null;
			}
			// The color is reset here because disposing the coroutine stops it before its own
			// reset to white can run.
			this.spriteRenderer.material.color = Color.white;
		}
		
		private float GetAngle( Vector2 p1, Vector2 p2 )
		{
			var leg1 = p2.x - p1.x;
			var leg2 = p2.y - p1.y;
			// Atan2 returns radians from -π to π, so the result lies between -180 and 180 degrees.
			var rad = Mathf.Atan2( y: leg2, x: leg1 );
			return rad * Mathf.Rad2Deg;
		}
	}
}
