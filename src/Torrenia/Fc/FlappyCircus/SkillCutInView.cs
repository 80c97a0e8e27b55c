/*
 * Plays the leader skill cut-in before a game starts. Initialize looks up the card's skill name
 * from master data and shows it; a card id of 0 means no card, and then loading and the cut-in are
 * skipped. LoadFullBodyAssetBundle loads the card's full-body bundle, takes its sprite and unloads
 * it. PlayCutInAnimation runs only for ReadyForGame with a skill name, and it tells the player the
 * skill was used once the animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.FlappyCircus;
using Extensions;


namespace Torrenia.Fc.FlappyCircus
{
	public class SkillCutInView : MonoBehaviour
	{
		[SerializeField] global::Modules.Effect.EffectController cutinAnimation;
		[SerializeField] Image fullBodyImage;
		[SerializeField] Text skillName;

		string unitSkill = string.Empty;
		FlightTrainingModel model;
		int cardId;

		public void Initialize(FlightTrainingModel model,int cardId)
		{
			this.model = model;
			this.cardId=cardId;
			if(this.cardId != 0)
			{
			 	var masterData	   = Master.CardMaster.GetMasterByCardId (this.cardId);
				var skillMasterData = CacheMasterDataManager.getSkillMasterByPrimaryKey( masterData.CardSkillId );
				this.unitSkill = JsonObject.GetStringForKey( skillMasterData , "skill_name" );
				// An empty name leaves the label as it is in the scene and also makes
				// PlayCutInAnimation return at once.
				if(this.unitSkill != string.Empty)
				{
					this.skillName.text = this.unitSkill;
				}	
			}
		}

		public IObservable<Unit> LoadFullBodyAssetBundle()
		{
			if(this.cardId == 0)return Observable.ReturnUnit();
			var key				=	AssetBundleUseBase.AssetBundleDataKey.FullBody;
			var masterData		=	Master.CardMaster.GetMasterByCardId (this.cardId);
			AssetBundleCache.setCache (key, masterData.CardFullBodyAssetUrl);
			var loader			=	CommonObject.Instance._CardAssetBundleManager;
			return Observable.FromCoroutine (() => loader.load (key, this.cardId, false))
				.Do (_ => {
					// The sprite is taken from the loaded bundle before the unload call on the
					// next line.
					fullBodyImage.sprite = CardAssetBundleManager.getFullBodySprite (this.cardId);
					loader.unload (key, this.cardId, true);
				})
				.AsUnitObservable ();		
		}

		public IObservable<Unit> PlayCutInAnimation(GameStatus status)
		{
			if (unitSkill == string.Empty || status != GameStatus.ReadyForGame) {
				return Observable.ReturnUnit ();
			}
			return Observable.FromCoroutine (() => PlayCutInAnimationInternal ());
		}

		IEnumerator PlayCutInAnimationInternal()
		{
			yield return new WaitForSeconds (0.3f);
			yield return cutinAnimation.Play ("LeaderSkill").ToYieldInstruction ();
			// The skill is reported as used only after both the delay and the LeaderSkill effect
			// have finished.
			this.model.Player.OnUsedSkill (true);
		}
	}
	
}
