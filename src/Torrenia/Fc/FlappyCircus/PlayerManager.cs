/*
 * Drives the player unit: it creates the unit on stage setup and follows the model's position
 * updates. Each UpdateManager call advances the player model and resolves contact with obstacles
 * and score objects. Objects touched in one call are kept and compared on the next call, so damage
 * and pickups fire only on the first frame of contact. Collected counts per score type are written
 * to CacheInstance by SaveResultData. Initialize must come before the other public calls.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UniRx;
using SRF;
using Extensions;
using Modules.SealdValue;

namespace Torrenia.Fc.FlappyCircus
{
	public class PlayerManager : MonoBehaviour
	{
		[SerializeField]
		private GameObject playerUnitPrefab;
		
		[SerializeField]
		private GameObject playerUnitRoot;

		public PlayerUnit PlayerUnit { get; private set; }
		
		private FlightTrainingModel model;
		
		/// <summary>
		/// Objects touched during the previous UpdateManager call. It starts empty, so a first
		/// contact always counts.
		/// </summary>
		private FieldObject[] hitObstacles = new FieldObject[0];
		
		/// <summary>
		/// Collected count per score type, with one entry for every enum value, each set to zero in
		/// Initialize.
		/// </summary>
		private Dictionary<ScoreObject.Type, SealdValue<int>> getCoins;

		public void Initialize(FlightTrainingModel model)
		{
			this.model = model;

			this.getCoins = new Dictionary<ScoreObject.Type, SealdValue<int>>();

			this.model.OnSetupStageAsObservable().Subscribe(_ =>
			{
				this.SetupPlayer();
			}).AddTo(this);

			this.model.Player.OnUpdatePositionAsObservable().Subscribe(_ =>
			{
				this.UpdatePosition();
			}).AddTo(this);

            foreach(var type in System.Enum.GetValues(typeof(ScoreObject.Type)))
            {
                this.getCoins.Add((ScoreObject.Type)type, new SealdValue<int>(0));
            }
        }

		/// <summary>
		/// When the card or its character master entry is missing, this returns a single completed
		/// unit, so callers can wait on it either way. Otherwise it registers the character's asset
		/// URL under the SD character key and loads by character id.
		/// </summary>
		public IObservable<Unit> LoadSDCharacter()
		{
			var loader = CommonObject.Instance._CardAssetBundleManager;
			var key = AssetBundleUseBase.AssetBundleDataKey.SdCharacter;
			var card = Master.CardMaster.GetMasterByCardId(this.model.Player.CardUnitStatus.CardData.CardId);
			if (card == null)
			{
				return Observable.ReturnUnit();
			}
			var character = Master.CharacterMaster.GetMasterByCharacterId(card.CharacterId);
			if (character == null)
			{
				return Observable.ReturnUnit();
			}
			var characterId = card.CharacterId;
			var assetUrl = character.SdCharaAssetUrl;
			AssetBundleCache.setCache(key, assetUrl);
			return loader.load(key, characterId).ToObservable();
		}

		private void SetupPlayer()
		{
			// The unit is created once and reused on later stage setups; only its parameters and
			// position are reset.
			if (this.PlayerUnit == null)
			{
				this.PlayerUnit = this.playerUnitRoot.Instantiate<PlayerUnit>(this.playerUnitPrefab);
				this.PlayerUnit.Initialize(this.model);
			}
			this.PlayerUnit.SetParams();
			this.UpdatePosition();
		}

		private void UpdatePosition()
		{
			if (this.PlayerUnit != null)
			{
				this.PlayerUnit.UpdatePosition(this.model.Player.Position);
			}
		}
		
		/// <summary>
		/// Non-obstacle objects are ignored. While the player is invincible the vibration sound
		/// replaces the damage sound, and no sound plays once the player is dead.
		/// </summary>
		private void Damage(FieldObject hitObject)
		{
			var obstacleObject = hitObject as ObstacleObject;
			if (obstacleObject == null)
			{
				return;
			}
			if (model.Player.Alive)
			{
				var SEid = (model.Player.IsInvincible)? DefsSound.SE.TRG_VIBRATION : DefsSound.SE.TRG_DAMAGE;		
				SingletonMonoBehaviour<SoundManager>.Instance.playSE(AudioClipCache.Get(SEid.ToString()));
			}

			switch (obstacleObject.ObstacleType)
			{
				case ObstacleObject.Type.Pillar:
					this.model.Player.Damage();
					break;
			}
		}

		public void UpdateManager(float deltaTime, bool timerUpdate, FieldObject[] hitTargetObjects)
		{
			this.model.Player.Update(deltaTime);
			if (timerUpdate)
			{
				this.model.Player.UpdateTimer(deltaTime);	
			}

			// Both checks compare against the previous call's hits, because hitObstacles is
			// replaced only after both have run.
			var hitObjects = new List<FieldObject>();
			hitObjects.AddRange(this.CheckObstacleHit(hitTargetObjects));
			hitObjects.AddRange(this.CheckScoreObjectHit(hitTargetObjects));
			
			this.hitObstacles = hitObjects.ToArray();
		}

		public void SaveResultData()
		{
			// Only the six coin types are written; counts kept for special item types are left
			// out.
			var coins = new int[]
			{
				this.getCoins[ScoreObject.Type.Low].Value,
				this.getCoins[ScoreObject.Type.Middle].Value,
				this.getCoins[ScoreObject.Type.High].Value,
				this.getCoins[ScoreObject.Type.LowD].Value,
				this.getCoins[ScoreObject.Type.MiddleD].Value,
				this.getCoins[ScoreObject.Type.HighD].Value,
			};

			CacheInstance.get_coins = coins;
		}
		
		private FieldObject[] CheckObstacleHit(FieldObject[] hitTargetObjects)
		{
			var hitObjects = new List<FieldObject>();
			
			if (this.model.Player.Alive && this.PlayerUnit != null)
			{
				// Only ObstacleObject subclasses are tested. Every touching one is recorded, but
				// Damage fires only for one that was not touched in the previous call.
				var targetObjects = hitTargetObjects.Where(x => x is ObstacleObject).ToArray();
				foreach (var obstacleObject in targetObjects)
				{
					if (obstacleObject.CheckPlayerUnitCollision(this.PlayerUnit))
					{
						hitObjects.Add(obstacleObject);

						if (this.hitObstacles.All(x => x.gameObject != obstacleObject.gameObject))
						{
							Damage(obstacleObject);
						}
					}
				}
			}

			return hitObjects.ToArray();
		}

		private FieldObject[] CheckScoreObjectHit(FieldObject[] hitTargetObjects)
		{
			var hitObjects = new List<FieldObject>();
			if (this.model.Player.Alive && this.PlayerUnit != null)
			{
				var targetObjects = hitTargetObjects.Select(x => x as ScoreObject).Where(x => x != null).ToArray();
				foreach (var scoreObject in targetObjects)
				{
					// An object still listed from the previous call is skipped, so it is not
					// collected twice.
					if (this.hitObstacles.Any(x => x.gameObject == scoreObject.gameObject))
					{
						continue;
					}
					// Suction is tried first during bonus time, on suction-marked objects, or
					// while the player's suction time runs. A successful pull collects the object
					// without a collision test.
					if ((this.model.IsBonusTime || scoreObject.IsSuction || this.model.Player.IsSuctionTime) &&
						scoreObject.Suction(this.PlayerUnit.transform.position))
					{
						this.GetScoreObject(scoreObject);
						hitObjects.Add(scoreObject);
						continue;
					}

					if (scoreObject.CheckPlayerUnitCollision(this.PlayerUnit))
					{
						this.GetScoreObject(scoreObject);
						hitObjects.Add(scoreObject);
					}
				}
			}

			return hitObjects.ToArray();
		}

		private void GetScoreObject(ScoreObject scoreObject)
		{
			// Adds the score, applies the item's effect, counts one pickup of this type and
			// deactivates the object.
			this.model.SetScore(this.model.ScoreValue + scoreObject.Score);

			var type = scoreObject.ObjectType;
			this.SpecialItemEffect(type);
			
			this.getCoins[type].Value = this.getCoins[type].Value + 1;
			UnityUtility.SetActive(scoreObject.gameObject, false);
		}

		/// <summary>
		/// Special items start timers of 5.0 (speed, point-up, suction, invincible) and add no
		/// bonus. Tension adds 10, and other types add BonusValues indexed by the type's integer
		/// value. BonusValue grows only outside bonus time.
		/// </summary>
		private void SpecialItemEffect(ScoreObject.Type type)
		{
			var pointUpValue = 0f;
			switch (type)
			{
				case ScoreObject.Type.Speed:
					this.model.Player.SpeedUp(5.0f);
					break;
				case ScoreObject.Type.Point:
					this.model.SetPointUpTime(5.0f);
					break;
				case ScoreObject.Type.Suction:
					this.model.Player.SetSuctionTime(5.0f);
					break;
				case ScoreObject.Type.Tension:
					pointUpValue = 10.0f;
					break;
				case ScoreObject.Type.Invincible:
					this.model.Player.Invincible(5.0f);
					break;
				default:
					pointUpValue = this.model.BonusValues[(int)type];
					break;
			}

			if (!this.model.IsBonusTime)
			{
				this.model.SetBonusValue(this.model.BonusValue + pointUpValue);
			}
		}
	}
}
