/// <summary>
/// シナリオ画面
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.ScenarioCharacter
{
    public class ScenarioCharacter : MonoBehaviourBase
    {
        [SerializeField]
        private ScenarioCharacterView _view  = null;
        private ScenarioCharacterModel _model      = null;

        /// <summary>
        /// 画面を開く
        /// </summary>
        public override IEnumerator openScene ()
        {
            // Until the tutorial is cleared, the screen first sends a tutorial check request with
            // the character select tutorial id and waits for it.
            if(!SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
            {
                var param = new System.Collections.Generic.Dictionary<string, object>()
                {
                    { "tutorial_id", TutorialManager.TutorialID.SCENARIO_CHARACTER_SELECT},
                };

                // チュートリアルチェック機能 : tutorial/check.exe
                yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
            }

            // Clearing and then initializing gives this screen an empty thumbnail sprite cache.
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            CommonObject.Instance._ThumbnailSpriteManager.initialize();
            
            // A new model is made on every open. The open finishes only when the view's setModel
            // coroutine ends.
            _model = new ScenarioCharacterModel();

            SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial();

            yield return StartCoroutine(_view.setModel(_model));
        }
        
        public override IEnumerator closeScene (SceneManager.Scenes nextScene)
        {
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            // Clears the thumbnails, then waits for the time returned by the view's closeScene.
            yield return new WaitForSeconds(_view.closeScene());        //フッタアニメーション
        }
    }
}
