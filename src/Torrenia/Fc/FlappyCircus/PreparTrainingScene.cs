/*
 * Scene entry for the training preparation screen. openScene builds the model, hands it to the
 * view, and only after FetchCardData completes does it build the selection targets and run the
 * view's Prepar, since the targets need the fetched lists. closeScene copies the selected unit's
 * card, user card and equipment ids into CacheInstance for the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UnityEngine;
using UniRx;


namespace Torrenia.Fc.FlappyCircus
{
	public class PreparTrainingScene : MonoBehaviourBase
	{
		[SerializeField] PreparTrainingView preparTrainingView;
		[SerializeField] PlayerEditParams playerEditParams;
		PreparTrainingModel preparTrainingModel;
		public override IEnumerator openScene ()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
			this.preparTrainingModel = new PreparTrainingModel();
			this.preparTrainingModel.Initialize(this.playerEditParams);
			this.preparTrainingView.Initialize(this.preparTrainingModel);
			yield return this.preparTrainingModel.FetchCardData().ToYieldInstruction();
			this.preparTrainingModel.BuildSelectionTargets();
			yield return this.preparTrainingView.Prepar().ToYieldInstruction();
		}

		public override IEnumerator openAnimation ()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
			yield break;
		}

		public override IEnumerator closeScene (SceneManager.Scenes nextScene)
		{
			// SelectionUnit is dereferenced without a check, so a unit must have been selected
			// before the scene closes.
			CacheInstance.selectionCardId = this.preparTrainingModel.SelectionUnit.CardData.CardId;
			CacheInstance.selectionUserCardId = this.preparTrainingModel.SelectionUnit.CardData.UserCardId;
			CacheInstance.selectionUserEquipmentId = this.preparTrainingModel.SelectionUnit.CardData.SetUserEquipmentId;
			yield break;
		}
	}
}
