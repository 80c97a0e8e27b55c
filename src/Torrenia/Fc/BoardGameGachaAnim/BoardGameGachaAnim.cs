/*
 * Scene controller for the animation screen. openScene builds the model from cached result data
 * and initializes and prepares the view, openAnimation plays the whole sequence, and closeScene
 * does no work.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    /// <summary>
    /// すごろくガチャのアニメ画面
    /// </summary>
    public class BoardGameGachaAnim : MonoBehaviourBase
    {
        [SerializeField] BoardGameGachaAnimView view;
        
        private BoardGameGachaAnimModel gachaAnimModel;

        public override IEnumerator openScene()
        {
            // The model is initialized before the view prepares, because preparation reads its
            // result data.
            gachaAnimModel = new BoardGameGachaAnimModel();
            gachaAnimModel.Initialize();
            
            view.Initialize();

            yield return view.Prepare(gachaAnimModel);
        }

        public override IEnumerator openAnimation()
        {
            yield return view.StartAnimation().ToYieldInstruction();
        }

        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            yield return null;
        }
    }
}
