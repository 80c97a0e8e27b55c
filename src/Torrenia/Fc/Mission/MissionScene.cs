/*
 * Scene entry for missions: builds a fresh model, resets it to the Daily category, fetches the
 * list and reward thumbnails, and then hands the model to MissionView.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Mission
{
    public class MissionScene : MonoBehaviourBase
    {
        [SerializeField]
        private MissionView missionView;

        private MissionModel missionModel;

        public override IEnumerator openScene()
        {
            missionModel = new MissionModel();
            missionModel.Initialize();

            // The fetch must finish first, since the view reads the model's list while it
            // initializes.
            yield return missionModel.FetchMissionInfos().ToYieldInstruction();

            yield return missionView.Initialize(missionModel).ToYieldInstruction();
        }

        public override IEnumerator openAnimation()
        {
            yield break;
        }

        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            yield break;
        }
    }
}
