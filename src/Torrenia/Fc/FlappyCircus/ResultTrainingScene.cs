/*
 * Drives the training result scene. openScene creates the model, wires the views, waits for the
 * result request, and then waits for the views to load their assets. openAnimation plays the
 * result animation and then opens the reward popup.
 */
using System.Collections;

using UnityEngine;

using UniRx;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultTrainingScene : MonoBehaviourBase
    {
        [SerializeField]
        private ResultTrainingView resultTrainingView;

        private ResultTrainingModel model;

        public ResultTrainingScene()
        {
        }

        public override IEnumerator openScene()
        {
            model = new ResultTrainingModel();

            model.Initialize();

            SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
            resultTrainingView.Initialize(model);
            
            // Must complete before Prepar, because the views' prepare steps read the model's
            // ResultInfo and ticket fields.
            yield return model.RequestResultInfo().ToYieldInstruction();

            var correlations = new[]
            {
                UniRx.Observable.Defer(() => resultTrainingView.Prepar())
            };

            yield return UniRx.Observable.WhenAll(correlations).ToYieldInstruction();
        }

        public override IEnumerator openAnimation()
        {
            yield return resultTrainingView.PlayResultAnimation().ToYieldInstruction();
            resultTrainingView.OpenRewordPopup();
        }
    }  
}
