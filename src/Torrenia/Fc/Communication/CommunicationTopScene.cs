/*
 * Opens the communication top screen. It slides in the main menu, creates a model, hands it to the
 * view, fetches the event data and only then lets the view lay out the fetched values.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Communication {

    public class CommunicationTopScene : MonoBehaviourBase {
        #region Layout

        [SerializeField] CommunicationTopView communicationTopView;

        #endregion

        #region Class Member

        CommunicationTopModel model;

        #endregion

        #region MonoBehaviourBase override

        /// <summary>
        /// The order matters: Prepar reads the model's communication figures, so it must run after
        /// FetchEventData has finished.
        /// </summary>
        public override IEnumerator openScene() {

            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

            model = new CommunicationTopModel();
            model.Initialize();
            yield return communicationTopView.Initialize(model).ToYieldInstruction();


            // イベント情報取得
            yield return model.FetchEventData().ToYieldInstruction();


            // 全データ取得完了
            yield return communicationTopView.Prepar().ToYieldInstruction();
        }

        public override IEnumerator openAnimation() {
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
            yield break;
        }

        #endregion
    }
}
