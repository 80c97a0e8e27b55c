/*
 * Opens the flappy event top screen. openScene shows the main menu, creates and initializes a new
 * model, then waits on three steps in turn: the view binds to the model, the model fetches event
 * data, and the view runs Prepar. openAnimation only shows the main menu again.
 */
using UnityEngine;
using System.Collections;

using Torrenia.Fc;
using UniRx;


namespace Torrenia.Fc.FlappyCircus
{
    public class FlappyEventTopScene : MonoBehaviourBase
    {
        [SerializeField]
        private FlappyEventTopView flappyEventTopView;
        
        private FlappyEventTopModel model;
        
		public override IEnumerator openScene()
        {
            SceneManager.Instance.slideInMainMenu(true, true);
            model = new FlappyEventTopModel();
            model.Initialize();
            // Each observable is turned into a yield instruction, so a step starts only after the
            // one before it has finished. Prepar therefore runs after FetchEventData has
            // completed.
            yield return flappyEventTopView.Initialize( model ).ToYieldInstruction();
            yield return model.FetchEventData().ToYieldInstruction();
            yield return flappyEventTopView.Prepar().ToYieldInstruction();
        }

        public override IEnumerator openAnimation()
        {
            SceneManager.Instance.slideInMainMenu(true, true);
            yield break;
        }
	}
}
